/*
 * Drives ModIOManager's overlay: showing and closing the browser, cancelling, lazy instantiation,
 * forwarding the bound input actions, glyphs for each pad kind, the platform language, the
 * platform keyboard and Steam sign-in. The constructor binds eight InputActions to the settings
 * and pairs the primary input user with a keyboard under KeyboardMouse, so each test starts in
 * keyboard mode unless it pairs a gamepad. Open returns the running OpenOverlay task, which a test
 * awaits only after closing the overlay.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace Tests
{
	public class OverlayTests : ModIOTest
	{
		/// <summary>
		/// The browser's translation and the language code mod.io was set up with, which can
		/// differ, as the Thai case shows.
		/// </summary>
		private static (TranslatedLanguages, string) Language =>
			(TranslationManager.Instance.Language, global::ModIO.Implementation.Settings.server.languageCode);

		/// <summary>
		/// The order matches the bindings set below and the names InputReceiver records.
		/// </summary>
		private readonly InputAction[] _actions = "Scroll Alternate Options TabRight TabLeft Menu Cancel Search".Split(' ')
			.Select(name => new InputAction(name)).ToArray();

		public OverlayTests()
		{
			var bindings = Settings.InputBindings;
			var actions = _actions.Select(InputActionReference.Create).ToArray();
			(bindings.Scroll, bindings.Alternate, bindings.Options, bindings.TabRight) = (actions[0], actions[1], actions[2], actions[3]);
			(bindings.TabLeft, bindings.Menu, bindings.Cancel, bindings.Search) = (actions[4], actions[5], actions[6], actions[7]);
			bindings.GamepadControlSchemeNames = new[] { "Gamepad" };
			bindings.KeyboardMouseControlSchemeName = "KeyboardMouse";
			Platform.PrimaryInputUser = PairedUser(new InputDevice("Keyboard"), "KeyboardMouse");
			// Received is static, so inputs from earlier tests are cleared.
			InputReceiver.Received.Clear();
		}

		private static InputUser PairedUser(InputDevice device, string controlScheme)
		{
			var user = InputUser.PerformPairingWithDevice(device);
			// Activating the scheme fires InputUser.onChange, so the manager sees every scheme
			// switch.
			user.ActivateControlScheme(controlScheme);
			return user;
		}

		// Sets up and opens the overlay; the task ends when the overlay has closed.
		private async Task<Task> Open(BrowserStartMode startMode = BrowserStartMode.Default, CancellationToken cancellationToken = default)
		{
			await Start();
			// Opened runs OpenOverlay up to its first wait before returning, so in the default
			// mode the browser is already open when the outer await ends, and the inner task stays
			// pending until the overlay closes.
			return Opened();

			async Task Opened() => await Manager.OpenOverlay(startMode, cancellationToken);
		}

		[Fact]
		public async Task TheOverlayShowsTheBrowserUntilItClosesAndRefusesASecondOpenOrAUserWithoutInput()
		{
			var open = await Open();
			Assert.True(Manager.OverlayOpen && Browser.Instance.IsOpen);
			await Assert.ThrowsAsync<InvalidOperationException>(async () => await Manager.OpenOverlay(BrowserStartMode.Default));
			Browser.Instance.PressCloseButton();
			await open;
			Assert.False(Manager.OverlayOpen);
			Platform.PrimaryInputUser = default;
			// A default InputUser is not valid, so OpenOverlay refuses to open without input.
			await Assert.ThrowsAsync<InvalidOperationException>(async () => await Manager.OpenOverlay(BrowserStartMode.Default));
		}

		[Fact]
		public async Task CancellingClosesTheOverlay()
		{
			var cancel = new CancellationTokenSource();
			var open = await Open(cancellationToken: cancel.Token);
			cancel.Cancel();
			await Assert.ThrowsAnyAsync<OperationCanceledException>(() => open);
			// Cancelling ends the open task with OperationCanceledException and leaves neither the
			// manager nor the browser open.
			Assert.False(Manager.OverlayOpen || Browser.Instance.IsOpen);
		}

		[Fact]
		public async Task CancellingWhileTheLazyBrowserIsMadeDestroysItAgain()
		{
			Settings.BrowserInstantiationMode = BrowserInstantiationMode.Lazy;
			var cancel = new CancellationTokenSource();
			var open = await Open(cancellationToken: cancel.Token);
			// Cancels from another thread once the lazy browser exists, while it is still being
			// made; the manager must then destroy it, which Until waits for.
			await Task.Run(() =>
			{
				SpinWait.SpinUntil(() => Browser.Instance != null);
				cancel.Cancel();
			});
			await Assert.ThrowsAnyAsync<OperationCanceledException>(() => open);
			Assert.True(await Until(() => Browser.Instance == null));
		}

		[Fact]
		public async Task SubscriptionsOpensTheProfileMenuOfTheShownBrowser()
		{
			await Open(BrowserStartMode.Subscriptions);
			// The profile menu opens after the open task starts, so the test polls for it.
			Assert.True(await Until(() => Browser.Instance.ProfileMenuOpen));
		}

		[Fact]
		public async Task LazyModeMakesTheBrowserOnOpenAndSetsModIOUpAgainAfterTheClose()
		{
			Settings.BrowserInstantiationMode = BrowserInstantiationMode.Lazy;
			var open = await Open();
			Assert.True(await Until(() => Browser.Instance?.IsOpen == true));
			Manager.CloseOverlay();
			await open;
			Assert.Null(Browser.Instance);
			// After the close the lazy browser is destroyed and mod.io is set up again, logging a
			// second "Initialised for user".
			Assert.True(await Until(() => Regex.Count(Out.ToString(), "Initialised for user") == 2));
		}

		[Fact]
		public async Task GamepadActionsReachTheBrowserAndAreIgnoredInKeyboardModeAndAfterTheClose()
		{
			var user = PairedUser(new Gamepad("XInputControllerWindows"), "Gamepad");
			Platform.PrimaryInputUser = user;
			var open = await Open();
			foreach (var action in _actions)
				action.Perform(0.5f);
			// The scroll keeps its 0.5 value; the other actions are recorded by name only.
			Assert.Equal("OnControllerScroll 0.5 OnAlternate OnOptions OnTabRight OnTabLeft OnMenu OnCancel OnSearch",
				string.Join(" ", InputReceiver.Received));
			user.ActivateControlScheme("KeyboardMouse");
			Assert.Equal((GlyphPlatforms.PC, false), (Glyphs.Instance.Platform, InputReceiver.ControllerNavigation));
			// Switching to KeyboardMouse gives PC glyphs and mouse navigation, and Cancel is then
			// ignored.
			_actions[6].Perform();
			user.ActivateControlScheme("Gamepad");
			Manager.CloseOverlay();
			await open;
			_actions[6].Perform();
			// Eight inputs from the first loop; both later Cancels, one in keyboard mode and one
			// after the close, add none.
			Assert.Equal(8, InputReceiver.Received.Count);
		}

		[Theory]
		[InlineData("XInputControllerWindows", GlyphPlatforms.Xbox)]
		[InlineData("DualShock4GamepadHID", GlyphPlatforms.PlayStation5)]
		[InlineData("DualSenseGamepadHID", GlyphPlatforms.PlayStation5)]
		[InlineData("SwitchProControllerHID", GlyphPlatforms.Nintendo)]
		public async Task EachPadKindGivesItsGlyphsAndControllerNavigation(string pad, GlyphPlatforms glyphs)
		{
			// Resets the glyphs to PC, so each case shows the glyphs this pad set.
			Glyphs.Instance.ChangeGlyphs(GlyphPlatforms.PC);
			Platform.PrimaryInputUser = PairedUser(new Gamepad(pad), "Gamepad");
			await Open();
			Assert.Equal((glyphs, true), (Glyphs.Instance.Platform, InputReceiver.ControllerNavigation));
		}

		[Fact]
		public async Task TheOverlayShowsThePlatformLanguageWhileItIsOpen()
		{
			Localization.CurrentLanguage = PlatformLanguage.French;
			var open = await Open();
			Assert.Equal((TranslatedLanguages.French, "fr"), Language);
			Localization.CurrentLanguage = PlatformLanguage.Thai;
			// Thai has no translation, so the browser falls back to English while mod.io still
			// gets "th".
			Assert.Equal((TranslatedLanguages.English, "th"), Language);
			Manager.CloseOverlay();
			await open;
			Localization.CurrentLanguage = PlatformLanguage.German;
			// After the close, language changes reach neither the browser nor mod.io.
			Assert.Equal((TranslatedLanguages.English, "th"), Language);
		}

		[Theory]
		[InlineData(Browser.VirtualKeyboardType.Search, VirtualKeyboardType.Text)]
		[InlineData(Browser.VirtualKeyboardType.Numerical, VirtualKeyboardType.NumbersAndPunctuation)]
		[InlineData(Browser.VirtualKeyboardType.Email, VirtualKeyboardType.EmailAddress)]
		public async Task TextFieldsOpenThePlatformKeyboard(Browser.VirtualKeyboardType field, VirtualKeyboardType type)
		{
			Platform.VirtualKeyboardSupported = true;
			Platform.TypedText = "typed";
			Localization.CurrentLanguage = PlatformLanguage.Korean;
			// Initialize alone hooks the keyboard; no user setup is needed.
			await Manager.Initialize();
			var typed = new TaskCompletionSource<string>();
			Browser.OpenVirtualKeyboard("Title", "text", "hint", field, 40, true, typed.SetResult);
			Assert.Equal("typed", await typed.Task.WaitAsync(TimeSpan.FromSeconds(5)));
			var args = Platform.ShownKeyboard;
			// The browser's field type maps to the platform keyboard type, and the rest of the
			// arguments, with the platform language, pass through unchanged.
			Assert.Equal((type, "Title", "text", "hint", 40, true, PlatformLanguage.Korean),
				(args.Type, args.Title, args.Text, args.Placeholder, args.MaxLength, args.Multiline, args.Language));
		}

		[Fact]
		public async Task WithoutAPlatformKeyboardTheBrowserKeepsItsOwn()
		{
			var own = Browser.OpenVirtualKeyboard;
			await Manager.Initialize();
			// Without platform keyboard support, Initialize leaves the browser's own delegate in
			// place.
			Assert.Equal(own, Browser.OpenVirtualKeyboard);
		}

		[Fact]
		public async Task SteamSignInGetsTheEncryptedAppTicketWhileTheTokenIsHeld()
		{
			await Start();
			var ticket = await Browser.LogInWithSteam();
			// Decoded, the ticket holds the primary user's Steam id and a host built from game id
			// 7.
			Assert.Equal("76561198000000001 https://g-7.modapi.io", Encoding.UTF8.GetString(Convert.FromBase64String(ticket)));
			// The ticket is cleared once sign-in has used it.
			Assert.Null(((SteamUser)Platform.PrimaryUser).EncryptedAppTicket);
			// Succeeds only because the ticket signed the user in.
			await Manager.GetBlockList(new());
		}

		[Fact]
		public async Task AFailedSteamPromptGivesNoTicketAndOnlyACancelIsNotLogged()
		{
			await Start();
			Platform.PlayerCancelsPrompt = true;
			Assert.Null(await Browser.LogInWithSteam());
			// A cancelled prompt gives a null ticket and logs nothing.
			Assert.Empty(Error.ToString());
			Manager.Dispose();
			Platform.PlayerCancelsPrompt = false;
			Assert.Null(await Browser.LogInWithSteam());
			// After Dispose the prompt fails with TaskCanceledException, which is logged, and the
			// ticket is still null.
			Assert.Contains("TaskCanceledException", Error.ToString());
		}
	}
}
