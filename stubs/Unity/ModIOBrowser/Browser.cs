// Stand-in for the mod.io browser UI: a plain browser whose state the tests read. PressCloseButton and
// LogInWithSteam are the player's clicks.
using System;
using System.Threading.Tasks;
using ModIO;
using UnityEngine;

namespace ModIOBrowser
{
	public class Browser : MonoBehaviour
	{
		public enum VirtualKeyboardType
		{
			Search,
			Numerical,
			Email
		}

		public delegate void VirtualKeyboardDelegate(string title, string text, string placeholder,
			VirtualKeyboardType virtualKeyboardType, int characterLimit, bool multiline, Action<string> onClose);

		// What the browser's text fields call to get text typed.
		public static VirtualKeyboardDelegate OpenVirtualKeyboard;

		private static Action<Action<string>> _steamAuthenticationOption;
		private static Action _onClose;

		// The instantiated browser, the one that opens; null once it is destroyed.
		public static Browser Instance { get; private set; }

		public bool IsOpen { get; private set; }
		public bool ProfileMenuOpen { get; private set; }

		private void Awake() => Instance = this;

		private void OnDestroy()
		{
			if (Instance == this)
				Instance = null;
		}

		public static void Open(Action onClose)
		{
			_onClose = onClose;
			Instance.IsOpen = true;
		}

		public static void Close() => Instance.IsOpen = false;

		public void PressCloseButton()
		{
			IsOpen = false;
			_onClose?.Invoke();
		}

		public void OpenMenuProfile() => ProfileMenuOpen = true;

		public static void SetupSteamAuthenticationOption(Action<Action<string>> option, string email) =>
			_steamAuthenticationOption = option;

		// Asks the Steam option for a ticket and signs in to mod.io with it, if there is one; the task gives the ticket.
		public static Task<string> LogInWithSteam()
		{
			var ticketReceived = new TaskCompletionSource<string>();
			_steamAuthenticationOption(ticket =>
			{
				if (!string.IsNullOrEmpty(ticket))
					ModIOUnity.AuthenticateUserViaSteam(ticket);
				ticketReceived.SetResult(ticket);
			});
			return ticketReceived.Task;
		}
	}
}
