// Stand-in for Unity's MonoBehaviour.
namespace UnityEngine
{
	public class MonoBehaviour : Object
	{
		public GameObject gameObject { get; internal set; }

		/// <summary>
		/// Unity warns on new and leaves gameObject null; here new attaches one.
		/// </summary>
		public MonoBehaviour()
		{
			gameObject = new GameObject(this);
		}
	}
}
