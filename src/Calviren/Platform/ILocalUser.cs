namespace Calviren.Platform
{
	/// <summary>
	/// A user signed in on this device.
	/// </summary>
	public interface ILocalUser
	{
		LocalUserID LocalID { get; }
	}
}
