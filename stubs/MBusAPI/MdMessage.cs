// Stand-in for the class MdMessage of the COM server MBusAPI.dll (the MBus message bus client):
// the members that 008's BRIVATIX7227 calls.
using System;
using System.Collections.Generic;
using System.Text;

namespace MBusAPI
{
	/// <summary>
	/// A message of the MBus message bus (COM class MBusAPI.MdMessage of MBusAPI.dll): named
	/// fields holding text or integers. Text travels as bytes (GetBytesValue returns the UTF-8
	/// bytes of what SetField stored).
	/// </summary>
	public class MdMessage
	{
		internal readonly Dictionary<string, object> Fields = new Dictionary<string, object>();

		public void Create()
		{
			Fields.Clear();
		}

		public void Destroy()
		{
			Fields.Clear();
		}

		public void SetField(string Name, object Value)
		{
			Fields[Name] = Value;
		}

		public int GetFieldCount()
		{
			return Fields.Count;
		}

		public void GetBytesValue(string Name, out object Value)
		{
			object v;
			if (!Fields.TryGetValue(Name, out v) || v == null)
				Value = new byte[0];
			else if (v is byte[])
				Value = v;
			else
				Value = Encoding.UTF8.GetBytes(Convert.ToString(v));
		}

		/// <summary>
		/// The field as an integer, or Default when the message has no such field.
		/// </summary>
		public int GetIntegerValue(string Name, int Default)
		{
			object v;
			if (!Fields.TryGetValue(Name, out v) || v == null)
				return Default;
			if (v is byte[])
				return Convert.ToInt32(Encoding.UTF8.GetString((byte[])v));
			return Convert.ToInt32(v);
		}
	}
}
