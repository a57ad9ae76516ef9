// Stand-in for Unity's InputAction; Perform is the host's device input.
using System;

namespace UnityEngine.InputSystem
{
	public class InputAction
	{
		public string name { get; }
		public bool enabled { get; private set; }
		public event Action<CallbackContext> performed;

		public InputAction(string name)
		{
			this.name = name;
		}

		public void Enable() => enabled = true;

		public void Perform(float value = 1)
		{
			if (enabled)
				performed?.Invoke(new CallbackContext(this, value));
		}

		public readonly struct CallbackContext
		{
			private readonly float _value;
			public InputAction action { get; }

			internal CallbackContext(InputAction action, float value)
			{
				this.action = action;
				_value = value;
			}

			/// <summary>
			/// Gives the float passed to Perform, where Unity reads the bound control; any other
			/// TValue throws.
			/// </summary>
			public TValue ReadValue<TValue>() where TValue : struct => (TValue)(object)_value;
		}
	}
}
