// Stand-in for the mod.io plugin's BuildSettings.
namespace ModIO
{
	public struct BuildSettings
	{
		public LogLevel logLevel;
		public UserPortal userPortal;
		public uint requestCacheLimitKB;
	}
}
