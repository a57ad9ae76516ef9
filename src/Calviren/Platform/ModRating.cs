/*
 * A positive or negative rating, as passed to RateMod.
 */
namespace Calviren.Platform
{
	public enum ModRating
	{
		Positive,
		Negative
	}
}
