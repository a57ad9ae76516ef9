namespace Calviren.Platform
{
	/// <summary>
	/// A mod installed on this device.
	/// </summary>
	public interface IInstalledMod
	{
		FileSystemPath Path { get; }
		string Name { get; }
		string Identifier { get; }
		string LatestVersion { get; }
	}
}
