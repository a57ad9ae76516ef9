/*
 * Turns a path string into a FileSystemPath and reports through the bool whether it could.
 */
namespace Calviren.Platform
{
	public interface IFileSystemManager
	{
		bool TryGetFileSystemPath(string path, out FileSystemPath fileSystemPath);
	}
}
