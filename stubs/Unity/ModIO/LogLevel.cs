// Stand-in for the mod.io Unity plugin's LogLevel.
namespace ModIO
{
	public enum LogLevel
	{
		None,
		Error,
		Warning,
		Message,
		Verbose
	}
}
