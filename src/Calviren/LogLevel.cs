namespace Calviren
{
	/// <summary>
	/// The level of one log message.
	/// </summary>
	public enum LogLevel
	{
		Verbose,
		Log,
		Warning,
		Error
	}
}
