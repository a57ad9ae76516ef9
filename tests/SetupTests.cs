/*
 * Covers ModIOManager's lifecycle: Initialize makes the browser and hooks the platform keyboard,
 * SetupForPrimaryUser sets mod.io up for the primary user and can be retried after a failure, and
 * Dispose or the primary user leaving shuts mod.io down.
 */
namespace Tests
{
	public class SetupTests : ModIOTest
	{
		[Fact]
		public async Task InitializeMakesTheBrowserAndDisposeTearsItDown()
		{
			Platform.VirtualKeyboardSupported = true;
			// Cleared so the NotNull check below shows that Initialize set the hook.
			Browser.OpenVirtualKeyboard = null;
			await Manager.Initialize();
			Assert.NotNull(Browser.Instance);
			Assert.NotNull(Browser.OpenVirtualKeyboard);
			await Manager.SetupForPrimaryUser();
			Manager.Dispose();
			Assert.Null(Browser.Instance);
			Assert.False(Manager.Initialized || Manager.IsSetup);
			Assert.Contains("[mod.io] Initialised for user 76561198000000001\n[mod.io] Shut down", Out.ToString());
		}

		[Fact]
		public async Task SetupInitializesModIOForThePrimaryUser()
		{
			Localization.CurrentLanguage = PlatformLanguage.ChineseTraditional;
			await Start();
			var server = global::ModIO.Implementation.Settings.server;
			// The server settings take the URL, game id and key from the settings and the code
			// "zh-TW" from the platform language.
			Assert.Equal((Settings.ServerURL, 7, "key", "zh-TW"), (server.serverURL, server.gameId, server.gameKey, server.languageCode));
		}

		[Fact]
		public async Task SetupFailsWithoutAPrimaryUserOrWithRefusedSettingsAndCanBeRetried()
		{
			await Manager.Initialize();
			Settings.GameKey = "";
			// mod.io refuses an empty game key, so setup throws ModIOException and stays undone.
			await Assert.ThrowsAsync<ModIOException>(async () => await Manager.SetupForPrimaryUser());
			Assert.False(Manager.IsSetup);
			Settings.GameKey = "key";
			var user = Platform.PrimaryUser;
			Platform.PrimaryUser = null;
			// With no primary user, setup throws InvalidOperationException.
			await Assert.ThrowsAsync<InvalidOperationException>(async () => await Manager.SetupForPrimaryUser());
			Platform.PrimaryUser = user;
			await Manager.SetupForPrimaryUser();
			Assert.True(Manager.IsSetup);
		}

		[Fact]
		public async Task ThePrimaryUserLeavingShutsModIODownAndSetupRunsAgain()
		{
			await Start();
			Platform.RemovePrimaryUser();
			Assert.False(Manager.IsSetup);
			Platform.PrimaryUser = new SteamUser(new LocalUserID(2), 5);
			await Manager.SetupForPrimaryUser();
			// Setup for the new user shuts down the old session's log trail and logs its Steam id,
			// 5.
			Assert.EndsWith("Shut down\n[mod.io] Initialised for user 5\n", Out.ToString());
		}
	}
}
