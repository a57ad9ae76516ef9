// Stand-in for the mod.io Unity plugin's ModRating.
namespace ModIO
{
	public enum ModRating
	{
		Positive,
		Negative
	}
}
