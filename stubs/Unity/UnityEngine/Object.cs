// Stand-in for Unity's Object: the engine is the host and is not here.
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		// A copy of the original with a GameObject of its own, whose Awake has run.
		public static T Instantiate<T>(T original) where T : Object
		{
			var clone = (T)original.MemberwiseClone();
			if (clone is MonoBehaviour behaviour)
			{
				behaviour.gameObject = new GameObject(behaviour);
				SendMessage(behaviour, "Awake");
			}
			return clone;
		}

		// The stand-in loads no scenes, so every object outlives a load.
		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static void Destroy(Object obj)
		{
			if (obj is GameObject { component: { } component } gameObject)
			{
				gameObject.component = null;
				SendMessage(component, "OnDestroy");
			}
		}

		private static void SendMessage(Object target, string message) => target.GetType()
			.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
	}
}
