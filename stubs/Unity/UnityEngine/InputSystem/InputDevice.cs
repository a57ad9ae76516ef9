// Stand-in for Unity's InputDevice.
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
