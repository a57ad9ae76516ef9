// Stand-in for the mod.io plugin's UserPortal.
namespace ModIO
{
	public enum UserPortal
	{
		None,
		Steam
	}
}
