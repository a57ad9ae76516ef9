/*
 * Holds one installed mod.io mod's path, name, ID, identifier and latest version.
 */
using Calviren.Platform;

namespace Calviren.Platform.ModIO
{
    record ModIOInstalledMod(
        FileSystemPath Path,
        string Name,
        global::ModIO.ModId ModId,
        string Identifier,
        string LatestVersion) : IInstalledMod;
}
