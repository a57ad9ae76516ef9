// Stand-in for Unity's Debug: the console is standard output, warnings and errors standard error.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message, Object context = null) => Console.Out.WriteLine(message);

		public static void LogWarning(object message, Object context = null) => Console.Error.WriteLine(message);

		public static void LogError(object message, Object context = null) => Console.Error.WriteLine(message);

		public static void LogException(Exception exception, Object context = null) => Console.Error.WriteLine(exception);
	}
}
