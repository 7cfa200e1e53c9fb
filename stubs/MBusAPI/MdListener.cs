// Stand-in for the class MdListener of the COM server MBusAPI.dll (the MBus message bus client):
// the members that 008's BRIVATIX7227 calls.
namespace MBusAPI
{
	/// <summary>
	/// A subscription of the MBus message bus (COM class MBusAPI.MdListener): the messages that
	/// arrive on its transport for its subject (and key, unless the key is "all") are raised as
	/// OnMessageReceived.
	/// </summary>
	public class MdListener
	{
		internal string Subject;
		internal string Key;
		private MdTransport transport;

		public event IMdListenerEvents_OnMessageReceivedEventHandler OnMessageReceived;

		public void Create(MdTransport Transport, string Subject, string Key)
		{
			Destroy();
			this.Subject = Subject;
			this.Key = Key;
			transport = Transport;
			transport.AddListener(this);
		}

		public void Destroy()
		{
			if (transport != null)
				transport.RemoveListener(this);
			transport = null;
		}

		internal void Raise(string Subject, string Key, MdMessage Msg)
		{
			IMdListenerEvents_OnMessageReceivedEventHandler h = OnMessageReceived;
			if (h != null)
				h(Subject, Key, Msg);
		}
	}
}
