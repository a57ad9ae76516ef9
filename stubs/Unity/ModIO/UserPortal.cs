// Stand-in for the mod.io Unity plugin's UserPortal.
namespace ModIO
{
	public enum UserPortal
	{
		None,
		Steam
	}
}
