/*
 * The platform's own user ID as a string, compared by value.
 */
namespace Calviren.Platform
{
	public readonly record struct NativeUserID(string StringValue);
}
