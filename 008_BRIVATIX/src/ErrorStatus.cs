
namespace BRIVATIX
{
	/// <summary>
	/// Results of PushServer's registration calls besides the library's own codes.
	/// ClntServerNotAlive: the connection still has a command outstanding, so nothing was sent
	/// now (returned as its absolute value, a positive "pending" result).
	/// </summary>
	internal enum ErrorStatus
	{
		ClntServerNotAlive = -1
	}
}
