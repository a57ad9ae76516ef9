/*
 * Connects the game's platform, localization and input services to the mod.io Unity plugin and its
 * in-game browser. Initialize subscribes event handlers and routes plugin logs.
 * SetupForPrimaryUser initializes the plugin for the primary user, and listing or rating installed
 * mods throws until it has run. OpenOverlay opens the browser, sends the primary user's gamepad
 * actions to the browser's input receiver, and waits until CloseOverlay clears OverlayOpen. In
 * lazy mode, each close shuts the plugin down, destroys the browser instance once queued plugin
 * work drains, and re-initializes the plugin for the primary user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Calviren.Platform.Steam;
using Cysharp.Threading.Tasks;
using ModIO;
using ModIOBrowser.Implementation;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Users;
using Result = ModIO.Result;

namespace Calviren.Platform.ModIO
{
	// ReSharper disable once ClassNeverInstantiated.Global
	public class ModIOManager : IModManager
	{
		public bool Initialized { get; private set; }
		/// <summary>
		/// True from the point OpenOverlay commits to opening until CloseOverlay runs.
		/// OpenOverlay's final wait polls this flag to learn that the browser was closed.
		/// </summary>
		public bool OverlayOpen { get; private set; }
		
		/// <summary>
		/// Decides between gamepad and mouse navigation. Set when the overlay opens and reset to
		/// default on close, so OnInputUserChange ignores changes from every other user.
		/// </summary>
		private InputUser _activeInputUser;

		private enum InputMode
		{
			KeyboardMouse,
			Gamepad
		}

		/// <summary>
		/// A scheme name in the gamepad list wins, because that check runs first; otherwise only an
		/// exact match with the keyboard-mouse name counts. No scheme, or an unlisted name, gives
		/// null, and callers then change nothing.
		/// </summary>
		private InputMode? CurrentInputMode
		{
			get
			{
				var controlScheme = _activeInputUser.controlScheme?.name;
				if (controlScheme == null)
					return null;

				if (_settings.InputBindings.GamepadControlSchemeNames.Contains(controlScheme))
					return InputMode.Gamepad;

				if (controlScheme == _settings.InputBindings.KeyboardMouseControlSchemeName)
					return InputMode.KeyboardMouse;

				return null;
			}
		}

		private readonly ModIOSettings _settings;
		private readonly ModIOBrowser.Browser _browserPrefab;
		private readonly IPlatformManager _platformManager;
		private readonly IFileSystemManager _fileSystemManager;
		private readonly IFileSystemSettings _fileSystemSettings;
		private readonly ILocalizationManager _localizationManager;
		
		public ModIOManager(
			ModIOSettings settings,
			ModIOBrowser.Browser browserPrefab,
			IPlatformManager platformManager,
			IFileSystemManager fileSystemManager,
			IFileSystemSettings fileSystemSettings,
			ILocalizationManager localizationManager)
		{
			_settings = settings;
			_browserPrefab = browserPrefab;
			_platformManager = platformManager;
			_fileSystemManager = fileSystemManager;
			_fileSystemSettings = fileSystemSettings;
			_localizationManager = localizationManager;
		}

		/// <summary>
		/// Created by Initialize and cancelled by Dispose. Its token bounds the virtual keyboard
		/// request, the auth token request and the deferred browser destroy, so Initialize must run
		/// before any of those or Dispose.
		/// </summary>
		private CancellationTokenSource _ctsOnDispose;
		/// <summary>
		/// Null when no instance exists. OpenOverlay and the deferred destroy use null to mean the
		/// previous lazy instance is gone.
		/// </summary>
		private ModIOBrowser.Browser _browser;
		
		/// <summary>
		/// Completes synchronously. The keyboard hook is installed only where the platform supports
		/// a virtual keyboard, and in eager mode one browser is created here and kept across scene
		/// loads. The plugin itself is not initialized for a user here.
		/// </summary>
		public UniTask Initialize(CancellationToken cancellationToken = default(CancellationToken))
		{
			_ctsOnDispose = new CancellationTokenSource();
			
			_platformManager.OnUserEvent += OnUserEvent;
			_localizationManager.OnLanguageChanged += OnLanguageChanged;

			if (_platformManager.SupportsFeature(PlatformFeature.VirtualKeyboard))
			{
				ModIOBrowser.Browser.OpenVirtualKeyboard = OpenVirtualKeyboard;
			}
			
			if (_settings.BrowserInstantiationMode == BrowserInstantiationMode.Eager)
			{
				_browser = UnityEngine.Object.Instantiate(_browserPrefab);
				UnityEngine.Object.DontDestroyOnLoad(_browser.gameObject);
			}
			
			ModIOUnity.SetLoggingDelegate(HandleLogMessage);
			
			Initialized = true;
			
			return UniTask.CompletedTask;
		}

		/// <summary>
		/// Closing the overlay first removes the input handlers and, in lazy mode, starts the
		/// deferred destroy. Cancelling the token afterwards ends that task's wait, and any browser
		/// still present is destroyed directly below.
		/// </summary>
		public void Dispose()
		{
			CloseOverlay();
			_ctsOnDispose.Cancel();
			
			_platformManager.OnUserEvent -= OnUserEvent;
			_localizationManager.OnLanguageChanged -= OnLanguageChanged;
			
			// The plugin is shut down only while a user setup is active. Clearing IsSetup lets a
			// later SetupForPrimaryUser initialize it again.
			if (IsSetup)
			{
				ModIOUnity.Shutdown(null);
				IsSetup = false;
			}

			if (_browser != null)
			{
				UnityEngine.Object.Destroy(_browser.gameObject);
				_browser = null;
			}

			Initialized = false;
		}

		/// <summary>
		/// Language changes reach the plugin only while the overlay is open. OpenOverlay applies
		/// the current language on every open, so changes made while it is closed are picked up
		/// then.
		/// </summary>
		private void OnLanguageChanged(PlatformLanguage language)
		{
			if (!OverlayOpen)
				return;

			SetModIOLanguage(language);
		}

		/// <summary>
		/// The platform language name is matched exactly and culture-invariantly against the
		/// browser's translation enum, falling back to English when no member has that name. The
		/// server language code comes from the separate mapping at the end of the class.
		/// </summary>
		private void SetModIOLanguage(PlatformLanguage language)
		{
			var modIOLanguage = EnumUtility<ModIOBrowser.Implementation.TranslatedLanguages>
				.TryParse(language.ToString(), out var parsed, StringComparison.InvariantCulture) ? parsed : TranslatedLanguages.English;

			ModIOBrowser.TranslationManager.Instance.ChangeLanguage(modIOLanguage);
			global::ModIO.Implementation.Settings.server.languageCode = LanguageCodeFromPlatformLanguage(language);
		}
		
		/// <summary>
		/// The browser calls this hook and it returns at once; onClose receives the entered text
		/// when the platform call finishes. Search maps to Text, Numerical to NumbersAndPunctuation
		/// and Email to EmailAddress. If the platform call throws or is cancelled by Dispose, the
		/// exception goes to Forget and onClose is not called.
		/// </summary>
		private void OpenVirtualKeyboard(string title, string text, string placeholder, ModIOBrowser.Browser.VirtualKeyboardType virtualKeyboardType,
			int characterLimit, bool multiline, Action<string> onClose)
		{
			async UniTask ShowVirtualKeyboardAsync()
			{
				var result = await _platformManager.ShowVirtualKeyboard(new VirtualKeyboardArgs
				{
					Type = virtualKeyboardType switch {
						ModIOBrowser.Browser.VirtualKeyboardType.Search => VirtualKeyboardType.Text,
						ModIOBrowser.Browser.VirtualKeyboardType.Numerical => VirtualKeyboardType.NumbersAndPunctuation,
						ModIOBrowser.Browser.VirtualKeyboardType.Email => VirtualKeyboardType.EmailAddress,
						_ => throw new ArgumentOutOfRangeException(nameof(virtualKeyboardType), virtualKeyboardType, null)
					},
					Title = title,
					Text = text,
					Placeholder = placeholder,
					MaxLength = characterLimit,
					Multiline = multiline,
					Language = _localizationManager.CurrentLanguage
				}, _ctsOnDispose.Token);
				onClose(result);
			}

			ShowVirtualKeyboardAsync().Forget();
		}
		
		/// <summary>
		/// Adds or removes OnActionPerformed on each configured action and the input-user change
		/// listener, skipping null references or actions. Only registration enables the actions.
		/// After registering, the refresh applies glyphs and navigation for the current scheme at
		/// once instead of waiting for a change event.
		/// </summary>
		private void SetInputRegistered(bool register)
		{
			void RegisterOrUnregisterAction(InputActionReference reference)
			{
				if (reference == null || reference.action == null)
					return;
				
				if (register)
				{
					reference.action.performed += OnActionPerformed;
					reference.action.Enable();
				}
				else
				{
					reference.action.performed -= OnActionPerformed;
				}
			}

			if (register)
				InputUser.onChange += OnInputUserChange;
			else
				InputUser.onChange -= OnInputUserChange;

			RegisterOrUnregisterAction(_settings.InputBindings.Scroll);
			RegisterOrUnregisterAction(_settings.InputBindings.Alternate);
			RegisterOrUnregisterAction(_settings.InputBindings.Options);
			RegisterOrUnregisterAction(_settings.InputBindings.TabRight);
			RegisterOrUnregisterAction(_settings.InputBindings.TabLeft);
			RegisterOrUnregisterAction(_settings.InputBindings.Menu);
			RegisterOrUnregisterAction(_settings.InputBindings.Cancel);
			RegisterOrUnregisterAction(_settings.InputBindings.Search);

			if (register)
			{
				RefreshControlScheme();
			}
		}

		private void OnInputUserChange(InputUser user, InputUserChange change, InputDevice device)
		{
			// Only control scheme changes of the overlay's own user matter here.
			if (user != _activeInputUser || change != InputUserChange.ControlSchemeChanged)
				return;
			
			RefreshControlScheme();
		}

		/// <summary>
		/// A null mode leaves glyphs and navigation untouched. In gamepad mode, the glyphs follow
		/// the first paired Gamepad, and both PlayStation types use the PlayStation 5 set. With no
		/// paired Gamepad, the old glyphs stay but controller navigation is still set. An unlisted
		/// glyph type throws.
		/// </summary>
		private void RefreshControlScheme()
		{
			var inputMode = CurrentInputMode;
			
			if (inputMode == null)
				return;
			
			if (inputMode == InputMode.Gamepad)
			{
				if (_activeInputUser.pairedDevices.FirstOrDefault(device => device is Gamepad) is Gamepad gamepad)
				{
					var glyphs = Glyphs.Instance;
					switch (PlatformUtility.GamepadGlyphTypeFromGamepad(gamepad))
					{
						case GamepadGlyphType.Xbox:
							glyphs.ChangeGlyphs(GlyphPlatforms.Xbox);
							break;
						case GamepadGlyphType.PlayStation:
						case GamepadGlyphType.PlayStation5:
							glyphs.ChangeGlyphs(GlyphPlatforms.PlayStation5);
							break;
						case GamepadGlyphType.Switch:
							glyphs.ChangeGlyphs(GlyphPlatforms.Nintendo);
							break;
						default:
							throw new ArgumentOutOfRangeException();
					}
				}
				
				ModIOBrowser.InputReceiver.OnSetToControllerNavigation();
			}
			else if (inputMode == InputMode.KeyboardMouse)
			{
				Glyphs.Instance.ChangeGlyphs(GlyphPlatforms.PC);
				ModIOBrowser.InputReceiver.OnSetToMouseNavigation();
			}
		}
		
		/// <summary>
		/// Actions are forwarded only in gamepad mode. Scroll passes its float value and returns
		/// early. Every button reference is then compared with the action, so an action bound to
		/// two references triggers both handlers.
		/// </summary>
		private void OnActionPerformed(InputAction.CallbackContext ctx)
		{
			void PerformButtonAction(InputActionReference reference, Action toCall)
			{
				if (reference == null || ctx.action != reference.action)
					return;

				ModIOLogger.LogVerbose($"Performing button action {reference.action.name}");
				toCall();
			}
			
			var inputMode = CurrentInputMode;
			
			if (inputMode != InputMode.Gamepad)
				return;
			
			if (_settings.InputBindings.Scroll != null && ctx.action == _settings.InputBindings.Scroll.action)
			{
				ModIOBrowser.InputReceiver.OnControllerScroll(ctx.ReadValue<float>());
				return;
			}

			PerformButtonAction(_settings.InputBindings.Alternate, ModIOBrowser.InputReceiver.OnAlternate);
			PerformButtonAction(_settings.InputBindings.Options, ModIOBrowser.InputReceiver.OnOptions);
			PerformButtonAction(_settings.InputBindings.TabRight, ModIOBrowser.InputReceiver.OnTabRight);
			PerformButtonAction(_settings.InputBindings.TabLeft, ModIOBrowser.InputReceiver.OnTabLeft);
			PerformButtonAction(_settings.InputBindings.Menu, ModIOBrowser.InputReceiver.OnMenu);
			PerformButtonAction(_settings.InputBindings.Cancel, ModIOBrowser.InputReceiver.OnCancel);
			PerformButtonAction(_settings.InputBindings.Search, ModIOBrowser.InputReceiver.OnSearch);
		}

		private void OnUserEvent(LocalUserID id, UserEventType eventType)
		{
			// Shutdown starts only when the removed user is the primary one and a setup is active.
			// It runs fire-and-forget with a token that never cancels.
			if (eventType == UserEventType.RemovedFromSession && _platformManager.PrimaryUser.LocalID == id
			    && IsSetup)
			{
				ShutdownForCurrentUser(new CancellationToken()).Forget();
			}
		}

		/// <summary>
		/// Set after the plugin is initialized for the primary user, and cleared by shutdown or
		/// Dispose. The lazy-mode shutdown and re-initialize cycle does not change it.
		/// </summary>
		public bool IsSetup { get; private set; }
		
		/// <summary>
		/// Returns at once if already set up, and throws if there is no primary user. A plugin
		/// initialization failure propagates as ModIOException before IsSetup is set, so a retry is
		/// possible.
		/// </summary>
		public UniTask SetupForPrimaryUser(CancellationToken cancellationToken = default(CancellationToken))
		{
			if (IsSetup)
			{
				return UniTask.CompletedTask;
			}

			if (_platformManager.PrimaryUser == null)
			{
				throw new InvalidOperationException("Primary user not set up.");
			}
				
			InitializeForPrimary();
			
			IsSetup = true;
			
			return UniTask.CompletedTask;
		}
		
		/// <summary>
		/// Runs on first setup and again after each lazy-mode browser destroy. The user id is the
		/// literal "User" unless the primary user exposes a native ID. Logger levels map Debug to
		/// Verbose, Info to Message, Warn to Warning and Error to Error, and any other level
		/// throws.
		/// </summary>
		private void InitializeForPrimary()
		{
			string id = "User";
			if (_platformManager.PrimaryUser is INativeLocalUser nativeLocalUser)
				id = nativeLocalUser.NativeID.StringValue;
			
			var buildSettings = new BuildSettings
			{
				logLevel = Logger.LogLevel switch {
						LogLevel.Debug => global::ModIO.LogLevel.Verbose,
						LogLevel.Info => global::ModIO.LogLevel.Message,
						LogLevel.Warn => global::ModIO.LogLevel.Warning,
						LogLevel.Error => global::ModIO.LogLevel.Error,
						_ => throw new ArgumentOutOfRangeException()
					},
					userPortal = UserPortal.None,
					requestCacheLimitKB = _settings.RequestCacheLimitKB,
			};

			// The browser's sign-in obtains its ticket through HandleAuthentication. The portal
			// set next matches this option.
			ModIOBrowser.Browser.SetupSteamAuthenticationOption(callback =>
			{
				HandleAuthentication(callback).Forget();
			}, null);

			buildSettings.userPortal = UserPortal.Steam;
			
			var languageCode = LanguageCodeFromPlatformLanguage(_localizationManager.CurrentLanguage);

			var serverSettings = new ServerSettings
			{
				serverURL = _settings.ServerURL,
				gameId = _settings.GameID,
				gameKey = _settings.GameKey,
				languageCode = languageCode,
				disableUploads = _settings.DisableUploads
			};

			var result = ModIOUnity.InitializeForUser(id, serverSettings, buildSettings);
			if (!result.Succeeded())
			{
				throw new ModIOException(result);
			}
		}

		/// <summary>
		/// A platform network token is requested with UI allowed, and while that token is held the
		/// primary user's encrypted app ticket is read and base64-encoded. Any failure, including
		/// the cast or cancellation by Dispose, leaves the ticket null, so the callback runs
		/// exactly once. Only user cancellation goes unlogged.
		/// </summary>
		private async UniTask HandleAuthentication(Action<string> callback)
		{
			string authTicket = null;
			try
			{
				using (await _platformManager.RequestNetworkToken(NativeLocalUserKey.PrimaryUser,
					new RequestNetworkTokenParams()
					{
						AllowUI = true,
						URL = $"https://g-{_settings.GameID}.modapi.io",
					}, _ctsOnDispose.Token))
				{
					var ticketBytes = ((SteamUser) _platformManager.PrimaryUser).EncryptedAppTicket;
					authTicket = Convert.ToBase64String(ticketBytes);
				}
			}
			catch (Exception exception)
			{
				if (!(exception is PlatformErrorException platformException && platformException.Error.Is(PlatformErrorCode.UserCancelled)))
					Debug.LogException(exception);
			}

			callback(authTicket);
		}

		/// <summary>
		/// The overlay closes before the plugin shuts down, and IsSetup clears only after shutdown
		/// completes.
		/// </summary>
		private async UniTask ShutdownForCurrentUser(CancellationToken cancellationToken = default(CancellationToken))
		{
			if (!IsSetup)
			{
				return;
			}
			
			CloseOverlay();
			await ModIOUnityAsync.Shutdown();
			IsSetup = false;
		}

		/// <summary>
		/// Appends to results without clearing them, after waiting until plugin mod management is
		/// idle. An authentication error returns with nothing added, and other failures throw. A
		/// mod whose directory has no file-system path throws, possibly after earlier mods were
		/// already appended.
		/// </summary>
		public async UniTask GetInstalledMods(List<IInstalledMod> results,
			CancellationToken cancellationToken = default(CancellationToken))
		{
			if (results == null)
			{
				throw new ArgumentNullException(nameof(results));
			}
			
			if (!IsSetup)
			{
				throw new InvalidOperationException("Primary user must be set up before listing installed mods.");
			}
			await UniTask.WaitWhile(ModIOUnity.IsModManagementBusy, cancellationToken: cancellationToken);
			
			var modsInstalled = ModIOUnity.GetInstalledModsForUser(out var result, false);
			if (result.IsAuthenticationError())
				return;
			ModIOExceptionUtility.ThrowIfNotSuccess(result);

			foreach (var mod in modsInstalled)
			{
				var modName = mod.modProfile.name;
				if (!_fileSystemManager.TryGetFileSystemPath(mod.directory, out var modPath))
				{
					throw new ModIOException($"Failed to parse directory (\"{mod.directory}\") for mod \"{modName}\"");
				}

				results.Add(new ModIOInstalledMod(modPath, modName, mod.modProfile.id, mod.modProfile.id.id.ToString(), mod.modProfile.latestVersion));
			}
		}

		public async UniTask RateMod(IInstalledMod mod, ModRating rating,
			CancellationToken cancellationToken = default(CancellationToken))
		{
			if (!IsSetup)
			{
				throw new InvalidOperationException("Primary user must be set up before rating mods.");
			}
			// The busy wait runs before the type check, so a wrong mod type is reported only once
			// the plugin is idle.
			await UniTask.WaitWhile(ModIOUnity.IsModManagementBusy, cancellationToken: cancellationToken);
			
			var modIOMod = mod as ModIOInstalledMod;
			if (modIOMod == null)
			{
				throw new ModIOException($"The {nameof(IInstalledMod)} instance was not of the type {nameof(ModIOInstalledMod)}. Actual type:{mod.GetType()}");
			}

			// Nullable so the polling wait can tell "no callback yet" apart from a result.
			Result? result = null;

			ModIOUnity.RateMod(modIOMod.ModId, rating switch 
				{
					ModRating.Positive => global::ModIO.ModRating.Positive,
					ModRating.Negative => global::ModIO.ModRating.Negative,
					_ => throw new ArgumentOutOfRangeException(nameof(rating), rating, null)
				},
				(rateResult) =>
				{
					result = rateResult;
				});
			
			await UniTask.WaitWhile(() => !result.HasValue, cancellationToken: cancellationToken);
			ModIOExceptionUtility.ThrowIfNotSuccess(result.Value);
		}

		/// <summary>
		/// The returned task completes when the overlay closes or on cancellation, not when the
		/// browser appears. In lazy mode, the call first waits for any previous instance to be
		/// destroyed, then creates one and yields a frame. Cancellation during that yield destroys
		/// the new instance.
		/// </summary>
		public async UniTask OpenOverlay(BrowserStartMode startMode,
			CancellationToken cancellationToken = default(CancellationToken))
		{
			if (OverlayOpen)
			{
				throw new InvalidOperationException("Browser already open.");
			}

			var primaryInputUser = _platformManager.GetInputUser(LocalUserKey.PrimaryUser);
			if (!primaryInputUser.valid)
				throw new InvalidOperationException("Primary user did not have a valid input user associated with it.");

			if (_settings.BrowserInstantiationMode == BrowserInstantiationMode.Lazy)
			{
				await UniTask.WaitWhile(() => _browser != null, cancellationToken: cancellationToken);
				_browser = UnityEngine.Object.Instantiate(_browserPrefab);
				UnityEngine.Object.DontDestroyOnLoad(_browser.gameObject);
				try
				{
					await UniTask.Yield(cancellationToken);
				}
				catch (OperationCanceledException)
				{
					UnityEngine.Object.Destroy(_browser.gameObject);
					_browser = null;
					throw;
				}
			}
			
			// Set before the try, so the catch's CloseOverlay, which returns early when this is
			// false, really unregisters input and closes the browser.
			OverlayOpen = true;
			
			try
			{
				SetModIOLanguage(_localizationManager.CurrentLanguage);
				// When the browser closes itself, this runs CloseOverlay, which clears OverlayOpen
				// and ends the wait below.
				ModIOBrowser.Browser.Open(() =>
				{
					CloseOverlay();
				});
				// Assigned before registration so that RefreshControlScheme reads this user's
				// scheme.
				_activeInputUser = primaryInputUser;

				SetInputRegistered(true);
				
				if (startMode == BrowserStartMode.Subscriptions)
				{
					await UniTask.WaitForSeconds(0.5f, cancellationToken: cancellationToken);
					_browser.OpenMenuProfile();
				}
				await UniTask.WaitWhile(() => OverlayOpen, cancellationToken: cancellationToken);

				// In lazy mode the call also returns only after the deferred destroy has removed
				// the instance.
				if (_settings.BrowserInstantiationMode == BrowserInstantiationMode.Lazy)
				{
					await UniTask.WaitWhile(() => _browser != null, cancellationToken: cancellationToken);
				}
			}
			catch (OperationCanceledException)
			{
				CloseOverlay();
				throw;
			}
		}

		/// <summary>
		/// Returns false when nothing is open. State is cleared and input unregistered before the
		/// browser closes. In lazy mode the deferred destroy then shuts the plugin down and
		/// re-initializes it.
		/// </summary>
		public bool CloseOverlay()
		{
			if (!OverlayOpen)
			{
				return false;
			}
			
			OverlayOpen = false;

			_activeInputUser = default;
			
			SetInputRegistered(false);
			ModIOBrowser.Browser.Close();

			if (_settings.BrowserInstantiationMode == BrowserInstantiationMode.Lazy)
			{
				DestroyBrowserDeferred(_ctsOnDispose.Token).Forget();
			}
			
			return true;
		}

		/// <summary>
		/// Null phrases or tags become empty lists, and only the first page is requested, with
		/// maxResults as its size. A failed search is logged and yields an empty array instead of
		/// throwing. Cancellation is checked only after the request completes.
		/// </summary>
		public async UniTask<IModReference[]> SearchMods(IEnumerable<string> phrases, IEnumerable<string> tags, SortOrder sortOrder, int maxResults,
			CancellationToken cancellationToken = default(CancellationToken))
		{
			var sortModsBy = sortOrder switch
			{
				SortOrder.Alphabetically => SortModsBy.Alphabetically,
				SortOrder.Downloads => SortModsBy.Downloads,
				SortOrder.LastUpdated => SortModsBy.DateUpdated,
				SortOrder.Popularity => SortModsBy.Popularity,
				SortOrder.RecentlyActive => SortModsBy.DateLive,
				SortOrder.Subscribers => SortModsBy.Subscribers,
				_ => throw new NotImplementedException($"Missing implementation for {sortOrder}")
			};
			var searchFilter = new SearchFilter
			{
				searchPhrases = phrases?.ToList() ?? new List<string>(),
				tags = tags?.ToList() ?? new List<string>()
			};
			searchFilter.SetPageIndex(0);
			searchFilter.SetPageSize(maxResults);
			searchFilter.SortBy(sortModsBy);
			var modProfilesResult = await ModIOUnityAsync.GetMods(searchFilter);
			
			cancellationToken.ThrowIfCancellationRequested();
			if (!modProfilesResult.result.Succeeded())
			{
				ModIOLogger.LogError($"Unable to search for mods: ({modProfilesResult.result.errorCode}) {modProfilesResult.result.message}");
				return Array.Empty<IModReference>();
			}

			return modProfilesResult.value.modProfiles.Select(x => (IModReference)new ModIOReference(x)).ToArray();
		}

		public async UniTask<IModReference> LoadModReference(string identifier, CancellationToken cancellationToken = default(CancellationToken))
		{
			// The identifier must be a decimal number, because long.Parse throws otherwise. A
			// failed result throws through ThrowIfNotSuccess.
			var modProfileResult = await ModIOUnityAsync.GetMod(new ModId(long.Parse(identifier)));
			cancellationToken.ThrowIfCancellationRequested();
			ModIOExceptionUtility.ThrowIfNotSuccess(modProfileResult.result);
			
			return !modProfileResult.result.Succeeded() ? null : new ModIOReference(modProfileResult.value);
		}

		/// <summary>
		/// Appends a cached ModIOUserID for each muted user to results, and throws ModIOException
		/// on a failed request.
		/// </summary>
		public async UniTask GetBlockList(List<ModIOUserID> results, CancellationToken cancellationToken = default(CancellationToken))
		{
			var result = await ModIOUnityAsync.GetMutedUsers();
			if (!result.result.Succeeded())
			{
				throw new ModIOException(result.result);
			}

			foreach (var userProfile in result.value)
			{
				results.Add(ModIOUserID.Cache.Get(userProfile.userId));
			}
		}

		/// <summary>
		/// Shuts the plugin down, waits until the plugin's queue runner, if one exists, has no
		/// pending sequences, then destroys the browser, nulls the field and re-initializes.
		/// OpenOverlay waits for that null. Cancellation by Dispose throws out of the wait into
		/// Forget, which skips the destroy and the re-initialize.
		/// </summary>
		private async UniTask DestroyBrowserDeferred(CancellationToken cancellationToken)
		{
			await ModIOUnityAsync.Shutdown();
			
			await UniTask.WaitWhile(() =>
			{
				var runner = QueueRunner.SingletonIsInstantiated() ? QueueRunner.Instance : null;
				return runner != null && runner.SequenceCount > 0;
			}, cancellationToken: cancellationToken);
			UnityEngine.Object.Destroy(_browser.gameObject);
			_browser = null;

			InitializeForPrimary();
		}
		
		/// <summary>
		/// Plugin messages are forwarded to ModIOLogger at the matching level. None is dropped, and
		/// an unlisted level throws.
		/// </summary>
		private void HandleLogMessage(global::ModIO.LogLevel logLevel, string logMessage)
		{
			switch (logLevel)
			{
				case global::ModIO.LogLevel.None:
					break;
				case global::ModIO.LogLevel.Error:
					ModIOLogger.LogError(logMessage);
					break;
				case global::ModIO.LogLevel.Warning:
					ModIOLogger.LogWarn(logMessage);
					break;
				case global::ModIO.LogLevel.Message:
					ModIOLogger.LogInfo(logMessage);
					break;
				case global::ModIO.LogLevel.Verbose:
					ModIOLogger.LogVerbose(logMessage);
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(logLevel), logLevel, null);
			}
		}

		/// <summary>
		/// Chinese variants carry a region suffix. Every language not listed, English included,
		/// gives "en".
		/// </summary>
		private string LanguageCodeFromPlatformLanguage(PlatformLanguage language) => language switch
		{
			PlatformLanguage.Bulgarian => "bg",
			PlatformLanguage.French => "fr",
			PlatformLanguage.German => "de",
			PlatformLanguage.Italian => "it",
			PlatformLanguage.Polish => "pl",
			PlatformLanguage.Portuguese => "pt",
			PlatformLanguage.Hungarian => "hu",
			PlatformLanguage.Japanese => "ja",
			PlatformLanguage.Korean => "ko",
			PlatformLanguage.Russian => "ru",
			PlatformLanguage.Spanish => "es",
			PlatformLanguage.Thai => "th",
			PlatformLanguage.ChineseSimplified => "zh-CN",
			PlatformLanguage.ChineseTraditional => "zh-TW",
			_ => "en"
		};
	}
}
