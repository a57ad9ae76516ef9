// Stand-in for the Unity Input System's InputUser: a handle to a user; default is not valid.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem.Users
{
	public readonly struct InputUser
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
		public IReadOnlyList<InputDevice> pairedDevices => _state?.Devices ?? new List<InputDevice>();

		/// <summary>
		/// A new user paired with <paramref name="device"/>.
		/// </summary>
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

		public static bool operator ==(InputUser left, InputUser right) => left._state == right._state;
		public static bool operator !=(InputUser left, InputUser right) => left._state != right._state;
		public override bool Equals(object obj) => obj is InputUser other && other == this;
		public override int GetHashCode() => _state?.GetHashCode() ?? 0;
	}
}
