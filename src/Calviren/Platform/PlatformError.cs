/*
 * Holds a code from one of two error enums. Is matches only the same enum type and member, and
 * ToString gives text like PlatformErrorCode.UserCancelled.
 */
using System;

namespace Calviren.Platform
{
	public class PlatformError
	{
		private readonly Enum _code;

		public PlatformError(PlatformErrorCode code)
		{
			_code = code;
		}

		public PlatformError(ModErrorCode code)
		{
			_code = code;
		}

		public bool Is(Enum code) => _code.Equals(code);

		public override string ToString() => $"{_code.GetType().Name}.{_code}";
	}
}
