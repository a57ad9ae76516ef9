/*
 * Log threshold; PlatformLogger drops messages whose level number is lower than it.
 */
namespace Calviren.Platform
{
	public enum LogLevel
	{
		Debug,
		Info,
		Warn,
		Error
	}
}
