// Stand-in for the game's Steam platform services' file system manager.
using System.IO;
using Calviren.Platform;

namespace Game
{
	public class FileSystemManager : IFileSystemManager
	{
		// A path for a rooted directory that exists.
		public bool TryGetFileSystemPath(string path, out FileSystemPath fileSystemPath)
		{
			fileSystemPath = Path.IsPathRooted(path) && Directory.Exists(path) ? new FileSystemPath(path) : null;
			return fileSystemPath != null;
		}
	}
}
