// Stand-in for the mod.io plugin's ModProfile.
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
		// The image files, as the stand-in's DownloadTexture takes them.
		public string logoImage_1280x720;
		public string creatorAvatar_100x100;
	}
}
