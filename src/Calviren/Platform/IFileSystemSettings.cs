/*
 * An empty interface; Program hands an instance of it to ModIOManager.
 */
namespace Calviren.Platform
{
	public interface IFileSystemSettings
	{
	}
}
