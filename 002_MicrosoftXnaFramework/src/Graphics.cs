using System.IO;
using StbImageSharp;

namespace Microsoft.Xna.Framework.Graphics
{
	public class Texture2D
	{
		/// <summary>
		/// Decodes the image in the stream into RGBA bytes, 4 a pixel, row by row. Keeps no shared state.
		/// </summary>
		public static void TextureDataFromStreamEXT(Stream stream, out int width, out int height, out byte[] pixels)
		{
			var image = ImageResult.FromStream(stream, ColorComponents.RedGreenBlueAlpha);
			width = image.Width;
			height = image.Height;
			pixels = image.Data;
		}
	}
}
