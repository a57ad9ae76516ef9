namespace Calviren.Platform.Steam
{
	public class SteamUser : INativeLocalUser
	{
		public LocalUserID LocalID { get; }
		public NativeUserID NativeID { get; }

		// Set by the platform while it holds a network token for this user.
		public byte[] EncryptedAppTicket { get; set; }

		public SteamUser(LocalUserID localID, ulong steamID)
		{
			LocalID = localID;
			NativeID = new NativeUserID(steamID.ToString());
		}
	}
}
