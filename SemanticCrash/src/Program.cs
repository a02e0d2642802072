namespace SemanticCrash
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // The game is disposed when Run returns, including after an exception.
            using (var game = new Game1())
                game.Run();
        }
    }
}
