namespace AndroidTriviaApp
{
    using Android.Content.Res;

    /// <summary>
    /// Sizes are designed for a 1080 by 1920 screen and scaled to the device's screen.
    /// </summary>
    public static class Tools
    {
        public static int GetPixelSize(int size)
        {
            return size * Resources.System.DisplayMetrics.HeightPixels / 1920;
        }

        public static int GetPixelSizeHorizontal(int size)
        {
            return size * Resources.System.DisplayMetrics.WidthPixels / 1080;
        }
    }
}
