// Stand-in for the mod.io Unity plugin's SubscribedModStatus.
namespace ModIO
{
	public enum SubscribedModStatus
	{
		WaitingToDownload,
		Installed,
		ProblemOccurred
	}
}
