// Stand-in for the Unity Input System's InputControlScheme.
namespace UnityEngine.InputSystem
{
	public readonly record struct InputControlScheme(string name);
}
