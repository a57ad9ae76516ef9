/*
 * Languages the platform can report, as used for localization and virtual keyboards.
 */
namespace Calviren.Platform
{
	public enum PlatformLanguage
	{
		English,
		Bulgarian,
		French,
		German,
		Italian,
		Polish,
		Portuguese,
		Hungarian,
		Japanese,
		Korean,
		Russian,
		Spanish,
		Thai,
		ChineseSimplified,
		ChineseTraditional
	}
}
