/*
 * Gives the current language and an event that carries a new language.
 */
using System;

namespace Calviren.Platform
{
	public interface ILocalizationManager
	{
		PlatformLanguage CurrentLanguage { get; }
		event Action<PlatformLanguage> OnLanguageChanged;
	}
}
