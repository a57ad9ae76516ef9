using System;

namespace Calviren
{
	public static class EnumUtility<T> where T : struct, Enum
	{
		/// <summary>
		/// Finds the member whose name equals <paramref name="text"/> under <paramref name="comparison"/>.
		/// </summary>
		public static bool TryParse(string text, out T value, StringComparison comparison)
		{
			foreach (var member in Enum.GetValues<T>())
			{
				if (string.Equals(member.ToString(), text, comparison))
				{
					value = member;
					return true;
				}
			}

			value = default;
			return false;
		}
	}
}
