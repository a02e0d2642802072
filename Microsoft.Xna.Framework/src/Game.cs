/*
 * Runs a minimal game host over SDL2. The constructor opens a window, GraphicsDeviceManager
 * attaches a renderer to it, and Run loops until a quit event. Each pass waits out the frame
 * interval unless the step is Variable, advances GameTime, hands every polled event to SDLEvent
 * subscribers, then calls Draw and presents. A GraphicsDeviceManager must be built before Run,
 * since Run presents GraphicsDevice.Renderer.
 */
#region Using Statements
using System;
using System.Diagnostics;
using System.Threading;
using Microsoft.Xna.Framework.Graphics;
using SDL2;
#endregion

namespace Microsoft.Xna.Framework
{
	/// <summary>
	/// Handlers receive the raw SDL event struct, so game code sees window-system events directly.
	/// </summary>
	public delegate void SDLEvent(SDL.SDL_Event e);

	public class Game : IDisposable
	{
		internal IntPtr Window;
		public event SDLEvent SDLEvent;
		public TimeStep TimeStep = TimeStep.Fixed;
		public TimeSpan TargetElapsedTime = TimeSpan.FromSeconds(1 / 60.0);
		public ContentManager Content = new ContentManager();
		public GraphicsDevice GraphicsDevice;

		public Game()
		{
			SDL.SDL_Init(SDL.SDL_INIT_VIDEO);
			Window = SDL.SDL_CreateWindow("Game", 100, 100, 800, 480, 0);
		}

		protected virtual void LoadContent() { }

		protected virtual void Draw(GameTime gameTime) { }

		public void Run()
		{
			LoadContent();
			var time = new GameTime();
			var clock = Stopwatch.StartNew();
			for (var quit = false; !quit;)
			{
				// Sleeps in 1 ms steps until TargetElapsedTime (by default 1/60 s, about 16.7 ms)
				// has passed; Variable mode skips the wait.
				while (TimeStep != TimeStep.Variable && clock.Elapsed < TargetElapsedTime)
					Thread.Sleep(1);
				// Fixed mode reports the target interval even when the frame took longer; other
				// modes report the measured time.
				time.ElapsedGameTime = TimeStep == TimeStep.Fixed ? TargetElapsedTime : clock.Elapsed;
				time.TotalGameTime += time.ElapsedGameTime;
				clock.Restart();
				while (SDL.SDL_PollEvent(out var e) == 1)
				{
					SDLEvent?.Invoke(e);
					// Events after a quit in the same poll are still dispatched, and that frame is
					// still drawn before the loop ends.
					quit |= e.type == SDL.SDL_EventType.SDL_QUIT;
				}
				Draw(time);
				SDL.SDL_RenderPresent(GraphicsDevice.Renderer);
			}
		}

		public void Dispose()
		{
			SDL.SDL_DestroyWindow(Window);
			SDL.SDL_Quit();
		}
	}

	public class GameTime
	{
		public TimeSpan TotalGameTime, ElapsedGameTime;
	}

	public class ContentManager
	{
		public string RootDirectory;
	}

	public class GraphicsDeviceManager
	{
		public GraphicsDeviceManager(Game game) => game.GraphicsDevice = new GraphicsDevice(SDL.SDL_CreateRenderer(game.Window, -1, 0));
	}

	public struct Vector2
	{
		public float X, Y;
		public Vector2(float x, float y) => (X, Y) = (x, y);
	}

	public struct Vector3
	{
		public float X, Y, Z;
		public Vector3(float x, float y, float z) => (X, Y, Z) = (x, y, z);
	}

	/// <summary>
	/// Channels from 0 to 255; alpha is 255.
	/// </summary>
	public struct Color
	{
		public byte R, G, B, A;
		/// <summary>
		/// The casts truncate fractions, so 100.9 gives 100.
		/// </summary>
		public Color(float r, float g, float b) => (R, G, B, A) = ((byte)r, (byte)g, (byte)b, 255);
		public static Color CornflowerBlue => new Color(100, 149, 237);
	}
}
