/*
 * Picks the view that OpenOverlay opens the mod browser on.
 */
namespace Calviren.Platform
{
	public enum BrowserStartMode
	{
		Default,
		Subscriptions
	}
}
