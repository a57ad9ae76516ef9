/*
 * Carries a PlatformError as an exception whose message is the error's ToString text.
 */
namespace Calviren.Platform
{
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
