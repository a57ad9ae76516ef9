// Stand-in for the mod.io plugin's SearchFilter.
using System.Collections.Generic;

namespace ModIO
{
	public class SearchFilter
	{
		public List<string> searchPhrases = new();
		public List<string> tags = new();
		internal int pageIndex;
		internal int pageSize;
		internal SortModsBy sortBy;

		public void SetPageIndex(int index) => pageIndex = index;

		public void SetPageSize(int size) => pageSize = size;

		public void SortBy(SortModsBy category) => sortBy = category;
	}
}
