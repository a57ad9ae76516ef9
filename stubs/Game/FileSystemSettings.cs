// Stand-in for the game's Steam platform services' file system settings.
using Calviren.Platform;

namespace Game
{
	public class FileSystemSettings : IFileSystemSettings
	{
	}
}
