namespace Calviren.Platform
{
	/// <summary>
	/// The platform's log level: the least severe messages that are still written.
	/// </summary>
	public enum LogLevel
	{
		Debug,
		Info,
		Warn,
		Error
	}
}
