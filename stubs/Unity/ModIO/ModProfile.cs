// Stand-in for the mod.io Unity plugin's ModProfile.
namespace ModIO
{
	public struct ModProfile
	{
		public ModId id;
		public string name;
		public string summary;
		public string description;
		public string[] tags;
		public UserProfile creator;
		public string latestVersion;
		public DownloadReference logoImage_1280x720;
		public DownloadReference creatorAvatar_100x100;
	}
}
