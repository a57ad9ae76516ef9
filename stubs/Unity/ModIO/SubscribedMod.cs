// Stand-in for the mod.io plugin: a mod the user subscribed to.
namespace ModIO
{
	public struct SubscribedMod
	{
		public ModProfile modProfile;
		public SubscribedModStatus status;
	}
}
