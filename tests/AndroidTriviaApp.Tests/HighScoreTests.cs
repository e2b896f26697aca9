/*
 * Writes high scores straight into local storage, then opens the High scores dialog and reads its
 * rows. Each row is three texts: the game's name, the level and the date. The tests check the
 * order of the rows, the date format and that scores of unknown games are left out.
 */
using System;
using System.Linq;
using Android;
using AndroidTriviaApp.Model;
using Xunit;

namespace AndroidTriviaApp.Tests
{
    public class HighScoreTests : HostTest
    {
        /// <summary>
        /// Game ids that the dialog shows as "Geography - Area" and "Science - Melting point".
        /// </summary>
        static readonly Guid Area = new Guid("d2fd57c1-2501-4df4-9400-cf30e8eddee0");
        static readonly Guid MeltingPoint = new Guid("a68c0564-1363-40dd-ba36-7a0218f4d5ab");

        static void Store(Guid game, int level, DateTime date) =>
            LocalStorage.AddHighScore(new HighScore { GameGuid = game, Level = level, DateTime = date });

        /// <summary>The texts of the high score dialog below its title and header row, above Close.</summary>
        static string[] Rows()
        {
            Host.Click("High scores");
            var texts = Texts();
            Assert.Equal(new[] { "High scores", "Game", "Level", "Date" }, texts.Take(4));
            Assert.Equal("Close", texts.Last());
            // Drops the four title and header texts and the final Close, which leaves three texts
            // per stored score.
            return texts.Skip(4).SkipLast(1).ToArray();
        }

        [Fact]
        public void StoredScoresAreListedHighestLevelFirst()
        {
            var now = DateTime.UtcNow;
            Store(Population, 2, now);
            Store(Area, 5, now);
            Host.Start();

            // Dates show in local time as month/day/year without leading zeros, e.g. "5/2/2026".
            var today = now.ToLocalTime().ToString("M/d/yyyy");
            Assert.Equal(new[] { "Geography - Area", "5", today, "Geography - Population", "2", today }, Rows());
            Host.Click("Close");
            Assert.StartsWith("== MainActivity", Host.Screen());
        }

        [Fact]
        public void EqualLevelsListTheEarlierDateFirstAndScoresOfUnknownGamesAreSkipped()
        {
            // Both known games share level 3, so the earlier date, Melting point, comes first. The
            // level-9 score has a new id that matches no game, so it is skipped, and 6 texts make
            // just two rows.
            Store(Population, 3, new DateTime(2026, 5, 2, 12, 0, 0, DateTimeKind.Utc));
            Store(Guid.NewGuid(), 9, new DateTime(2026, 5, 1, 12, 0, 0, DateTimeKind.Utc));
            Store(MeltingPoint, 3, new DateTime(2026, 5, 1, 12, 0, 0, DateTimeKind.Utc));

            var rows = Rows();
            Assert.Equal(new[] { "Science - Melting point", "Geography - Population" }, new[] { rows[0], rows[3] });
            Assert.Equal(6, rows.Length);
        }

        [Fact]
        public void NoStoredScoresLeaveOnlyTheHeaderRow()
        {
            // With nothing stored, only the header row and Close remain.
            Assert.Empty(Rows());
        }
    }
}
