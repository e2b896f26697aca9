/*
 * The three states an answer button can show: neutral, correct or wrong.
 */
namespace AndroidTriviaApp.Control
{
    public enum AnswerButtonState
    {
        Default,
        Correct,
        Wrong
    }
}
