// Stand-in for Unity's InputUser: a handle to a user, equal for the same user; default is not valid.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem.Users
{
	public readonly record struct InputUser
	{
		private sealed class State
		{
			public InputControlScheme? ControlScheme;
			public readonly List<InputDevice> Devices = new();
		}

		private readonly State _state;

		private InputUser(State state)
		{
			_state = state;
		}

		public static event Action<InputUser, InputUserChange, InputDevice> onChange;

		public bool valid => _state != null;
		public InputControlScheme? controlScheme => _state?.ControlScheme;
		public IReadOnlyList<InputDevice> pairedDevices => _state.Devices;

		public static InputUser PerformPairingWithDevice(InputDevice device)
		{
			var user = new InputUser(new State());
			user._state.Devices.Add(device);
			return user;
		}

		public void ActivateControlScheme(string schemeName)
		{
			_state.ControlScheme = new InputControlScheme(schemeName);
			onChange?.Invoke(this, InputUserChange.ControlSchemeChanged, null);
		}
	}
}
