// Stand-in for the mod.io Unity plugin: one page of a mod search.
namespace ModIO
{
	public struct ModPage
	{
		public ModProfile[] modProfiles;
	}
}
