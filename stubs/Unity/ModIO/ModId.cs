// Stand-in for the mod.io plugin's mod id.
namespace ModIO
{
	public readonly record struct ModId(long id);
}
