// Stand-in for the mod.io browser UI's image queue. The stand-in browser loads no images, so its queue is always empty.
namespace ModIOBrowser.Implementation
{
	public class QueueRunner
	{
		public static QueueRunner Instance { get; } = new();

		public int SequenceCount => 0;

		public static bool SingletonIsInstantiated() => true;
	}
}
