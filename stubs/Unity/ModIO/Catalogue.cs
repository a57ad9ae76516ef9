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

		/// <summary>
		/// The folder that the catalogue's file paths are relative to.
		/// </summary>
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

		/// <summary>
		/// Each mod is installed into a folder of its own under the install folder beside the catalogue.
		/// </summary>
		internal string InstallFolder(long modId) => Path.Combine(_folder, "installed", modId.ToString());

		internal class Mod
		{
#pragma warning disable CS0649 // set by the JSON reader
			public long id;
			public string name;
			public string summary;
			public string description;
			public string[] tags = Array.Empty<string>();
			public UserProfile creator;
			public string latestVersion;
			public long downloads;
			public long subscribers;
			public int popularityRank;
			public DateTime dateUpdated;
			public DateTime dateLive;
			public string logo;
			public string creatorAvatar;
			public string file;
#pragma warning restore CS0649

			internal ModProfile Profile(Catalogue catalogue) => new()
			{
				id = new ModId(id),
				name = name,
				summary = summary,
				description = description,
				tags = tags,
				creator = creator,
				latestVersion = latestVersion,
				logoImage_1280x720 = new DownloadReference { url = catalogue.PathOf(logo) },
				creatorAvatar_100x100 = new DownloadReference { url = catalogue.PathOf(creatorAvatar) }
			};
		}
	}
}
