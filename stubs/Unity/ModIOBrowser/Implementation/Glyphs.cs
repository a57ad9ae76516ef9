// Stand-in for the mod.io browser UI's button glyphs: the platform shown.
namespace ModIOBrowser.Implementation
{
	public class Glyphs
	{
		public static Glyphs Instance { get; } = new();

		public GlyphPlatforms Platform { get; private set; }

		public void ChangeGlyphs(GlyphPlatforms platform) => Platform = platform;
	}
}
