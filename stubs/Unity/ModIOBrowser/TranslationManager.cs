// Stand-in for the mod.io browser UI's translations: the one shown.
using ModIOBrowser.Implementation;

namespace ModIOBrowser
{
	public class TranslationManager
	{
		public static TranslationManager Instance { get; } = new();

		public TranslatedLanguages Language { get; private set; }

		public void ChangeLanguage(TranslatedLanguages language) => Language = language;
	}
}
