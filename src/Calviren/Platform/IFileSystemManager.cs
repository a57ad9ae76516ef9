namespace Calviren.Platform
{
	public interface IFileSystemManager
	{
		/// <summary>
		/// False when <paramref name="path"/> is not a path that the platform can use.
		/// </summary>
		bool TryGetFileSystemPath(string path, out FileSystemPath fileSystemPath);
	}
}
