// Stand-in for the mod.io plugin's SubscribedModStatus.
namespace ModIO
{
	public enum SubscribedModStatus
	{
		WaitingToDownload,
		Installed,
		ProblemOccurred
	}
}
