/*
 * Eight threads decode blue.png at the same time in endless loops, each one reopening the file and
 * discarding the decoded pixels.
 */
using Microsoft.Xna.Framework.Graphics;
using System.IO;
using System.Threading;

namespace ConsoleApplication4
{
    class Program
    {
        static void Main(string[] args)
        {
            var threads = new Thread[8];
            for (int j = 0; j < threads.Length; j++ )
            {
                var thread = new Thread(ImageLoader);
                // New threads are foreground by default, so the process keeps running after Main
                // returns.
                thread.Start();
                threads[j] = thread;
            }
        }

        private static void ImageLoader()
        {
            int width, height;
            byte[] decompressed;
            while (true)
            {
                // The relative path resolves against the working directory, and the using block
                // closes the file before each new pass.
                using(var stream = File.OpenRead("blue.png"))
                {
                    Texture2D.TextureDataFromStreamEXT(stream, out width, out height, out decompressed);
                }
            }
        }
    }
}
