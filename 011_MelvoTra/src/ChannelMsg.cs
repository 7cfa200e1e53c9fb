namespace MelvoTra
{
	/// <summary>
	/// Channel notice of the quote connection (OnChannelMessage).
	/// </summary>
	public struct ChannelMsg
	{
	}
}
