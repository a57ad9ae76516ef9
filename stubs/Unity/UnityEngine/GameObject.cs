// Stand-in for Unity's GameObject, holding one component.
namespace UnityEngine
{
	public class GameObject : Object
	{
		internal MonoBehaviour component;

		internal GameObject(MonoBehaviour component)
		{
			this.component = component;
		}
	}
}
