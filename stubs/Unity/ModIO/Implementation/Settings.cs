// Stand-in for the mod.io plugin: the settings in force.
namespace ModIO.Implementation
{
	public static class Settings
	{
		public static ServerSettings server;
	}
}
