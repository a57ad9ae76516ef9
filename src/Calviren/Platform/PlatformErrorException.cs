namespace Calviren.Platform
{
	/// <summary>
	/// This class represents an exception that carries a platform error.
	/// </summary>
	public class PlatformErrorException : System.Exception
	{
		public PlatformError Error { get; }

		public PlatformErrorException(PlatformError error)
			: base(error.ToString())
		{
			Error = error;
		}
	}
}
