// Stand-in for the Unity Input System's InputDevice.
namespace UnityEngine.InputSystem
{
	public class InputDevice
	{
		public string name { get; }

		public InputDevice(string name)
		{
			this.name = name;
		}
	}
}
