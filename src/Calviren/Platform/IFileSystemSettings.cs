namespace Calviren.Platform
{
	/// <summary>
	/// The game's file system settings.
	/// </summary>
	public interface IFileSystemSettings
	{
	}
}
