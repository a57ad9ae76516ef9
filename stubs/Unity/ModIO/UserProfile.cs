// Stand-in for the mod.io Unity plugin's UserProfile.
namespace ModIO
{
	public struct UserProfile
	{
		public long userId;
		public string username;
	}
}
