/*
 * Gives names to protocol values by casting integers, so code can refer to Tls12, Tls11 and
 * SystemDefault through these classes. The casts compile even when the enum declares no member
 * with that value.
 */
namespace System.Net
{
	public static class SecurityProtocolTypeExtensions
	{
		public const SecurityProtocolType Tls12 = (SecurityProtocolType)3072;
		public const SecurityProtocolType Tls11 = (SecurityProtocolType)768;
		public const SecurityProtocolType SystemDefault = (SecurityProtocolType)0;
	}
}
namespace System.Security.Authentication
{
	public static class SslProtocolsExtensions
	{
		public const SslProtocols Tls12 = (SslProtocols)3072;
		public const SslProtocols Tls11 = (SslProtocols)768;
	}
}
