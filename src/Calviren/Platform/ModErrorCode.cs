/*
 * Mod error codes that a PlatformError can carry; Unknown is the only one.
 */
namespace Calviren.Platform
{
	public enum ModErrorCode
	{
		Unknown
	}
}
