// Stand-in for the mod.io plugin's LogLevel.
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
