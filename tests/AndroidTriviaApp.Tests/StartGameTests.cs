/*
 * Walks the category and game menus, then fills a fresh Game to check the items of the chosen
 * game. It checks that the items are sorted with no repeated values, and that the list depends on
 * the UI language. A last test checks that duplicate values are removed.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android;
using AndroidTriviaApp.Logic;
using AndroidTriviaApp.Model;
using Xunit;

namespace AndroidTriviaApp.Tests
{
    public class StartGameTests : HostTest
    {
        /// <summary>
        /// Fills a fresh Game the way the game screen does. Its title and items follow the game
        /// last chosen through the menus.
        /// </summary>
        static Game LoadGame()
        {
            var game = new Game();
            HighLowGameActivity.FillGameData(game);
            return game;
        }

        [Fact]
        public void ChoosingACategoryThenAGameStartsItWithItsItems()
        {
            Host.Click("Start game");
            Assert.Equal(new[] { "Choose a category", "Geography", "Science", "Cancel" }, Texts());
            Host.Click("Geography");
            Assert.Equal(new[] { "Choose a category", "Geography", "Population", "Area", "Cancel" }, Texts());
            Host.Back();
            Assert.Equal(new[] { "Choose a category", "Geography", "Science", "Cancel" }, Texts());
            Host.Click("Science");
            Host.Click("Melting point");

            Assert.StartsWith("== HighLowGameActivity", Host.Screen());
            var game = LoadGame();
            Assert.Equal("Melting point", game.Title);
            var values = game.AvailableItems.Select(x => x.Value).ToList();
            // The items come sorted ascending by value, with no value repeated.
            Assert.Equal(values.OrderBy(x => x), values);
            Assert.Equal(values.Distinct(), values);
            Assert.Equal(-259.16m, game.AvailableItems[0].Value);
            Assert.Equal("Hydrogen", game.AvailableItems[0].Text);
            Assert.Equal(13.99m, game.AvailableItems[0].ScaledValue);
            // The two answer buttons, after the four header texts, show item names of this game.
            Assert.Subset(game.AvailableItems.Select(x => x.Text).ToHashSet(), Texts().Skip(4).Take(2).ToHashSet());
        }

        [Fact]
        public void ItemsWithoutAValueOrANameInTheActiveLanguageAreDropped()
        {
            Host.Click("Start game");
            Host.Click("Science");
            Host.Click("Melting point");

            var english = LoadGame().AvailableItems.Select(x => x.Text).ToList();
            // In English, 23 items are left, and Helium is among those dropped.
            Assert.Equal(23, english.Count);
            Assert.DoesNotContain("Helium", english);
            Assert.Contains("Astatine", english);

            CultureInfo.CurrentUICulture = new CultureInfo("he-IL");
            var hebrew = LoadGame().AvailableItems.Select(x => x.Text).ToList();
            // Under he-IL, one more item is dropped, and names come in Hebrew, so the active UI
            // culture picks the texts at load time.
            Assert.Equal(22, hebrew.Count);
            Assert.Equal("מימן", hebrew[0]);
        }

        [Fact]
        public void ClearDoubleValuesItemsKeepsOneItemPerValueInOrder()
        {
            var items = new[] { 3, 1, 3, 2, 1 }.Select(v => new GameDataItem { Value = v, Text = "v" + v }).ToList();
            new GameDataItemFetcherLogic().ClearDoubleValuesItems(items);
            // From 3, 1, 3, 2, 1 only one item per value is kept, and the list ends up ordered 1,
            // 2, 3.
            Assert.Equal(new decimal[] { 1, 2, 3 }, items.Select(x => x.Value));
        }
    }
}
