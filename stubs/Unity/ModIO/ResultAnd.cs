// Stand-in for the mod.io plugin: a result and, when it succeeded, its value.
namespace ModIO
{
	public struct ResultAnd<T>
	{
		public Result result;
		public T value;
	}
}
