// Stand-in for Unity's Texture2D: an image that keeps the bytes it was loaded from.
namespace UnityEngine
{
	public class Texture2D : Object
	{
		private readonly byte[] _data;

		public Texture2D(byte[] data)
		{
			_data = data;
		}

		public byte[] GetRawTextureData() => _data;
	}
}
