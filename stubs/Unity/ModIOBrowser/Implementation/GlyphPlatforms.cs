// Stand-in for the mod.io browser UI: the platforms it has button glyphs for.
namespace ModIOBrowser.Implementation
{
	public enum GlyphPlatforms
	{
		PC,
		Xbox,
		PlayStation5,
		Nintendo
	}
}
