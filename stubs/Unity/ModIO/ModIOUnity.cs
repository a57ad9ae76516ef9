// Stand-in for the mod.io Unity plugin and its server: one session at a time, on the local JSON catalogue
// that ServerSettings.serverURL names (see README). Nothing outside this machine is called.
using System;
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

		/// <summary>
		/// The session's catalogue; null when no session runs.
		/// </summary>
		internal static Catalogue Session { get; private set; }

		/// <summary>
		/// The session's user, by server and user id.
		/// </summary>
		private static string _user;

		/// <summary>
		/// The subscriptions of each signed-in user. A sign-in lasts across sessions, as the plugin keeps it on disk.
		/// </summary>
		private static readonly Dictionary<string, Dictionary<long, SubscribedModStatus>> Subscriptions = new();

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

		/// <summary>
		/// Fails without a session, and without a signed-in user where the call needs one.
		/// </summary>
		internal static Result Check(bool needsUser = false)
		{
			if (Session == null)
				return Fail(400, "mod.io is not initialised");
			lock (Gate)
				if (needsUser && !Subscriptions.ContainsKey(_user))
					return Fail(Result.AuthenticationError, "The user is not signed in to mod.io");
			return default;
		}

		internal static Result Find(ModId modId, bool needsUser, out Catalogue.Mod mod)
		{
			mod = null;
			var result = Check(needsUser);
			if (!result.Succeeded())
				return result;
			mod = Session.Find(modId.id);
			return mod == null ? Fail(404, $"Mod {modId.id} not found") : result;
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

		/// <summary>
		/// Signs the session's user in with the base64 of a Steam ticket.
		/// </summary>
		public static Result AuthenticateUserViaSteam(string steamTicket)
		{
			var result = Check();
			if (!result.Succeeded())
				return result;
			if (Convert.FromBase64String(steamTicket).Length == 0)
				return Fail(Result.AuthenticationError, "The Steam ticket is empty");
			lock (Gate)
				Subscriptions.TryAdd(_user, new Dictionary<long, SubscribedModStatus>());
			Log(LogLevel.Message, "Signed in with Steam");
			return result;
		}

		internal static Result Subscribe(ModId modId)
		{
			var result = Find(modId, true, out var mod);
			if (!result.Succeeded())
				return result;
			lock (Gate)
				Subscriptions[_user].TryAdd(mod.id, SubscribedModStatus.WaitingToDownload);
			Log(LogLevel.Message, $"Subscribed to {mod.name}");
			return result;
		}

		public static SubscribedMod[] GetSubscribedMods(out Result result)
		{
			result = Check();
			if (!result.Succeeded())
				return null;
			var session = Session;
			lock (Gate)
				return Subscriptions.GetValueOrDefault(_user, new Dictionary<long, SubscribedModStatus>())
					.Select(subscription => new SubscribedMod
					{
						modProfile = session.Find(subscription.Key).Profile(session),
						status = subscription.Value
					}).ToArray();
		}

		public static InstalledMod[] GetInstalledModsForUser(out Result result, bool includeDisabledMods)
		{
			result = Check(needsUser: true);
			if (!result.Succeeded())
				return null;
			var session = Session;
			lock (Gate)
				return Subscriptions[_user].Where(subscription => subscription.Value == SubscribedModStatus.Installed)
					.Select(subscription => new InstalledMod
					{
						directory = session.InstallFolder(subscription.Key),
						modProfile = session.Find(subscription.Key).Profile(session)
					}).ToArray();
		}

		public static void RateMod(ModId modId, ModRating rating, Action<Result> callback)
		{
			var result = Find(modId, true, out var mod);
			if (result.Succeeded())
				Log(LogLevel.Message, $"Rated {mod.name}: {rating}");
			callback(result);
		}

		/// <summary>
		/// Installs the subscribed mods that are not installed yet, in the background.
		/// </summary>
		public static void EnableModManagement(Action<ModManagementEventType, ModId, Result> modManagementEventDelegate)
		{
			lock (Gate)
			{
				_modManagementEventDelegate = modManagementEventDelegate;
				if (_modManagementBusy)
					return;
				_modManagementBusy = true;
			}
			Task.Run(ManageMods);
		}

		public static bool IsModManagementBusy() => _modManagementBusy;

		private static void ManageMods()
		{
			while (true)
			{
				Catalogue session;
				Dictionary<long, SubscribedModStatus> subscriptions;
				Catalogue.Mod mod;
				lock (Gate)
				{
					session = Session;
					subscriptions = session == null ? null : Subscriptions.GetValueOrDefault(_user);
					mod = subscriptions?.Where(subscription => subscription.Value == SubscribedModStatus.WaitingToDownload)
						.Select(subscription => session.Find(subscription.Key)).FirstOrDefault();
					if (mod == null)
					{
						_modManagementBusy = false;
						return;
					}
				}
				Install(session, mod, subscriptions);
			}
		}

		private static void Install(Catalogue session, Catalogue.Mod mod, Dictionary<long, SubscribedModStatus> subscriptions)
		{
			// The status changes before the event is raised, so a listener that hears it reads the new status.
			void Step(ModManagementEventType eventType, Result result, SubscribedModStatus? status = null)
			{
				if (status.HasValue)
					lock (Gate)
						subscriptions[mod.id] = status.Value;
				if (result.Succeeded())
					Log(LogLevel.Verbose, $"{eventType}: {mod.name}");
				_modManagementEventDelegate?.Invoke(eventType, new ModId(mod.id), result);
			}

			Step(ModManagementEventType.DownloadStarted, default);
			byte[] file;
			try
			{
				file = File.ReadAllBytes(session.PathOf(mod.file));
			}
			catch (Exception e) when (e is IOException or UnauthorizedAccessException)
			{
				Step(ModManagementEventType.DownloadFailed, Fail(404, $"Download of {mod.name} failed: {e.Message}"),
					SubscribedModStatus.ProblemOccurred);
				return;
			}

			Step(ModManagementEventType.InstallStarted, default);
			try
			{
				var folder = Directory.CreateDirectory(session.InstallFolder(mod.id)).FullName;
				File.WriteAllBytes(Path.Combine(folder, Path.GetFileName(mod.file)), file);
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
