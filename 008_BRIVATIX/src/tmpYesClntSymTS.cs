using System;
using System.Runtime.InteropServices;

namespace BRIVATIX
{
	/// <summary>
	/// Native layout of a time-and-sales record read with YesClntSymTSGetFirst/GetNext: the ten
	/// ticks are inline fields, of which TSCnt are used. clsMarket copies it into YesClntSymTS.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct tmpYesClntSymTS
	{
		public YesClntSym Sym;

		public int Mask;

		public byte PrcUnit;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
		public string Date;

		public int RefPrc;

		public int TSCnt;

		public YesClntTS TS0;
		public YesClntTS TS1;
		public YesClntTS TS2;
		public YesClntTS TS3;
		public YesClntTS TS4;
		public YesClntTS TS5;
		public YesClntTS TS6;
		public YesClntTS TS7;
		public YesClntTS TS8;
		public YesClntTS TS9;
	}
}
