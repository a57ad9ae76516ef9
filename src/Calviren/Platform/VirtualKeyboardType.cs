/*
 * The input kinds a virtual keyboard can be set up for.
 */
namespace Calviren.Platform
{
	public enum VirtualKeyboardType
	{
		Text,
		NumbersAndPunctuation,
		EmailAddress
	}
}
