using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SemanticCrash
{
    public class Game1 : Game
    {
        GraphicsDeviceManager graphics;
        VertexPositionColorTexture[] vertices;
        int[] indices;
        BasicEffect effect;


        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            vertices = new VertexPositionColorTexture[20];
            indices = new int[60];
            var r = new Random();
            for (var i = 0; i < vertices.Length; i++)
                vertices[i] = new VertexPositionColorTexture(
                    new Vector3(Rand(ref r), Rand(ref r), Rand(ref r)),
                    new Color(RandC(ref r), RandC(ref r), RandC(ref r)),
                    new Vector2(Rand(ref r), Rand(ref r)));
            // Next's upper bound is exclusive, so each index falls in 0 to 19 and every vertex
            // can be referenced.
            for (var i = 0; i < indices.Length; i++)
                indices[i] = r.Next(0, vertices.Length);
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            effect = new BasicEffect(GraphicsDevice);
            effect.EnableDefaultLighting();
            // With texturing on, the effect samples whatever texture is bound, as none is assigned
            // here.
            effect.TextureEnabled = true;
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);

            foreach (var pass in effect.CurrentTechnique.Passes)
            {
                pass.Apply();
                // Sixty indices give twenty triangles; the vertex count passed must cover every
                // index used.
                GraphicsDevice.DrawUserIndexedPrimitives(
                    PrimitiveType.TriangleList, vertices, 0, vertices.Length, indices, 0, indices.Length / 3);
            }
            base.Draw(gameTime);
        }

        /// <summary>
        /// Returns a value from 0 up to but not including 10, used for both positions and texture
        /// coordinates.
        /// </summary>
        private static Single Rand(ref Random r)
            => (Single)r.NextDouble() * 10;

        /// <summary>
        /// Next's upper bound is exclusive, so each channel is 0 to 255.
        /// </summary>
        private static Single RandC(ref Random r)
            => r.Next(0, 256);
    }
}
