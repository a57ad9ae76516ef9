// Stand-in for the mod.io Unity plugin's SortModsBy.
namespace ModIO
{
	public enum SortModsBy
	{
		Alphabetically,
		Downloads,
		DateUpdated,
		Popularity,
		DateLive,
		Subscribers
	}
}
