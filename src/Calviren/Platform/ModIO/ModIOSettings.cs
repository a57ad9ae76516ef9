/*
 * Plain settings for the mod.io integration: the server and the game's id and key, upload and
 * request-cache options, how the browser is created, and the control schemes and input actions its
 * browser uses.
 */
using UnityEngine.InputSystem;

namespace Calviren.Platform.ModIO
{
	public class ModIOSettings
	{
		public string ServerURL;
		public long GameID;
		public string GameKey;
		public bool DisableUploads;
		public uint RequestCacheLimitKB;
		public BrowserInstantiationMode BrowserInstantiationMode;
		/// <summary>
		/// Starts as an empty instance, so its fields can be set without creating one first.
		/// </summary>
		public InputBindingSettings InputBindings = new();

		public class InputBindingSettings
		{
			public string[] GamepadControlSchemeNames = { };
			public string KeyboardMouseControlSchemeName;
			public InputActionReference Scroll;
			public InputActionReference Alternate;
			public InputActionReference Options;
			public InputActionReference TabRight;
			public InputActionReference TabLeft;
			public InputActionReference Menu;
			public InputActionReference Cancel;
			public InputActionReference Search;
		}
	}
}
