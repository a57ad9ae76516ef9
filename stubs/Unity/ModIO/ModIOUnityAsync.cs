// Stand-in for the mod.io plugin's async calls, on the ModIOUnity stand-in's session.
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

		// The mods whose name holds every phrase and that carry every tag, in the filter's order, one page.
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
				_ => found.OrderByDescending(mod => mod.dateLive)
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

		public static Task<ResultAnd<Texture2D>> DownloadTexture(string image)
		{
			var result = ModIOUnity.Check();
			if (result.Succeeded() && !File.Exists(image))
				result = ModIOUnity.Fail(404, $"The image \"{image}\" can't be had");
			// Reads a local file path, where the plugin's DownloadTexture takes a
			// DownloadReference and fetches the image over the network.
			return Answer(result, () => new Texture2D(File.ReadAllBytes(image)));
		}

		private static Task<ResultAnd<T>> Answer<T>(Result result, Func<T> value) =>
			Task.FromResult(new ResultAnd<T> { result = result, value = result.Succeeded() ? value() : default });
	}
}
