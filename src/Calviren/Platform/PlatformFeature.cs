/*
 * Features that SupportsFeature can be asked about; VirtualKeyboard is the only one.
 */
namespace Calviren.Platform
{
	public enum PlatformFeature
	{
		VirtualKeyboard
	}
}
