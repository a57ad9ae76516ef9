namespace Calviren.Platform
{
	/// <summary>
	/// A local user with an id of the platform's own.
	/// </summary>
	public interface INativeLocalUser : ILocalUser
	{
		NativeUserID NativeID { get; }
	}
}
