/*
 * Builds the list of games the player can choose from, as new Game objects on each call. Each
 * entry sets the texts shown to the player, a resource name and value field for its items, and the
 * two formats used when a value is revealed. Only the melting-point game sets a ValueDelta.
 */
namespace AndroidTriviaApp
{
    using AndroidTriviaApp.Model;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The catalogue of games. The Guids are fixed, since stored high scores refer to them.
    /// </summary>
    public static class GamesManager
    {
        /// <summary>
        /// Both geography games share the countries resource and differ only in value field and
        /// formats.
        /// </summary>
        public static List<Game> GetAvailableGames()
        {
            return new List<Game>
            {
                new Game
                {
                    // At reveal time ValueFormat is applied first and ValueTextFormat wraps the
                    // result. For example, 83200000 with "N0" and then "{0} people" gives
                    // "83,200,000 people", with the separators of the current culture.
                    Guid = new Guid("52f695ed-e795-4bde-aec1-03cd7349e023"),
                    Category = "Geography",
                    Title = "Population",
                    QuestionText = "Which country has more people?",
                    ValueTextFormat = "{0} people",
                    ValueFormat = "N0",
                    QuestionResourceName = "countries",
                    ValueFieldName = "Population",
                },
                new Game
                {
                    Guid = new Guid("d2fd57c1-2501-4df4-9400-cf30e8eddee0"),
                    Category = "Geography",
                    Title = "Area",
                    QuestionText = "Which country is larger?",
                    ValueTextFormat = "{0} km²",
                    ValueFormat = "#,0.##",
                    QuestionResourceName = "countries",
                    ValueFieldName = "Area",
                },
                new Game
                {
                    Guid = new Guid("a68c0564-1363-40dd-ba36-7a0218f4d5ab"),
                    Category = "Science",
                    Title = "Melting point",
                    QuestionText = "Which element melts at a higher temperature?",
                    ValueTextFormat = "{0} °C",
                    ValueFormat = "0.##",
                    QuestionResourceName = "elements",
                    ValueFieldName = "MeltingPoint",
                    // Kelvin, so that the ratio rules of GameDataItemFetcherLogic hold for values at or below 0 °C.
                    ValueDelta = 273.15m,
                },
            };
        }
    }
}
