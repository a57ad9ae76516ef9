/*
 * A user on this machine, identified by a LocalUserID.
 */
namespace Calviren.Platform
{
	public interface ILocalUser
	{
		LocalUserID LocalID { get; }
	}
}
