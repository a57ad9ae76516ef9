namespace Calviren.Platform
{
	/// <summary>
	/// A user id of the platform's own, as text.
	/// </summary>
	public readonly record struct NativeUserID(string StringValue);
}
