// Stand-in for the game's Steam platform services' platform manager. The settable members are the player's side:
// who is signed in, what they type, and whether they cancel the Steam prompt.
using System;
using System.Text;
using System.Threading;
using Calviren.Platform;
using Calviren.Platform.Steam;
using Cysharp.Threading.Tasks;
using UnityEngine.InputSystem.Users;

namespace Game
{
	public class SteamPlatformManager : IPlatformManager
	{
		public event Action<LocalUserID, UserEventType> OnUserEvent;

		public ILocalUser PrimaryUser { get; set; }
		public InputUser PrimaryInputUser { get; set; }
		public bool VirtualKeyboardSupported { get; set; }
		public string TypedText { get; set; }
		public VirtualKeyboardArgs ShownKeyboard { get; private set; }
		public bool PlayerCancelsPrompt { get; set; }

		public SteamPlatformManager(ulong steamID)
		{
			PrimaryUser = new SteamUser(new LocalUserID(1), steamID);
		}

		// Takes the primary user out of the session.
		public void RemovePrimaryUser()
		{
			OnUserEvent?.Invoke(PrimaryUser.LocalID, UserEventType.RemovedFromSession);
			PrimaryUser = null;
		}

		public bool SupportsFeature(PlatformFeature feature) =>
			feature == PlatformFeature.VirtualKeyboard && VirtualKeyboardSupported;

		public async UniTask<string> ShowVirtualKeyboard(VirtualKeyboardArgs args, CancellationToken cancellationToken)
		{
			ShownKeyboard = args;
			await UniTask.Yield(cancellationToken);
			return TypedText;
		}

		public InputUser GetInputUser(LocalUserKey key) => PrimaryUser == null ? default : PrimaryInputUser;

		public async UniTask<IDisposable> RequestNetworkToken(NativeLocalUserKey key,
			RequestNetworkTokenParams parameters, CancellationToken cancellationToken)
		{
			await UniTask.Yield(cancellationToken);
			if (PlayerCancelsPrompt)
				throw new PlatformErrorException(new PlatformError(PlatformErrorCode.UserCancelled));
			var user = (SteamUser)PrimaryUser;
			user.EncryptedAppTicket = Encoding.UTF8.GetBytes($"{user.NativeID.StringValue} {parameters.URL}");
			return new NetworkToken(user);
		}

		private sealed class NetworkToken : IDisposable
		{
			private readonly SteamUser _user;

			public NetworkToken(SteamUser user)
			{
				_user = user;
			}

			public void Dispose() => _user.EncryptedAppTicket = null;
		}
	}
}
