using UnityEngine;

namespace Calviren.Platform
{
	/// <summary>
	/// Writes a platform's messages through Unity's console, marked with the platform's name.
	/// </summary>
	public class PlatformLogger
	{
		private readonly string _platformName;

		public PlatformLogger(string platformName)
		{
			_platformName = platformName;
		}

		/// <summary>
		/// Drops the message when <see cref="Logger.LogLevel"/> filters it out. Both level enums run
		/// from the most to the least verbose, so Verbose shows only at Debug.
		/// </summary>
		public void Log(Calviren.LogLevel level, string msg, Domain? domain = null, Object? ctx = null)
		{
			if ((int)level < (int)Logger.LogLevel)
				return;

			var text = domain == null ? $"[{_platformName}] {msg}" : $"[{_platformName}][{domain.Name}] {msg}";
			if (level == Calviren.LogLevel.Error)
				Debug.LogError(text, ctx);
			else if (level == Calviren.LogLevel.Warning)
				Debug.LogWarning(text, ctx);
			else
				Debug.Log(text, ctx);
		}
	}
}
