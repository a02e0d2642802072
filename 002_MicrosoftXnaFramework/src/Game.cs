#region Using Statements

using SDL2;
#endregion

namespace Microsoft.Xna.Framework
{
	/// <summary>
	/// Handlers receive the raw SDL event struct, so game code sees window-system events directly.
	/// </summary>
	public delegate void SDLEvent(SDL.SDL_Event e);
}
