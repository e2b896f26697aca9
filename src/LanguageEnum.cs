/*
 * App language settings. In game data, only Hebrew selects Hebrew names.
 */
namespace AndroidTriviaApp
{
    public enum LanguageEnum
    {
        Default,
        English,
        Hebrew,
    }
}
