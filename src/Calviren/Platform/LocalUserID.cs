/*
 * A local user's number, wrapped so that it compares by value.
 */
namespace Calviren.Platform
{
	public readonly record struct LocalUserID(int Value);
}
