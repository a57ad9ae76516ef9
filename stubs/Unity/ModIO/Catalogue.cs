// Stand-in for the mod.io server's data: the JSON catalogue that ServerSettings.serverURL names (see README).
using System;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace ModIO
{
	internal class Catalogue
	{
		public Mod[] mods = Array.Empty<Mod>();
		public UserProfile[] mutedUsers = Array.Empty<UserProfile>();

		// The folder that the catalogue's file paths are relative to.
		private string _folder;

		internal static Catalogue Read(string path)
		{
			var catalogue = JsonSerializer.Deserialize<Catalogue>(File.ReadAllText(path),
				new JsonSerializerOptions { IncludeFields = true });
			catalogue._folder = Path.GetDirectoryName(Path.GetFullPath(path));
			return catalogue;
		}

		internal Mod Find(long id) => mods.FirstOrDefault(mod => mod.id == id);

		internal string PathOf(string file) => Path.Combine(_folder, file);

		internal string InstallFolder(long modId) => Path.Combine(_folder, "installed", modId.ToString());

		internal record Mod(long id, string name, string summary, string description, string[] tags, UserProfile creator,
			string latestVersion, long downloads, long subscribers, int popularityRank, DateTime dateUpdated, DateTime dateLive,
			string logo, string creatorAvatar, string file)
		{
			internal ModProfile Profile(Catalogue catalogue) => new()
			{
				id = new ModId(id),
				name = name,
				summary = summary,
				description = description,
				tags = tags,
				creator = creator,
				latestVersion = latestVersion,
				logoImage_1280x720 = catalogue.PathOf(logo),
				creatorAvatar_100x100 = catalogue.PathOf(creatorAvatar)
			};
		}
	}
}
