/*
 * Options for RequestNetworkToken: whether UI may be shown, and a URL.
 */
namespace Calviren.Platform
{
	public class RequestNetworkTokenParams
	{
		public bool AllowUI { get; set; }

		public string URL { get; set; }
	}
}
