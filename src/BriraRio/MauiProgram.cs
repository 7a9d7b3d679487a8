namespace BriraRio
{
    public static class MauiProgram
    {
        /// <summary>
        /// Entry point called by the platform start-up. No fonts are registered: none ship with the
        /// app.
        /// </summary>
        public static MauiApp CreateMauiApp()
        {
            var builder = MauiApp.CreateBuilder();
            builder.UseMauiApp<App>();

            return builder.Build();
        }
    }
}
