namespace Calviren.Platform
{
	public class RequestNetworkTokenParams
	{
		/// <summary>
		/// Whether the platform may show the user a prompt.
		/// </summary>
		public bool AllowUI { get; set; }

		/// <summary>
		/// The address of the service the token is for.
		/// </summary>
		public string URL { get; set; }
	}
}
