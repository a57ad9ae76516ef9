/*
 * A mod's install progress, including states for a failed download and a failed install.
 */
namespace Calviren.Platform.ModIO.Interface
{
	public enum ModStatus
	{
		NotInstalled,
		Pending,
		Downloading,
		DownloadFailed,
		Installing,
		InstallFailed,
		Installed
	}
}
