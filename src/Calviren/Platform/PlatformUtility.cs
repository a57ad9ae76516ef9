/*
 * Picks the glyph set for a gamepad from case-sensitive substrings of its device name; DualSense
 * is tested before DualShock, and Xbox is the fallback when none match.
 */
using UnityEngine.InputSystem;

namespace Calviren.Platform
{
	public static class PlatformUtility
	{
		public static GamepadGlyphType GamepadGlyphTypeFromGamepad(Gamepad gamepad)
		{
			var name = gamepad.name;
			if (name.Contains("DualSense"))
				return GamepadGlyphType.PlayStation5;
			if (name.Contains("DualShock"))
				return GamepadGlyphType.PlayStation;
			if (name.Contains("Switch"))
				return GamepadGlyphType.Switch;
			return GamepadGlyphType.Xbox;
		}
	}
}
