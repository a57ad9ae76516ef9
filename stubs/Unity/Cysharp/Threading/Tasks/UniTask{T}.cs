// Stand-in for UniTask<T>: an awaitable result over Task<T>.
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Cysharp.Threading.Tasks
{
	[AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder<>))]
	public readonly struct UniTask<T>
	{
		private readonly Task<T> _task;

		internal UniTask(Task<T> task)
		{
			_task = task;
		}

		public TaskAwaiter<T> GetAwaiter() => _task.GetAwaiter();
	}
}
