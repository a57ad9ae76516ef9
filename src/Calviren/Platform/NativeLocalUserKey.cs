/*
 * Selects a native user for RequestNetworkToken; PrimaryUser is its only member.
 */
namespace Calviren.Platform
{
	public enum NativeLocalUserKey
	{
		PrimaryUser
	}
}
