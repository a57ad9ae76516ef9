using System;
using System.Threading;
using Cysharp.Threading.Tasks;
using UnityEngine.InputSystem.Users;

namespace Calviren.Platform
{
	/// <summary>
	/// The platform the game runs on: its users, features, virtual keyboard and network tokens.
	/// </summary>
	public interface IPlatformManager
	{
		event Action<LocalUserID, UserEventType> OnUserEvent;

		/// <summary>
		/// Null when there is no primary user.
		/// </summary>
		ILocalUser PrimaryUser { get; }

		bool SupportsFeature(PlatformFeature feature);
		UniTask<string> ShowVirtualKeyboard(VirtualKeyboardArgs args, CancellationToken cancellationToken);
		InputUser GetInputUser(LocalUserKey key);

		/// <summary>
		/// The token is held until it is disposed.
		/// </summary>
		UniTask<IDisposable> RequestNetworkToken(NativeLocalUserKey key, RequestNetworkTokenParams parameters,
			CancellationToken cancellationToken);
	}
}
