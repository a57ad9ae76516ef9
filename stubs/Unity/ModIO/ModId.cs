// Stand-in for the mod.io Unity plugin's mod id.
namespace ModIO
{
	public readonly record struct ModId(long id);
}
