namespace Calviren.Platform
{
	/// <summary>
	/// A named log domain.
	/// </summary>
	public class Domain
	{
		public string Name { get; }

		public Domain(string name)
		{
			Name = name;
		}
	}
}
