// Stand-in for the mod.io plugin's Result: errorCode 0 is success, 401 an authentication error.
namespace ModIO
{
	public struct Result
	{
		internal const long AuthenticationError = 401;

		public long errorCode;
		public string message;

		public bool Succeeded() => errorCode == 0;

		public bool IsAuthenticationError() => errorCode == AuthenticationError;
	}
}
