namespace Calviren.Platform
{
	/// <summary>
	/// A path on the file system.
	/// </summary>
	public record FileSystemPath(string FullPath);
}
