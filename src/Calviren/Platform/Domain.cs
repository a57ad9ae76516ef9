/*
 * A named area that PlatformLogger writes in brackets after the platform name.
 */
namespace Calviren.Platform
{
	public class Domain
	{
		public string Name { get; }

		public Domain(string name)
		{
			Name = name;
		}
	}
}
