// Stand-in for Unity's InputControlScheme.
namespace UnityEngine.InputSystem
{
	public readonly record struct InputControlScheme(string name);
}
