/*
 * A mod on disk: its folder, name, identifier and latest version.
 */
namespace Calviren.Platform
{
	public interface IInstalledMod
	{
		FileSystemPath Path { get; }
		string Name { get; }
		string Identifier { get; }
		string LatestVersion { get; }
	}
}
