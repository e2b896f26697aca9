/*
 * Drives the app on the console host through its menus into the Population game and answers by
 * value. To know which answer is right, it fills a separate Game with the same data and looks up
 * each button's text in it. The timer tests either shorten the game's timer or call its private
 * tick handler by reflection. The last tests feed a list straight to the item fetcher, with a
 * subclass that makes the pick fixed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android;
using AndroidTriviaApp.Control;
using AndroidTriviaApp.Logic;
using AndroidTriviaApp.Model;
using Xunit;

namespace AndroidTriviaApp.Tests
{
    public class GameTests : HostTest
    {
        /// <summary>Starts the Population game and gives each of its countries' population.</summary>
        static Dictionary<string, decimal> StartPopulationGame()
        {
            Host.Click("Start game");
            Host.Click("Geography");
            Host.Click("Population");
            // This Game is not the one on screen, but it is filled from the same data, so the
            // lookup by button text gives each shown country's population.
            var game = new Game();
            HighLowGameActivity.FillGameData(game);
            return game.AvailableItems.ToDictionary(x => x.Text, x => x.Value);
        }

        static MyButton[] AnswerButtons() => Shown<MyButton>().ToArray();

        [Fact]
        public void RightAnswerLevelsUpAndWrongAnswerEndsTheGameWithItsScore()
        {
            var population = StartPopulationGame();
            Assert.Equal(new[] { "Population", "Which country has more people?", "Level 1" }, Texts().Take(3));

            // Sorting from largest to smallest makes buttons[0] the right answer.
            var buttons = AnswerButtons().OrderByDescending(b => population[b.Text]).ToArray();
            var larger = buttons[0].Text;
            Host.Click(larger);
            // After a right answer, the button shows the population with group separators, e.g.
            // 1234567 becomes "1,234,567" in en-US.
            Assert.Equal($"{larger} ({population[larger]:N0} people)", buttons[0].Text);
            Assert.Same(buttons[0].HighlightBackground, buttons[0].Background);
            Assert.Same(buttons[1].DefaultBackGround, buttons[1].Background);

            // Level 2 appears only after a pause, so the test waits before reading the screen
            // again.
            Thread.Sleep(1000);
            Assert.Contains("Level 2", Texts());
            // Sorting from smallest to largest makes buttons[0] the wrong answer.
            buttons = AnswerButtons().OrderBy(b => population[b.Text]).ToArray();
            Host.Click(buttons[0].Text);
            Assert.Contains("Game over at level 2", Texts());
            Assert.Same(buttons[0].DisabledBackground, buttons[0].Background);
            Assert.Same(buttons[1].HighlightBackground, buttons[1].Background);

            // The game that ended stored exactly one score, at the level where it stopped.
            var score = Assert.Single(LocalStorage.GetHighScores());
            Assert.Equal(Population, score.GameGuid);
            Assert.Equal(2, score.Level);
            Host.Click("Main menu");
            Assert.StartsWith("== StartGameDialog", Host.Screen());
        }

        [Fact]
        public void TimeOutEndsTheGameOnce()
        {
            StartPopulationGame();
            var timer = Shown<TimerView>().Single();
            // Restarts the timer with a short length, so that it runs out during the wait and ends
            // the game without a click.
            timer.StopTimer();
            timer.TimerLength = 200;
            timer.StartTimer();
            Thread.Sleep(700);

            Assert.Contains("Game over at level 1", Texts());
            var answer = AnswerButtons()[0].Text;
            Host.Click(answer);
            // After game over, a click no longer adds the population to the text. The single
            // stored score shows the time-out ended the game only once.
            Assert.Equal(answer, AnswerButtons()[0].Text);
            Assert.Single(LocalStorage.GetHighScores());
        }

        [Fact]
        public void LateTickOfAStoppedOrReplacedTimerChangesNothing()
        {
            StartPopulationGame();
            var timer = Shown<TimerView>().Single();
            var flags = BindingFlags.NonPublic | BindingFlags.Instance;
            // A tick that the thread pool runs only after the timer was stopped, or replaced.
            void LateTick(object from) => typeof(TimerView).GetMethod("Timer_Elapsed", flags).Invoke(timer, new[] { from, null });
            timer.StopTimer();
            timer.Interval = timer.TimerLength;
            timer.StartTimer();
            // Keeps the private timer object from the first start, so the later ticks can claim to
            // come from it.
            var first = typeof(TimerView).GetField("_timer", flags).GetValue(timer);
            timer.StopTimer();
            // Sends a tick from the first timer while it is stopped, then again after StartTimer,
            // when it is no longer the running one.
            LateTick(first);
            timer.StartTimer();
            LateTick(first);
            Thread.Sleep(100);

            // Neither late tick stopped the timer or ended the game.
            Assert.True(timer.TimerActive);
            Assert.DoesNotContain("Game over at level 1", Texts());
        }

        class MiddleIndexLogic : GameDataItemFetcherLogic
        {
            /// <summary>
            /// Always picks the middle of the range, so the pair that GetNextItems takes is fixed.
            /// With values 1 to 20 it is (18, 3) at level 1, (18, 7) at level 5 and (10, 7) at
            /// level 20. The gap shrinks as the level rises.
            /// </summary>
            protected override int GetNextItemIndex(int minInclusive, int maxExclusive) => (maxExclusive - 1) / 2;
        }

        [Theory]
        [InlineData(1, 18, 3)]
        [InlineData(5, 18, 7)]
        [InlineData(20, 10, 7)]
        public void GetNextItemsTakesPairsFurtherApartAtLowerLevels(int level, int larger, int smaller)
        {
            var items = Enumerable.Range(1, 20).Select(v => new GameDataItem { Value = v }).ToList();
            var pair = new MiddleIndexLogic().GetNextItems(items, level);
            Assert.Equal(new decimal[] { smaller, larger }, pair.Select(x => x.Value).OrderBy(x => x));
            // Taking a pair removes both items from the list, so 20 items become 18.
            Assert.Equal(18, items.Count);
            Assert.DoesNotContain(items, x => x.Value == larger || x.Value == smaller);
        }

        [Fact]
        public void GetNextItemsGivesNoPairFromOneItem()
        {
            // A single item cannot make a pair, so the result is empty.
            Assert.Empty(new GameDataItemFetcherLogic().GetNextItems(new List<GameDataItem> { new GameDataItem() }, 1));
        }
    }
}
