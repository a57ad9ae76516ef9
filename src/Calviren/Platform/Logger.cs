namespace Calviren.Platform
{
	public static class Logger
	{
		/// <summary>
		/// The platform's current log level, which every <see cref="PlatformLogger"/> filters by.
		/// </summary>
		public static LogLevel LogLevel { get; set; } = LogLevel.Info;
	}
}
