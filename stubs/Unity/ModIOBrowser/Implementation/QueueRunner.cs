// Stand-in for the mod.io browser UI's image queue, always empty: the stand-in loads no images.
namespace ModIOBrowser.Implementation
{
	public class QueueRunner
	{
		public static QueueRunner Instance { get; } = new();

		public int SequenceCount => 0;

		public static bool SingletonIsInstantiated() => true;
	}
}
