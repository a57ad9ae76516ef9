namespace Calviren.Platform
{
	/// <summary>
	/// The id of a user on this device.
	/// </summary>
	public readonly record struct LocalUserID(int Value);
}
