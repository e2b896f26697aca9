/*
 * Runs a game as a chain of rounds. In each round the logic picks two items for the current level,
 * their texts go on the two buttons and the timer starts. An answer stops the timer, reveals both
 * values and colours the buttons. It then either posts the next round after a short delay or ends
 * the game. FillGameData must be set before the activity is created. GameActive is never set to
 * true here, so it must already be true for answers and the game's end to take effect.
 */
namespace AndroidTriviaApp
{
    using Android.App;
    using Android.OS;
    using Android.Views;
    using Android.Widget;
    using AndroidTriviaApp.Control;
    using AndroidTriviaApp.Logic;
    using AndroidTriviaApp.Model;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    /// <summary>
    /// The game screen: "which of the two is larger?" against the timer, a level up for each right
    /// answer, until a wrong answer, a time-out or the end of the items; the level reached is then
    /// stored as a high score.
    /// </summary>
    [Activity(Label = "@string/app_name")]
    public class HighLowGameActivity : MyActivity
    {
        /// <summary>
        /// Fills a new game with the chosen game and its items; StartGameDialog sets it.
        /// </summary>
        public static Action<Game> FillGameData;

        /// <summary>
        /// A game is running: answers and the timer's expiry act only while it is true.
        /// </summary>
        public static bool GameActive;

        /// <summary>
        /// Milliseconds the revealed values stay on screen before the next round is posted.
        /// </summary>
        const int NextRoundDelay = 500;

        private readonly GameDataItemFetcherLogic _logic = new GameDataItemFetcherLogic();
        /// <summary>
        /// Button i shows _pair[i], and Answer takes 1 - index as the other button, so there must
        /// be exactly two.
        /// </summary>
        private readonly MyButton[] _answerButtons = new MyButton[2];
        private Game _game;
        /// <summary>
        /// Starts at 1. It is passed to GetNextItems each round and is the level stored as the
        /// score.
        /// </summary>
        private int _level = 1;
        private List<GameDataItem> _pair;
        private LinearLayout _layout;
        private MyTextView _levelText;
        private TimerView _timerView;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _game = new Game();
            // Invoking FillGameData while it is null throws, so the caller must set it before
            // starting this activity.
            FillGameData(_game);

            _layout = new LinearLayout(this)
            {
                Orientation = Orientation.Vertical,
                Background = GetBackGround(),
            };
            AddText(_game.Title);
            AddText(_game.QuestionText);
            // Left empty here; NextRound writes the level into it.
            _levelText = AddText(null);
            // The timer fires on its own thread, so the game's end is posted to the UI thread.
            _timerView = new TimerView(this) { TimerExpired = () => RunOnUiThread(EndGame) };
            _layout.AddView(_timerView);
            for (int i = 0; i < _answerButtons.Length; i++)
            {
                // A copy per iteration: a lambda capturing the shared loop variable i would see 2
                // after the loop and index past _pair.
                int index = i;
                _answerButtons[i] = AddButton(null, (sender, e) => Answer(index));
            }
            SetContentView(_layout);
            // Fills the buttons, which were created without text, and starts the first round's
            // timer.
            NextRound();
        }

        private MyTextView AddText(string text)
        {
            var textView = new MyTextView(this)
            {
                Text = text,
                Gravity = GravityFlags.Center,
            };
            _layout.AddView(textView);
            return textView;
        }

        private MyButton AddButton(string text, EventHandler click)
        {
            var button = new MyButton(this)
            {
                Text = text,
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
                {
                    MarginStart = Tools.GetPixelSizeHorizontal(100),
                    MarginEnd = Tools.GetPixelSizeHorizontal(100),
                    TopMargin = Tools.GetPixelSize(50),
                },
            };
            button.Click += click;
            _layout.AddView(button);
            return button;
        }

        private void NextRound()
        {
            _pair = _logic.GetNextItems(_game.AvailableItems, _level);
            // Fewer than two items, for example when the logic has none left for this level, ends
            // the game with the level reached.
            if (_pair.Count < 2)
            {
                EndGame();
                return;
            }
            _levelText.Text = string.Format(Resources.GetString(Resource.String.TextLevel), _level);
            for (int i = 0; i < _answerButtons.Length; i++)
            {
                _answerButtons[i].Text = _pair[i].Text;
                // Clears the colours left by the previous round's reveal.
                SetState(_answerButtons[i], AnswerButtonState.Default);
            }
            _timerView.StartTimer();
        }

        private void Answer(int index)
        {
            // Ignores taps when no game is running or the timer is not running.
            if (!GameActive || !_timerView.TimerActive)
                return;
            _timerView.StopTimer();
            // Compares raw Value with a strict greater-than, so two equal values count as a wrong
            // answer.
            bool right = _pair[index].Value > _pair[1 - index].Value;
            for (int i = 0; i < _answerButtons.Length; i++)
            {
                // Each button gets its value appended, for example "text (83,200,000 people)".
                _answerButtons[i].Text = _pair[i].Text + " (" + string.Format(_game.ValueTextFormat, _pair[i].Value.ToString(_game.ValueFormat)) + ")";
            }
            SetState(_answerButtons[index], right ? AnswerButtonState.Correct : AnswerButtonState.Wrong);
            // On a wrong answer the other button is marked Correct to show the right choice; on a
            // right one it stays Default.
            SetState(_answerButtons[1 - index], right ? AnswerButtonState.Default : AnswerButtonState.Correct);
            if (right)
            {
                // Raised before the delay so the next GetNextItems sees the new level.
                _level++;
                // The continuation runs on a pool thread, so NextRound is posted back to the UI
                // thread.
                Task.Delay(NextRoundDelay).ContinueWith(t => RunOnUiThread(NextRound));
            }
            else
            {
                // The level is not raised here. Three right answers and then a wrong one store
                // level 4.
                EndGame();
            }
        }

        private static void SetState(MyButton button, AnswerButtonState state)
        {
            // Wrong maps to the button's DisabledBackground, since there is no separate wrong
            // background.
            button.Background = state == AnswerButtonState.Correct ? button.HighlightBackground
                : state == AnswerButtonState.Wrong ? button.DisabledBackground
                : button.DefaultBackGround;
        }

        private void EndGame()
        {
            // Makes the rest run at most once per game, even if a time-out and an answer both
            // reach here.
            if (!GameActive)
                return;
            GameActive = false;
            _timerView.StopTimer();
            // UtcNow matches the UTC convention of HighScore.DateTime.
            LocalStorage.AddHighScore(new HighScore { GameGuid = _game.Guid, Level = _level, DateTime = DateTime.UtcNow });
            _levelText.Text = string.Format(Resources.GetString(Resource.String.TextGameOver), _level);
            // Added under the existing views; Finish closes this activity and returns to the
            // screen below it.
            AddButton(Resources.GetString(Resource.String.TextButtonMainMenu), (sender, e) => Finish());
        }
    }
}
