// Stand-in for Unity's InputUserChange.
namespace UnityEngine.InputSystem.Users
{
	public enum InputUserChange
	{
		ControlSchemeChanged
	}
}
