// Stand-in for the mod.io browser UI: the languages it has translations for.
namespace ModIOBrowser.Implementation
{
	public enum TranslatedLanguages
	{
		English,
		French,
		German,
		Spanish
	}
}
