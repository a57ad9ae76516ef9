// Stand-in for the mod.io plugin's ModRating.
namespace ModIO
{
	public enum ModRating
	{
		Positive,
		Negative
	}
}
