// Stand-in for the mod.io plugin: a mod installed for the user, in its own folder.
namespace ModIO
{
	public struct InstalledMod
	{
		public string directory;
		public ModProfile modProfile;
	}
}
