// Stand-in for the mod.io plugin's ServerSettings: serverURL names the local catalogue (see README).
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
