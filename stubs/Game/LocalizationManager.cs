// Stand-in for the game's Steam platform services' localization manager.
using System;
using Calviren.Platform;

namespace Game
{
	public class LocalizationManager : ILocalizationManager
	{
		private PlatformLanguage _currentLanguage;

		public event Action<PlatformLanguage> OnLanguageChanged;

		public PlatformLanguage CurrentLanguage
		{
			get => _currentLanguage;
			set
			{
				_currentLanguage = value;
				OnLanguageChanged?.Invoke(value);
			}
		}
	}
}
