namespace Calviren.Platform.Steam
{
	/// <summary>
	/// A Steam user signed in on this device.
	/// </summary>
	public class SteamUser : INativeLocalUser
	{
		public LocalUserID LocalID { get; }
		public NativeUserID NativeID { get; }

		/// <summary>
		/// Set by the platform while it holds a network token for this user, and null otherwise.
		/// </summary>
		public byte[] EncryptedAppTicket { get; set; }

		public SteamUser(LocalUserID localID, ulong steamID)
		{
			LocalID = localID;
			NativeID = new NativeUserID(steamID.ToString());
		}
	}
}
