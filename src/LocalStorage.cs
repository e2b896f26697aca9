/*
 * Reads the language and the short date pattern from the current culture. It also keeps all high
 * scores as one JSON array in a file. AddHighScore reads the whole list, appends and rewrites the
 * file, so every result is kept, not only the best.
 */
namespace AndroidTriviaApp
{
    using AndroidTriviaApp.Model;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;

    /// <summary>
    /// The device's settings and the high scores, kept in the app's private files folder.
    /// </summary>
    public static class LocalStorage
    {
        private static string HighScoresPath
        {
            get
            {
                // SpecialFolderOption.Create makes the folder if it does not yet exist.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create), "highscores.json");
            }
        }

        public static LanguageEnum GetActiveLanguage()
        {
            // Any UI language other than Hebrew falls back to English.
            return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "he" ? LanguageEnum.Hebrew : LanguageEnum.English;
        }

        public static string GetShortDateFormat()
        {
            return CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
        }

        public static List<HighScore> GetHighScores()
        {
            // No file yet means no scores: an empty list.
            return File.Exists(HighScoresPath)
                ? JsonConvert.DeserializeObject<List<HighScore>>(File.ReadAllText(HighScoresPath))
                : new List<HighScore>();
        }

        public static void AddHighScore(HighScore highScore)
        {
            var highScores = GetHighScores();
            highScores.Add(highScore);
            File.WriteAllText(HighScoresPath, JsonConvert.SerializeObject(highScores));
        }
    }
}
