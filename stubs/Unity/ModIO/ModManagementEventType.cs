// Stand-in for the mod.io Unity plugin's ModManagementEventType.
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
