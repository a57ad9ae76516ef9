/*
 * The platform services a game talks to: users and their session events, feature checks, the
 * virtual keyboard, input users and network tokens.
 */
using System;
using System.Threading;
using Cysharp.Threading.Tasks;
using UnityEngine.InputSystem.Users;

namespace Calviren.Platform
{
	public interface IPlatformManager
	{
		/// <summary>
		/// Raised with a user's LocalUserID and what happened to that user.
		/// </summary>
		event Action<LocalUserID, UserEventType> OnUserEvent;

		// Null when there is no primary user.
		ILocalUser PrimaryUser { get; }

		bool SupportsFeature(PlatformFeature feature);
		UniTask<string> ShowVirtualKeyboard(VirtualKeyboardArgs args, CancellationToken cancellationToken);
		InputUser GetInputUser(LocalUserKey key);

		UniTask<IDisposable> RequestNetworkToken(NativeLocalUserKey key, RequestNetworkTokenParams parameters,
			CancellationToken cancellationToken);
	}
}
