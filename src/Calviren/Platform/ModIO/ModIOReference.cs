/*
 * Wraps one mod.io ModProfile as an IModReference and tracks its install progress in Status.
 * Install checks Status, hooks HandleManagementEvent onto ModIOBrowser.Mods.OnModManagementEvent,
 * subscribes to the mod, then enables mod management. Events for this mod's id move Status through
 * Downloading and Installing to Installed or a failure, and those end states unhook the handler
 * through Dispose. IsInstalled asks the subscribed-mod list directly and does not read Status.
 */
using System;
using System.Linq;
using Calviren.Platform.ModIO.Interface;
using Cysharp.Threading.Tasks;
using ModIO;
using UnityEngine;

namespace Calviren.Platform.ModIO
{
	public class ModIOReference : IModReference
	{
		/// <summary>
		/// Every read-only property reads from this profile.
		/// </summary>
		private readonly ModProfile _modProfile;

		public string Id => _modProfile.id.id.ToString();

		public string Name => _modProfile.name;

		public string CreatorName => _modProfile.creator.username;

		public ModIOUserID CreatorId => ModIOUserID.Cache.Get(_modProfile.creator.userId);

		public string Description => _modProfile.description;

		public string Summary => _modProfile.summary;

		public string[] Tags => _modProfile.tags;

		/// <summary>
		/// Starts as NotInstalled even when the mod is already on disk.
		/// </summary>
		public ModStatus Status { get; private set; } = ModStatus.NotInstalled;

		public Action<ModStatus> OnStatusChanged { get; set; } = null;

		public ModIOReference(ModProfile modProfile)
		{
			_modProfile = modProfile;
		}

		private void ChangeStatus(ModStatus status)
		{
			// Repeated events with the same status do not notify listeners again.
			if (Status == status) return;
			Status = status;
			OnStatusChanged?.Invoke(status);
		}

		private void HandleManagementEvent(ModManagementEventType eventType, ModId modId, Result eventResult)
		{
			// The handler receives events for every mod, so it keeps only those matching this
			// profile's id.
			if (modId != _modProfile.id) return;

			switch (eventType)
			{
				case ModManagementEventType.DownloadStarted:
					ChangeStatus(ModStatus.Downloading);
					break;

				case ModManagementEventType.DownloadFailed:
					ChangeStatus(ModStatus.DownloadFailed);
					// Unhooks the handler but leaves Status at the failure, so Install refuses on
					// this instance.
					Dispose();
					break;

				case ModManagementEventType.InstallStarted:
					ChangeStatus(ModStatus.Installing);
					break;

				case ModManagementEventType.InstallFailed:
					ChangeStatus(ModStatus.InstallFailed);
					Dispose();
					break;

				case ModManagementEventType.Installed:
					ChangeStatus(ModStatus.Installed);
					Dispose();
					break;
			}
		}

		public async UniTask<Texture2D> LoadCreatorAvatar()
		{
			var result = await ModIOUnityAsync.DownloadTexture(_modProfile.creatorAvatar_100x100);
			// A failed download yields null rather than throwing.
			return result.result.Succeeded() ? result.value : null;
		}

		public async UniTask<Texture2D> LoadImage()
		{
			var result = await ModIOUnityAsync.DownloadTexture(_modProfile.logoImage_1280x720);
			return result.result.Succeeded() ? result.value : null;
		}

		public bool IsInstalled()
		{
			var mods = ModIOUnity.GetSubscribedMods(out var getResult);
			// A failed lookup counts as not installed.
			return getResult.Succeeded() && mods.Any(mod => mod.modProfile.id == _modProfile.id && mod.status == SubscribedModStatus.Installed);
		}

		public async UniTask<(bool Success, string ErrorMessage)> Install()
		{
			// Status acts as the guard against a second subscribe; it returns to NotInstalled
			// only when the subscribe fails, so after any other attempt, even a failed install,
			// Install keeps refusing on this instance.
			if (Status != ModStatus.NotInstalled) return (false, "Already installing");

			ModIOBrowser.Mods.OnModManagementEvent += HandleManagementEvent;
			// Pending is set before the await, so a second Install during the subscribe is
			// refused.
			ChangeStatus(ModStatus.Pending);

			var result = await ModIOUnityAsync.SubscribeToMod(_modProfile.id);
			if (!result.Succeeded())
			{
				// Unhooks and resets to NotInstalled, which lets Install be tried again.
				Dispose();
				ChangeStatus(ModStatus.NotInstalled);
			}
			ModIOUnity.EnableModManagement(ModIOBrowser.Mods.ModManagementEvent);
			return (result.Succeeded(), result.message);
		}

		/// <summary>
		/// Only unhooks the handler; Status and OnStatusChanged stay as they are.
		/// </summary>
		public void Dispose()
		{
			ModIOBrowser.Mods.OnModManagementEvent -= HandleManagementEvent;
		}
	}
}
