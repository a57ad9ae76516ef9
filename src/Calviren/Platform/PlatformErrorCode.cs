/*
 * Platform error codes for PlatformError; UserCancelled is the only one.
 */
namespace Calviren.Platform
{
	public enum PlatformErrorCode
	{
		UserCancelled
	}
}
