namespace Calviren.Platform.ModIO
{
	/// <summary>
	/// Eager makes one browser for the manager's lifetime; Lazy makes one each time the overlay opens.
	/// </summary>
	public enum BrowserInstantiationMode
	{
		Eager,
		Lazy
	}
}
