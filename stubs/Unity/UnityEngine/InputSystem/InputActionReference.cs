// Stand-in for Unity's InputActionReference.
namespace UnityEngine.InputSystem
{
	public class InputActionReference
	{
		public InputAction action { get; private set; }

		public static InputActionReference Create(InputAction action) => new() { action = action };
	}
}
