using BRIVATIX;

namespace YesClntIO
{
	/// <summary>
	/// Message types that the quote workers hand to PushServerCallBackFunc (MainFrm.PushCallBack);
	/// they are the client library's callback and message codes.
	/// </summary>
	public enum EPushServerType
	{
		PSTLogin = ClntLib.CbTypeLogin,
		PSTConnLost = ClntLib.CbTypeDisced,
		PSTHeartbeatTimeout = ClntLib.CbTypeNoHbeat,
		PSTCallID = ClntLib.MsgTypeHBeat,
		PSTYesL1 = ClntLib.MsgTypeL1Info,
		PSTYesTS = ClntLib.MsgTypeTSTick,
		PSTYesBest = ClntLib.MsgTypeBestQt
	}
}
