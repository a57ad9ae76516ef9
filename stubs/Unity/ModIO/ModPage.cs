// Stand-in for the mod.io plugin: one page of a mod search.
namespace ModIO
{
	public struct ModPage
	{
		public ModProfile[] modProfiles;
	}
}
