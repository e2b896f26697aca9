/*
 * One finished game as LocalStorage stores it: which game, the level reached and when.
 */
namespace AndroidTriviaApp.Model
{
    using System;

    public class HighScore
    {
        public Guid GameGuid { get; set; }
        public int Level { get; set; }

        /// <summary>
        /// In UTC.
        /// </summary>
        public DateTime DateTime { get; set; }
    }
}
