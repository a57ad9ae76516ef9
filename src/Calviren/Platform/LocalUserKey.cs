/*
 * Selects which local user a lookup means; PrimaryUser is its only member.
 */
namespace Calviren.Platform
{
	public enum LocalUserKey
	{
		PrimaryUser
	}
}
