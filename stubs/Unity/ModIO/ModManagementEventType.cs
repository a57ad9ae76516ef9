// Stand-in for the mod.io plugin's ModManagementEventType.
namespace ModIO
{
	public enum ModManagementEventType
	{
		DownloadStarted,
		DownloadFailed,
		InstallStarted,
		InstallFailed,
		Installed
	}
}
