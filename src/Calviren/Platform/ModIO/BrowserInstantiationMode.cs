/*
 * Whether the mod browser is created eagerly or lazily, as set in ModIOSettings.
 */
namespace Calviren.Platform.ModIO
{
	public enum BrowserInstantiationMode
	{
		Eager,
		Lazy
	}
}
