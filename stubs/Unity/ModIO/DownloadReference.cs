// Stand-in for the mod.io Unity plugin: where an image is; here a file of the catalogue.
namespace ModIO
{
	public struct DownloadReference
	{
		public string url;
	}
}
