namespace AndroidTriviaApp.Model
{
    using System;
    using System.Collections.Generic;

    public class Game
    {
        public Guid Guid { get; set; }
        public string Title { get; set; }
        public string Category { get; set; }
        public string QuestionText { get; set; }

        /// <summary>
        /// Composite format of a shown value, such as "{0} km²".
        /// </summary>
        public string ValueTextFormat { get; set; }

        /// <summary>
        /// Number format of a value, such as "N0".
        /// </summary>
        public string ValueFormat { get; set; }

        public string QuestionResourceName { get; set; }
        public string ValueFieldName { get; set; }
        public decimal? ScaleFactor { get; set; }
        public decimal? ValueDelta { get; set; }
        public List<GameDataItem> AvailableItems { get; set; }

        public string DisplayText
        {
            get { return Category + " - " + Title; }
        }
    }
}
