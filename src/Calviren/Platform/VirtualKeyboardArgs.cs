/*
 * What a virtual keyboard shows: its kind, title, starting text, placeholder, length limit,
 * whether it is multiline, and its language.
 */
namespace Calviren.Platform
{
	public class VirtualKeyboardArgs
	{
		public VirtualKeyboardType Type { get; set; }
		public string Title { get; set; }
		public string Text { get; set; }
		public string Placeholder { get; set; }
		public int MaxLength { get; set; }
		public bool Multiline { get; set; }
		public PlatformLanguage Language { get; set; }
	}
}
