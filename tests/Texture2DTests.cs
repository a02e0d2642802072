using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

public class Texture2DTests
{
	[Fact]
	public void DecodesBluePngOnManyThreadsAtOnce()
	{
		Parallel.For(0, 8, i =>
		{
			for (var n = 0; n < 50; n++)
				using (var stream = File.OpenRead("../../../../001_ConsoleApplication4/blue.png"))
				{
					Texture2D.TextureDataFromStreamEXT(stream, out var width, out var height, out var pixels);
					Assert.Equal((8, 8), (width, height));
					Assert.Equal(Enumerable.Repeat(new byte[] { 0, 0, 255, 255 }, 64).SelectMany(p => p), pixels);
				}
		});
	}
}
