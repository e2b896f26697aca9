/*
 * Builds the launcher screen in code. It has a vertical layout with the app name as a large
 * centred title, then two buttons that open StartGameDialog and HighScoreDialog. All sizes go
 * through Tools, so they scale from the 1080 by 1920 design to the device.
 */
namespace AndroidTriviaApp
{
    using Android.App;
    using Android.OS;
    using Android.Views;
    using Android.Widget;
    using AndroidTriviaApp.Control;
    using System;

    /// <summary>
    /// The main screen: the app's name and the buttons that open the game choice and the high scores.
    /// </summary>
    [Activity(Label = "@string/app_name", MainLauncher = true)]
    public class MainActivity : MyActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var layout = new LinearLayout(this)
            {
                Orientation = Orientation.Vertical,
                Background = GetBackGround(),
            };
            var title = new MyTextView(this)
            {
                Text = Resources.GetString(Resource.String.app_name),
                Gravity = GravityFlags.Center,
            };
            // The size is scaled by screen width with integer division. On a 720-pixel-wide
            // screen, 100 * 720 / 1080 gives 66 px.
            title.SetTextSize(Android.Util.ComplexUnitType.Px, Tools.GetPixelSizeHorizontal(100));
            layout.AddView(title);

            // Captures layout, so each call appends one more full-width button below the previous
            // view.
            void AddButton(int textId, EventHandler click)
            {
                var button = new MyButton(this)
                {
                    Text = Resources.GetString(textId),
                    LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
                    {
                        MarginStart = Tools.GetPixelSizeHorizontal(200),
                        MarginEnd = Tools.GetPixelSizeHorizontal(200),
                        TopMargin = Tools.GetPixelSize(100),
                    },
                };
                button.Click += click;
                layout.AddView(button);
            }

            // A new dialog is created and shown on each click.
            AddButton(Resource.String.TextButtonStartGame, (sender, e) => new StartGameDialog(this, this).Show());
            AddButton(Resource.String.TextButtonHighScores, (sender, e) => new HighScoreDialog(this).Show());
            SetContentView(layout);
        }
    }
}
