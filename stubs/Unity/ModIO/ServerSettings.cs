// Stand-in for the mod.io Unity plugin: serverURL names the local JSON catalogue that stands in for the server (see README).
namespace ModIO
{
	public struct ServerSettings
	{
		public string serverURL;
		public long gameId;
		public string gameKey;
		public string languageCode;
		public bool disableUploads;
	}
}
