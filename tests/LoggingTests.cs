/*
 * Checks three things: ModIOLogger lines reach the console with a [mod.io] prefix and an optional
 * domain, Logger.LogLevel filters the messages the mod.io calls log, and failed Results surface as
 * ModIOException with the plugin's message.
 */
namespace Tests
{
	public class LoggingTests : ModIOTest
	{
		[Fact]
		public void ModIOLoggerWritesThroughThePlatformLogger()
		{
			ModIOLogger.LogVerbose("verbose");
			ModIOLogger.LogInfo("info", new Domain("search"));
			ModIOLogger.LogWarn("warn");
			ModIOLogger.LogError("error");
			// Verbose and info go through Debug.Log to standard output, warn and error to standard
			// error, and a Domain adds its name in a second bracket.
			Assert.Equal("[mod.io] verbose\n[mod.io][search] info\n", Out.ToString());
			Assert.Equal("[mod.io] warn\n[mod.io] error\n", Error.ToString());
		}

		[Theory]
		[InlineData(LogLevel.Error, 1)]
		[InlineData(LogLevel.Warn, 2)]
		[InlineData(LogLevel.Info, 3)]
		[InlineData(LogLevel.Debug, 4)]
		public async Task ModIOMessagesAreFilteredByTheirLevel(LogLevel level, int shown)
		{
			await Start();
			Logger.LogLevel = level;
			await Assert.ThrowsAsync<ModIOException>(async () => await Manager.LoadModReference("999"));
			// Asking for the block list before signing in fails and logs the "not signed in"
			// warning.
			await Assert.ThrowsAsync<ModIOException>(async () => await Manager.GetBlockList(new()));
			await Browser.LogInWithSteam();
			await Install(await Manager.LoadModReference("1002"));
			var log = Out.ToString() + Error.ToString();
			var messages = new[] { "Mod 999 not found", "not signed in", "Signed in with Steam", "DownloadStarted: Harbour Town" };
			// The four messages run from error down to debug, so at level Warn shown is 2 and only
			// the first two may appear; Where keeps the list's order, so any missing or extra
			// message breaks the equality.
			Assert.Equal(messages.Take(shown), messages.Where(log.Contains));
		}

		[Fact]
		public void ErrorsCarryTheModIOMessageAndTheirCode()
		{
			// A default Result has errorCode 0, which counts as success, so nothing is thrown.
			ModIOExceptionUtility.ThrowIfNotSuccess(default);
			var failed = new global::ModIO.Result { errorCode = 404, message = "gone" };
			Assert.Equal("gone", Assert.Throws<ModIOException>(() => ModIOExceptionUtility.ThrowIfNotSuccess(failed)).Message);
			var error = new ModIOErrorException(ModErrorCode.Unknown).Error;
			// Is matches only the code the error was built with, not a code from another enum.
			Assert.True(error.Is(ModErrorCode.Unknown) && !error.Is(PlatformErrorCode.UserCancelled));
		}
	}
}
