// Stand-in for the mod.io plugin's SortModsBy.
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
