using System;

namespace Calviren.Platform
{
	/// <summary>
	/// An error of the platform or of its mod service, by its code.
	/// </summary>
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

		/// <summary>
		/// True for the same code of the same kind.
		/// </summary>
		public bool Is(Enum code) => _code.Equals(code);

		public override string ToString() => $"{_code.GetType().Name}.{_code}";
	}
}
