/*
 * Sends mod.io log messages through one shared logger that is created with the platform name
 * "mod.io". Each static method forwards to that logger with a fixed log level and passes the
 * optional domain and context on unchanged.
 */
using System.Runtime.CompilerServices;

using UnityEngine;

namespace Calviren.Platform.ModIO
{
    /// <summary>
    /// Provides various logging methods for mod.io.
    /// </summary>
    public class ModIOLogger : PlatformLogger
    {
        /// <summary>
        /// Created once when the type is first used; the private constructor stops outside callers
        /// from making other instances.
        /// </summary>
        private static ModIOLogger Instance
        {
            get;
        } = new("mod.io");

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void LogVerbose(string msg, Domain? domain = null, Object? ctx = null)
            => Instance.Log(Calviren.LogLevel.Verbose, msg, domain, ctx);

        /// <summary>
        /// LogInfo maps to LogLevel.Log, as there is no separate Info level.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void LogInfo(string msg, Domain? domain = null, Object? ctx = null)
            => Instance.Log(Calviren.LogLevel.Log, msg, domain, ctx);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void LogWarn(string msg, Domain? domain = null, Object? ctx = null)
            => Instance.Log(Calviren.LogLevel.Warning, msg, domain, ctx);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void LogError(string msg, Domain? domain = null, Object? ctx = null)
            => Instance.Log(Calviren.LogLevel.Error, msg, domain, ctx);

        private ModIOLogger(string platformName)
            : base(platformName)
        { }
    }
}
