namespace AndroidTriviaApp.Model
{
    public class GameDataItem
    {
        public decimal Value { get; set; }
        public string Text { get; set; }
        public decimal ScaleFactor { get; set; } = 1;
        public decimal ValueDelta { get; set; }

        /// <summary>
        /// The figure that pairs are compared by, such as a temperature in kelvin for one in °C.
        /// </summary>
        public decimal ScaledValue
        {
            get { return Value * ScaleFactor + ValueDelta; }
        }
    }
}
