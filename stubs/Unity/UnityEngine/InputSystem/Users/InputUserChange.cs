// Stand-in for the Unity Input System's InputUserChange.
namespace UnityEngine.InputSystem.Users
{
	public enum InputUserChange
	{
		ControlSchemeChanged
	}
}
