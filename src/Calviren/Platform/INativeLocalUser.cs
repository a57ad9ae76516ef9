/*
 * A local user that also carries the platform's own user ID.
 */
namespace Calviren.Platform
{
	public interface INativeLocalUser : ILocalUser
	{
		NativeUserID NativeID { get; }
	}
}
