/*
 * Runs ModIOManager's mod calls against the catalogue copy: search with phrases, tags, sort orders
 * and a result limit, loading a mod by id with its details and images, install and its status
 * sequence, listing and rating installed mods, and the block list. Tests call Start, or SignIn
 * where the call needs a signed-in user, before using the manager.
 */
namespace Tests
{
	public class ModTests : ModIOTest
	{
		/// <summary>
		/// An installed mod that did not come from mod.io, used where the manager must refuse it or
		/// list nothing.
		/// </summary>
		private record OtherMod(FileSystemPath Path, string Name, string Identifier, string LatestVersion) : IInstalledMod;

		/// <summary>
		/// GetInstalledMods fills the list it is given rather than returning one.
		/// </summary>
		private async Task<List<IInstalledMod>> Installed()
		{
			var installed = new List<IInstalledMod>();
			await Manager.GetInstalledMods(installed);
			return installed;
		}

		/// <summary>
		/// Every phrase and every tag must match, phrases without regard to case, so "TOWN" and
		/// "har" leave only 1002; maxResults cuts the sorted list, so Downloads with 2 keeps 1001
		/// 1003 of 1001 1003 1002.
		/// </summary>
		[Theory]
		[InlineData(SortOrder.Alphabetically, 9, null, null, "1001 1002 1003")]
		[InlineData(SortOrder.Downloads, 9, null, null, "1001 1003 1002")]
		[InlineData(SortOrder.Subscribers, 9, null, null, "1002 1001 1003")]
		[InlineData(SortOrder.Popularity, 9, null, null, "1002 1003 1001")]
		[InlineData(SortOrder.LastUpdated, 9, null, null, "1003 1001 1002")]
		[InlineData(SortOrder.RecentlyActive, 9, null, null, "1003 1002 1001")]
		[InlineData(SortOrder.Downloads, 2, null, null, "1001 1003")]
		[InlineData(SortOrder.Alphabetically, 9, new[] { "TOWN", "har" }, null, "1002")]
		[InlineData(SortOrder.Alphabetically, 9, null, new[] { "Maps", "Water" }, "1002")]
		public async Task SearchFindsTheModsWithEveryPhraseAndTagInTheAskedOrder(SortOrder order, int maxResults, string[]? phrases,
			string[]? tags, string ids)
		{
			await Start();
			Assert.Equal(ids, string.Join(" ", (await Manager.SearchMods(phrases, tags, order, maxResults)).Select(mod => mod.Id)));
		}

		[Fact]
		public async Task AFailedSearchIsLoggedAndACancelledOneThrows()
		{
			await Start();
			// An already-cancelled token throws instead of being logged like other failures.
			await Assert.ThrowsAnyAsync<OperationCanceledException>(async () =>
				await Manager.SearchMods(null, null, SortOrder.Alphabetically, 9, new CancellationToken(true)));
			Platform.RemovePrimaryUser();
			// With no primary user the search fails, is logged with its error code and gives an
			// empty list instead of throwing.
			Assert.Empty(await Manager.SearchMods(null, null, SortOrder.Alphabetically, 9));
			Assert.Contains("Unable to search for mods: (400)", Error.ToString());
		}

		[Fact]
		public async Task LoadModReferenceFindsTheModByItsId()
		{
			await Start();
			Assert.Equal("Sky Bridge", (await Manager.LoadModReference("1003")).Name);
			await Assert.ThrowsAsync<ModIOException>(async () => await Manager.LoadModReference("999"));
			// A non-numeric id fails to parse as a FormatException, while an unknown numeric id is
			// a ModIOException.
			await Assert.ThrowsAsync<FormatException>(async () => await Manager.LoadModReference("Sky"));
		}

		[Fact]
		public async Task AModGivesItsDetailsAndImages()
		{
			await Start();
			var mod = (ModIOReference)await Manager.LoadModReference("1002");
			Assert.Equal("1002 Harbour Town marina By the sea. Docks and boats. Maps,Water",
				$"{mod.Id} {mod.Name} {mod.CreatorName} {mod.Summary} {mod.Description} {string.Join(",", mod.Tags)}");
			// Creator ids come from a cache, so id 12 gives the very object the mod holds.
			Assert.Same(ModIOUserID.Cache.Get(12), mod.CreatorId);
			Assert.Equal(File.ReadAllBytes(Path.Combine(Folder, "logo.png")), (await mod.LoadImage()).GetRawTextureData());
			Assert.Equal(File.ReadAllBytes(Path.Combine(Folder, "avatar.png")), (await mod.LoadCreatorAvatar()).GetRawTextureData());
			// Without the avatar file, LoadCreatorAvatar gives null rather than throwing.
			File.Delete(Path.Combine(Folder, "avatar.png"));
			Assert.Null(await mod.LoadCreatorAvatar());
		}

		[Fact]
		public async Task InstallDownloadsAndInstallsTheModOnceOrEndsInDownloadFailed()
		{
			await SignIn();
			var mod = await Manager.LoadModReference("1002");
			Assert.False(mod.IsInstalled());
			Assert.Equal(new[] { ModStatus.Pending, ModStatus.Downloading, ModStatus.Installing, ModStatus.Installed }, await Install(mod));
			Assert.True(mod.IsInstalled());
			// Installing an installed mod again reports no success.
			Assert.False((await mod.Install()).Success);
			// Removing sky.zip from the catalogue copy makes the download of 1003 fail, so its
			// statuses end at DownloadFailed.
			File.Delete(Path.Combine(Folder, "sky.zip"));
			mod = await Manager.LoadModReference("1003");
			Assert.Equal(new[] { ModStatus.Pending, ModStatus.Downloading, ModStatus.DownloadFailed }, await Install(mod));
			Assert.False(mod.IsInstalled());
		}

		[Fact]
		public async Task EventsOfOtherModsChangeNothing()
		{
			await SignIn();
			await Install(await Manager.LoadModReference("1002"));
			var mod = await Manager.LoadModReference("1002");
			// Already subscribed: no events come, so it stays Pending, listening.
			Assert.True((await mod.Install()).Success);
			// An event for 1003 leaves this 1002 reference as it was, while one for 1002 moves it
			// on.
			Mods.ModManagementEvent(global::ModIO.ModManagementEventType.Installed, new(1003), default);
			Assert.Equal(ModStatus.Pending, mod.Status);
			Mods.ModManagementEvent(global::ModIO.ModManagementEventType.DownloadStarted, new(1002), default);
			Assert.Equal(ModStatus.Downloading, mod.Status);
		}

		[Fact]
		public async Task GetInstalledModsListsEachInstalledModInAFolderTheFileSystemTakes()
		{
			await SignIn();
			await Install(await Manager.LoadModReference("1002"));
			var mod = Assert.Single(await Installed());
			// Installed mods go under installed/<id> in the test folder.
			var folder = Path.Combine(Folder, "installed", "1002");
			Assert.Equal((folder, "Harbour Town", "1002", "0.9.1"), (mod.Path.FullPath, mod.Name, mod.Identifier, mod.LatestVersion));
			Directory.Delete(folder, true);
			// Once the mod's folder is gone, listing installed mods throws ModIOException.
			await Assert.ThrowsAsync<ModIOException>(Installed);
		}

		[Fact]
		public async Task RateModRatesTheInstalledMod()
		{
			await SignIn();
			await Install(await Manager.LoadModReference("1002"));
			// The installed mod comes back from GetInstalledMods, and RateMod takes it in that
			// form.
			await Manager.RateMod((await Installed())[0], ModRating.Negative);
			Assert.Contains("Rated Harbour Town: Negative", Out.ToString());
		}

		[Fact]
		public async Task InstalledModsAndRatingNeedSetupAndAModIOModAndGiveNoneWithoutSignIn()
		{
			var mod = new OtherMod(new FileSystemPath(Folder), "Other", "1", "1.0");
			await Manager.Initialize();
			// Before SetupForPrimaryUser both calls throw InvalidOperationException.
			await Assert.ThrowsAsync<InvalidOperationException>(Installed);
			await Assert.ThrowsAsync<InvalidOperationException>(async () => await Manager.RateMod(mod, ModRating.Positive));
			await Manager.SetupForPrimaryUser();
			await Assert.ThrowsAsync<ArgumentNullException>(async () => await Manager.GetInstalledMods(null));
			// After setup but with no sign-in, the list comes back empty.
			Assert.Empty(await Installed());
			// The mod that is not from mod.io is refused with ModIOException.
			await Assert.ThrowsAsync<ModIOException>(async () => await Manager.RateMod(mod, ModRating.Positive));
		}

		[Fact]
		public async Task GetBlockListGivesTheMutedUsers()
		{
			await SignIn();
			var blocked = new List<ModIOUserID>();
			await Manager.GetBlockList(blocked);
			// The single muted user is id 66, taken from the same cache as creator ids.
			Assert.Same(ModIOUserID.Cache.Get(66), Assert.Single(blocked));
		}
	}
}
