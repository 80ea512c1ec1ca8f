namespace Sepulcher
{
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // Run blocks until the game exits; using then disposes the game and its graphics
            // resources.
            using (ScreenNamespace.Gate g = new ScreenNamespace.Gate())
            {
                g.Run();
            }
        }
    }
}
