/*
 * Contract for an asynchronous, cancellable mod service that finds, lists, rates and shows mods
 * for the primary user; the Initialized and IsSetup flags report how far its start-up has gone,
 * and disposing it releases it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Cysharp.Threading.Tasks;

namespace Calviren.Platform
{
	public interface IModManager : IDisposable
	{
		bool Initialized { get; }
		bool OverlayOpen { get; }
		bool IsSetup { get; }
		UniTask Initialize(CancellationToken cancellationToken = default);
		UniTask SetupForPrimaryUser(CancellationToken cancellationToken = default);
		/// <summary>
		/// Adds the found mods to the caller's list instead of returning a new one.
		/// </summary>
		UniTask GetInstalledMods(List<IInstalledMod> results, CancellationToken cancellationToken = default);
		UniTask RateMod(IInstalledMod mod, ModRating rating, CancellationToken cancellationToken = default);
		UniTask OpenOverlay(BrowserStartMode startMode, CancellationToken cancellationToken = default);
		bool CloseOverlay();
		UniTask<IModReference[]> SearchMods(IEnumerable<string> phrases, IEnumerable<string> tags, SortOrder sortOrder,
			int maxResults, CancellationToken cancellationToken = default);
		UniTask<IModReference> LoadModReference(string identifier, CancellationToken cancellationToken = default);
	}
}
