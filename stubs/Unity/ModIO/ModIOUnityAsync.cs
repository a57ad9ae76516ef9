// Stand-in for the mod.io Unity plugin's async calls, answered by the ModIOUnity stand-in's session.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace ModIO
{
	public static class ModIOUnityAsync
	{
		public static Task Shutdown()
		{
			ModIOUnity.Shutdown(null);
			return Task.CompletedTask;
		}

		/// <summary>
		/// The mods whose name holds every phrase and that carry every tag, in the filter's order, one page.
		/// </summary>
		public static Task<ResultAnd<ModPage>> GetMods(SearchFilter filter) => Answer(ModIOUnity.Check(), () =>
		{
			var session = ModIOUnity.Session;
			var found = session.mods.Where(mod =>
				filter.searchPhrases.All(phrase => mod.name.Contains(phrase, StringComparison.OrdinalIgnoreCase))
				&& filter.tags.All(mod.tags.Contains));
			found = filter.sortBy switch
			{
				SortModsBy.Alphabetically => found.OrderBy(mod => mod.name, StringComparer.OrdinalIgnoreCase),
				SortModsBy.Downloads => found.OrderByDescending(mod => mod.downloads),
				SortModsBy.Subscribers => found.OrderByDescending(mod => mod.subscribers),
				SortModsBy.Popularity => found.OrderBy(mod => mod.popularityRank),
				SortModsBy.DateUpdated => found.OrderByDescending(mod => mod.dateUpdated),
				SortModsBy.DateLive => found.OrderByDescending(mod => mod.dateLive),
				_ => throw new ArgumentOutOfRangeException(nameof(filter))
			};
			return new ModPage
			{
				modProfiles = found.Skip(filter.pageIndex * filter.pageSize).Take(filter.pageSize)
					.Select(mod => mod.Profile(session)).ToArray()
			};
		});

		public static Task<ResultAnd<ModProfile>> GetMod(ModId modId)
		{
			var result = ModIOUnity.Find(modId, false, out var mod);
			return Answer(result, () => mod.Profile(ModIOUnity.Session));
		}

		public static Task<Result> SubscribeToMod(ModId modId) => Task.FromResult(ModIOUnity.Subscribe(modId));

		public static Task<ResultAnd<UserProfile[]>> GetMutedUsers() =>
			Answer(ModIOUnity.Check(needsUser: true), () => ModIOUnity.Session.mutedUsers);

		public static Task<ResultAnd<Texture2D>> DownloadTexture(DownloadReference downloadReference)
		{
			var result = ModIOUnity.Check();
			byte[] data = null;
			try
			{
				if (result.Succeeded())
					data = File.ReadAllBytes(downloadReference.url);
			}
			catch (Exception e) when (e is IOException or UnauthorizedAccessException)
			{
				result = ModIOUnity.Fail(404, $"The image \"{downloadReference.url}\" can't be had: {e.Message}");
			}
			return Answer(result, () => new Texture2D(data));
		}

		private static Task<ResultAnd<T>> Answer<T>(Result result, Func<T> value) =>
			Task.FromResult(new ResultAnd<T> { result = result, value = result.Succeeded() ? value() : default });
	}
}
