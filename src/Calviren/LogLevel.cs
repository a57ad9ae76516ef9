/*
 * Log message levels, ordered from the most verbose to Error.
 */
namespace Calviren
{
	public enum LogLevel
	{
		Verbose,
		Log,
		Warning,
		Error
	}
}
