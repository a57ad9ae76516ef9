// Stand-in for Unity's Gamepad; its name tells the kind of pad, as Unity's layouts do.
namespace UnityEngine.InputSystem
{
	public class Gamepad : InputDevice
	{
		public Gamepad(string name)
			: base(name)
		{
		}
	}
}
