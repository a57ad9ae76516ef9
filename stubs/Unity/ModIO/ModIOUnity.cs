// Stand-in for the mod.io Unity plugin and its server: one session at a time, on the local JSON catalogue
// that ServerSettings.serverURL names (see README). Nothing outside this machine is called.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace ModIO
{
	public static class ModIOUnity
	{
		private static readonly object Gate = new();
		private static Action<LogLevel, string> _logDelegate;
		private static LogLevel _logLevel;
		private static Action<ModManagementEventType, ModId, Result> _modManagementEventDelegate;
		private static bool _modManagementBusy;

		// The session's user, by server and user id; none before the first session.
		private static string _user = "";

		// Each signed-in user's subscriptions. A sign-in outlasts the session, as the plugin keeps it on disk.
		private static readonly ConcurrentDictionary<string, ConcurrentDictionary<long, SubscribedModStatus>> Subscriptions = new();

		// The session's catalogue; null when no session runs.
		internal static Catalogue Session { get; private set; }

		private static ConcurrentDictionary<long, SubscribedModStatus> Subscribed => Subscriptions.GetValueOrDefault(_user, new());

		public static void SetLoggingDelegate(Action<LogLevel, string> loggingDelegate) => _logDelegate = loggingDelegate;

		internal static void Log(LogLevel level, string message)
		{
			if (level <= _logLevel)
				_logDelegate?.Invoke(level, message);
		}

		internal static Result Fail(long errorCode, string message)
		{
			Log(errorCode == Result.AuthenticationError ? LogLevel.Warning : LogLevel.Error, message);
			return new Result { errorCode = errorCode, message = message };
		}

		// Fails without a session, and without a signed-in user where the call needs one.
		internal static Result Check(bool needsUser = false)
		{
			if (Session == null)
				return Fail(400, "mod.io is not initialised");
			return needsUser && !Subscriptions.ContainsKey(_user)
				? Fail(Result.AuthenticationError, "The user is not signed in to mod.io")
				: default;
		}

		internal static Result Find(ModId modId, bool needsUser, out Catalogue.Mod mod)
		{
			var result = Check(needsUser);
			mod = result.Succeeded() ? Session.Find(modId.id) : null;
			return result.Succeeded() && mod == null ? Fail(404, $"Mod {modId.id} not found") : result;
		}

		public static Result InitializeForUser(string userProfileIdentifier, ServerSettings serverSettings,
			BuildSettings buildSettings)
		{
			_logLevel = buildSettings.logLevel;
			if (serverSettings.gameId == 0 || string.IsNullOrEmpty(serverSettings.gameKey))
				return Fail(400, "A game id and a game key are needed");
			try
			{
				Session = Catalogue.Read(serverSettings.serverURL);
			}
			catch (Exception e) when (e is IOException or UnauthorizedAccessException or JsonException or ArgumentException)
			{
				return Fail(400, $"The catalogue \"{serverSettings.serverURL}\" can't be read: {e.Message}");
			}

			Implementation.Settings.server = serverSettings;
			_user = $"{serverSettings.serverURL} {userProfileIdentifier}";
			Log(LogLevel.Message, $"Initialised for user {userProfileIdentifier}");
			return default;
		}

		public static void Shutdown(Action shutdownComplete)
		{
			Session = null;
			Log(LogLevel.Message, "Shut down");
			shutdownComplete?.Invoke();
		}

		// Signs the session's user in with a Steam ticket that the browser got.
		public static Result AuthenticateUserViaSteam(string steamTicket)
		{
			// The ticket is never read, so any string signs the user in; the mod.io plugin sends
			// it to the mod.io server, which checks it.
			var result = Check();
			if (result.Succeeded() && Subscriptions.TryAdd(_user, new()))
				Log(LogLevel.Message, "Signed in with Steam");
			return result;
		}

		internal static Result Subscribe(ModId modId)
		{
			var result = Find(modId, true, out var mod);
			if (result.Succeeded() && Subscribed.TryAdd(mod.id, SubscribedModStatus.WaitingToDownload))
				Log(LogLevel.Message, $"Subscribed to {mod.name}");
			return result;
		}

		public static SubscribedMod[] GetSubscribedMods(out Result result)
		{
			result = Check();
			var session = Session;
			return result.Succeeded()
				? Subscribed.Select(subscription => new SubscribedMod
					{ modProfile = session.Find(subscription.Key).Profile(session), status = subscription.Value }).ToArray()
				: null;
		}

		public static InstalledMod[] GetInstalledModsForUser(out Result result, bool includeDisabledMods)
		{
			result = Check(needsUser: true);
			var session = Session;
			return result.Succeeded()
				? Subscribed.Where(subscription => subscription.Value == SubscribedModStatus.Installed)
					.Select(subscription => new InstalledMod
					{
						directory = session.InstallFolder(subscription.Key),
						modProfile = session.Find(subscription.Key).Profile(session)
					}).ToArray()
				: null;
		}

		public static void RateMod(ModId modId, ModRating rating, Action<Result> callback)
		{
			var result = Find(modId, true, out var mod);
			// The rating is only logged and never stored, so nothing can read it back; the mod.io
			// plugin sends it to the server.
			if (result.Succeeded())
				Log(LogLevel.Message, $"Rated {mod.name}: {rating}");
			callback(result);
		}

		// Installs the subscribed mods that are not installed yet, one after another in the background.
		public static void EnableModManagement(Action<ModManagementEventType, ModId, Result> modManagementEventDelegate)
		{
			lock (Gate)
			{
				_modManagementEventDelegate = modManagementEventDelegate;
				if (_modManagementBusy)
					return;
				_modManagementBusy = true;
			}
			Task.Run(() =>
			{
				while (true)
				{
					var session = Session;
					var subscribed = Subscribed;
					Catalogue.Mod mod;
					lock (Gate)
					{
						mod = subscribed.Where(subscription => subscription.Value == SubscribedModStatus.WaitingToDownload)
							.Select(subscription => session?.Find(subscription.Key)).FirstOrDefault();
						_modManagementBusy = mod != null;
						if (mod == null)
							return;
					}
					Install(session, mod, subscribed);
				}
			});
		}

		public static bool IsModManagementBusy() => _modManagementBusy;

		private static void Install(Catalogue session, Catalogue.Mod mod, ConcurrentDictionary<long, SubscribedModStatus> subscribed)
		{
			// The status changes before the event is raised, so a listener that hears it reads the new status.
			void Step(ModManagementEventType eventType, Result result, SubscribedModStatus? status = null)
			{
				if (status.HasValue)
					subscribed[mod.id] = status.Value;
				if (result.Succeeded())
					Log(LogLevel.Verbose, $"{eventType}: {mod.name}");
				_modManagementEventDelegate?.Invoke(eventType, new ModId(mod.id), result);
			}

			var file = session.PathOf(mod.file);
			Step(ModManagementEventType.DownloadStarted, default);
			if (!File.Exists(file))
			{
				Step(ModManagementEventType.DownloadFailed, Fail(404, $"Download of {mod.name} failed: no file"),
					SubscribedModStatus.ProblemOccurred);
				return;
			}

			Step(ModManagementEventType.InstallStarted, default);
			try
			{
				var folder = Directory.CreateDirectory(session.InstallFolder(mod.id)).FullName;
				// Copies the one file as it is, overwriting any earlier copy; the mod.io plugin
				// instead downloads the mod's archive and extracts it into this folder.
				File.Copy(file, Path.Combine(folder, Path.GetFileName(file)), true);
			}
			catch (Exception e) when (e is IOException or UnauthorizedAccessException)
			{
				Step(ModManagementEventType.InstallFailed, Fail(500, $"Install of {mod.name} failed: {e.Message}"),
					SubscribedModStatus.ProblemOccurred);
				return;
			}

			Step(ModManagementEventType.Installed, default, SubscribedModStatus.Installed);
		}
	}
}
