/*
 * Provides a small XNA-style drawing layer over an SDL renderer: images decode to RGBA bytes
 * through StbImageSharp, and coloured triangles go straight to SDL_RenderGeometry.
 * EffectPass.Apply copies its effect's brightness into the GraphicsDevice, and the draw call
 * scales colours by whatever the device holds at that moment, so Apply must come before the draw
 * it should affect.
 */
using System;
using System.IO;
using SDL2;
using StbImageSharp;

namespace Microsoft.Xna.Framework.Graphics
{
	public class Texture2D
	{
		public static void TextureDataFromStreamEXT(Stream stream, out int width, out int height, out byte[] pixels)
		{
			// Pixels come back as width times height times four bytes, in R, G, B, A order.
			var image = ImageResult.FromStream(stream, ColorComponents.RedGreenBlueAlpha);
			(width, height, pixels) = (image.Width, image.Height, image.Data);
		}
	}

	public enum PrimitiveType
	{
		TriangleList
	}

	public struct VertexPositionColorTexture
	{
		public Vector3 Position;
		public Color Color;
		public Vector2 TextureCoordinate;

		public VertexPositionColorTexture(Vector3 position, Color color, Vector2 textureCoordinate)
			=> (Position, Color, TextureCoordinate) = (position, color, textureCoordinate);
	}

	public class GraphicsDevice
	{
		internal readonly IntPtr Renderer;
		/// <summary>
		/// Brightness factor shared with EffectPass.Apply; 1 leaves colours unchanged.
		/// </summary>
		internal float Light = 1;

		internal GraphicsDevice(IntPtr renderer) => Renderer = renderer;

		public void Clear(Color color)
		{
			SDL.SDL_SetRenderDrawColor(Renderer, color.R, color.G, color.B, color.A);
			SDL.SDL_RenderClear(Renderer);
		}

		/// <summary>
		/// x and y run from -1 to 1 across the window, y up.
		/// </summary>
		public void DrawUserIndexedPrimitives(PrimitiveType primitiveType, VertexPositionColorTexture[] vertexData, int vertexOffset, int numVertices, int[] indexData, int indexOffset, int primitiveCount)
		{
			SDL.SDL_GetRendererOutputSize(Renderer, out var width, out var height);
			// With Light at .25, a channel of 200 becomes 50; alpha is never scaled.
			byte Lit(byte channel) => (byte)(channel * Light);
			var vertices = new SDL.SDL_Vertex[numVertices];
			for (var i = 0; i < numVertices; i++)
			{
				var v = vertexData[vertexOffset + i];
				// An x of -1 lands on column 0 and an x of 1 on the full width; y is flipped, so 1
				// is the top row.
				vertices[i].position.x = (v.Position.X + 1) * width / 2;
				vertices[i].position.y = (1 - v.Position.Y) * height / 2;
				vertices[i].color = new SDL.SDL_Color { r = Lit(v.Color.R), g = Lit(v.Color.G), b = Lit(v.Color.B), a = v.Color.A };
			}
			// No texture is passed, so texture coordinates are ignored; the range copies the
			// indices from indexOffset on, and each triangle uses three of them.
			SDL.SDL_RenderGeometry(Renderer, IntPtr.Zero, vertices, numVertices, indexData[indexOffset..], primitiveCount * 3);
		}
	}

	public class EffectPass
	{
		internal BasicEffect Effect;

		public void Apply() => Effect.Device.Light = Effect.Light;
	}

	public class EffectTechnique
	{
		public EffectPass[] Passes;
	}

	/// <summary>
	/// No vertex has a normal, which reads as zero: default lighting leaves only a dim ambient light.
	/// </summary>
	public class BasicEffect
	{
		internal GraphicsDevice Device;
		internal float Light = 1;
		public bool TextureEnabled;
		public EffectTechnique CurrentTechnique;

		public BasicEffect(GraphicsDevice device)
		{
			Device = device;
			CurrentTechnique = new EffectTechnique { Passes = new[] { new EffectPass { Effect = this } } };
		}

		/// <summary>
		/// The next Apply then draws colours at a quarter of their brightness.
		/// </summary>
		public void EnableDefaultLighting() => Light = .25f;
	}
}
