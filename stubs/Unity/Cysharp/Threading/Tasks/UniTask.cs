// Stand-in for UniTask, which no registry here serves: a small replacement over Task. A frame is a short delay.
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
	[AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder))]
	public readonly struct UniTask
	{
		private const int FrameMilliseconds = 10;

		private readonly Task _task;

		internal UniTask(Task task)
		{
			_task = task;
		}

		public static UniTask CompletedTask => default;

		public TaskAwaiter GetAwaiter() => (_task ?? Task.CompletedTask).GetAwaiter();

		// Lets the task run on; a fault, not a cancellation, goes to Debug.LogException.
		public void Forget() => (_task ?? Task.CompletedTask).ContinueWith(
			task => Debug.LogException(task.Exception.GetBaseException()), TaskContinuationOptions.OnlyOnFaulted);

		public static async UniTask Yield(CancellationToken cancellationToken = default) =>
			await Task.Delay(FrameMilliseconds, cancellationToken);

		// Looks at the predicate again each frame, from the next one on, until it is false.
		public static async UniTask WaitWhile(Func<bool> predicate, CancellationToken cancellationToken = default)
		{
			do
			{
				await Yield(cancellationToken);
			} while (predicate());
		}

		public static UniTask WaitForSeconds(float seconds, CancellationToken cancellationToken = default) =>
			new(Task.Delay(TimeSpan.FromSeconds(seconds), cancellationToken));
	}
}
