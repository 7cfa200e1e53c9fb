using System;
using System.Runtime.InteropServices;

namespace BRIVATIX
{
	/// <summary>
	/// Native layout of a best-quote record read with YesClntSymBestV2GetFirst/GetNext: the ten
	/// levels of each side and the five pre-opening levels are inline fields. clsMarket copies it
	/// into YesClntSymBestV2. VerSize must hold Marshal.SizeOf of this struct.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct tmpYesClntSymBestV2
	{
		public int VerSize;

		public YesClntSym Sym;

		public int Mask;

		public char PrcUnit;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
		public string Date;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
		public string Time;

		public int RefPrc;

		public int BidCnt;

		public YesClntBest Bid0;
		public YesClntBest Bid1;
		public YesClntBest Bid2;
		public YesClntBest Bid3;
		public YesClntBest Bid4;
		public YesClntBest Bid5;
		public YesClntBest Bid6;
		public YesClntBest Bid7;
		public YesClntBest Bid8;
		public YesClntBest Bid9;

		public int AskCnt;

		public YesClntBest Ask0;
		public YesClntBest Ask1;
		public YesClntBest Ask2;
		public YesClntBest Ask3;
		public YesClntBest Ask4;
		public YesClntBest Ask5;
		public YesClntBest Ask6;
		public YesClntBest Ask7;
		public YesClntBest Ask8;
		public YesClntBest Ask9;

		public int PreOpenBidCnt;

		public YesClntBest PreOpenBid0;
		public YesClntBest PreOpenBid1;
		public YesClntBest PreOpenBid2;
		public YesClntBest PreOpenBid3;
		public YesClntBest PreOpenBid4;

		public int PreOpenAskCnt;

		public YesClntBest PreOpenAsk0;
		public YesClntBest PreOpenAsk1;
		public YesClntBest PreOpenAsk2;
		public YesClntBest PreOpenAsk3;
		public YesClntBest PreOpenAsk4;
	}
}
