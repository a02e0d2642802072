/*
 * Tests image decoding and the game loop under xUnit by reading rendered pixels back from the SDL
 * renderer. In ProbedGame1, each Draw samples the background, draws one triangle, samples it,
 * turns on default lighting and queues a quit, so the tests can check colours, lighting across
 * frames and the fixed time step.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SDL2;
using SemanticCrash;
using Xunit;

public class Tests
{
	/// <summary>
	/// xUnit builds a fresh instance for each test, so every test selects SDL's offscreen video
	/// driver before any window is made.
	/// </summary>
	public Tests() => SDL.SDL_SetHint("SDL_VIDEODRIVER", "offscreen");

	[Fact]
	public void DecodesBluePngOnManyThreadsAtOnce() => Parallel.For(0, 100, i =>
	{
		using var stream = File.OpenRead("../../../../ConsoleApplication4/blue.png");
		Texture2D.TextureDataFromStreamEXT(stream, out var width, out var height, out var pixels);
		Assert.Equal((8, 8), (width, height));
		Assert.Equal(Enumerable.Repeat(new byte[] { 0, 0, 255, 255 }, 64).SelectMany(p => p), pixels);
	});

	static uint Pixel(GraphicsDevice device, int x, int y)
	{
		var rect = new SDL.SDL_Rect { x = x, y = y, w = 1, h = 1 };
		var pixel = Marshal.AllocHGlobal(4);
		// ARGB8888 packs a pixel into one 32-bit value, so reading it back as an integer gives
		// 0xAARRGGBB.
		SDL.SDL_RenderReadPixels(device.Renderer, ref rect, SDL.SDL_PIXELFORMAT_ARGB8888, pixel, 4);
		return (uint)Marshal.ReadInt32(pixel);
	}

	static void PushQuit()
	{
		var quit = new SDL.SDL_Event { type = SDL.SDL_EventType.SDL_QUIT };
		SDL.SDL_PushEvent(ref quit);
	}

	class ProbedGame1 : Game1
	{
		readonly VertexPositionColorTexture[] triangle = { Vertex(-1, 1), Vertex(0.5f, 1), Vertex(0.5f, -1) };
		BasicEffect effect;
		public List<uint> Pixels = new();
		public uint LowerLeft;

		static VertexPositionColorTexture Vertex(float x, float y) => new(new Vector3(x, y, 0), new Color(200, 100, 40), new Vector2());

		protected override void Draw(GameTime gameTime)
		{
			base.Draw(gameTime);
			Assert.Equal(TargetElapsedTime, gameTime.ElapsedGameTime);
			// Sampled before this frame's triangle is drawn.
			LowerLeft = Pixel(GraphicsDevice, 200, 360);
			// Created once and kept, so lighting enabled at the end of one frame still applies in
			// the next.
			effect ??= new BasicEffect(GraphicsDevice);
			effect.CurrentTechnique.Passes[0].Apply();
			GraphicsDevice.DrawUserIndexedPrimitives(PrimitiveType.TriangleList, triangle, 0, 3, new[] { 0, 1, 2 }, 0, 1);
			Pixels.Add(Pixel(GraphicsDevice, 100, 60));
			effect.EnableDefaultLighting();
			PushQuit();
		}
	}

	[Fact]
	public void Game1DrawsAFrameAndEndsOnQuit()
	{
		using var game = new ProbedGame1();
		var received = new List<SDL.SDL_EventType>();
		game.SDLEvent += e => received.Add(e.type);
		PushQuit();
		game.Run();
		Assert.Contains(SDL.SDL_EventType.SDL_QUIT, received);
		Assert.Equal(0xFF6495EDu, game.LowerLeft);
	}

	[Fact]
	public void LightingDimsTheVertexColourAndFixedStepsAdvanceByTheTarget()
	{
		using var game = new ProbedGame1();
		var clock = Stopwatch.StartNew();
		game.Run();
		// Two frames are expected: full brightness gives 200, 100, 40, and after
		// EnableDefaultLighting each channel drops to a quarter, giving 50, 25, 10.
		Assert.Equal(new[] { 0xFFC86428u, 0xFF32190Au }, game.Pixels);
		Assert.True(clock.Elapsed >= game.TargetElapsedTime * 2);
	}
}
