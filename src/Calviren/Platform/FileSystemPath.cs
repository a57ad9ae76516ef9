/*
 * Wraps a full path string; as a record it compares by that string.
 */
namespace Calviren.Platform
{
	public record FileSystemPath(string FullPath);
}
