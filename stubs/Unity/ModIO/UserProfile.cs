// Stand-in for the mod.io plugin's UserProfile.
namespace ModIO
{
	public struct UserProfile
	{
		public long userId;
		public string username;
	}
}
