/*
 * The orders a mod search can ask for; Program asks for Alphabetically.
 */
namespace Calviren.Platform
{
	public enum SortOrder
	{
		Alphabetically,
		Downloads,
		LastUpdated,
		Popularity,
		RecentlyActive,
		Subscribers
	}
}
