/*
 * Gamepad families; PlatformUtility picks one from a gamepad's name, with Xbox as the default.
 */
namespace Calviren.Platform
{
	public enum GamepadGlyphType
	{
		Xbox,
		PlayStation,
		PlayStation5,
		Switch
	}
}
