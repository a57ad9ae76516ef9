using System.Collections.Concurrent;

namespace Calviren.Platform.ModIO
{
	/// <summary>
	/// A mod.io user. <see cref="Cache"/> keeps one instance per user id.
	/// </summary>
	public sealed class ModIOUserID
	{
		public long Id { get; }

		private ModIOUserID(long id)
		{
			Id = id;
		}

		public static class Cache
		{
			private static readonly ConcurrentDictionary<long, ModIOUserID> Users = new();

			public static ModIOUserID Get(long id) => Users.GetOrAdd(id, key => new ModIOUserID(key));
		}
	}
}
