namespace AndroidTriviaApp
{
    using Android.Media;

    /// <summary>
    /// Short tones from one tone generator; the app has no sound files.
    /// </summary>
    public static class SoundPlayer
    {
        private static readonly ToneGenerator _toneGenerator = new ToneGenerator(Stream.Music, 100);

        public static void PlayButtonClick()
        {
            _toneGenerator.StartTone(Tone.PropAck, 50);
        }

        public static void PlayTickSound()
        {
            _toneGenerator.StartTone(Tone.PropBeep, 30);
        }
    }
}
