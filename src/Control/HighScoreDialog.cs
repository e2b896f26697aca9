/*
 * Shows saved high scores in a modal list under a bold, underlined header row, with a close button
 * below. OnCreate builds the whole view tree once: it hands a vertical layout to the inherited
 * AddContentView, which puts the dialog title above it, then adds the header, a fixed-height
 * scrolling list and the button. CreateRow builds every row, and its optional callback lets the
 * header restyle its cells. Scores come from LocalStorage and are matched by Guid to games from
 * GamesManager.
 */
namespace AndroidTriviaApp.Control
{
    using Android.Content;
    using Android.Graphics;
    using Android.Graphics.Drawables;
    using Android.OS;
    using Android.Views;
    using Android.Widget;
    using AndroidTriviaApp.Model;
    using System;
    using System.Linq;
    using GameModel = AndroidTriviaApp.Model.Game;

    public class HighScoreDialog : MyDialog
    {
        public HighScoreDialog(Context context) : base(context)
        {
            SetTitle(context.Resources.GetString(Resource.String.HighScoreDialog_Title));
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            LinearLayout layout = new LinearLayout(Context)
            {
                Orientation = Orientation.Vertical
            };
            // The content area is 1000 wide by 1300 high in Tools units. The layout goes into the
            // window below the title at once, and the views added to it afterwards still show.
            AddContentView(layout, new ViewGroup.LayoutParams(Tools.GetPixelSizeHorizontal(1000), Tools.GetPixelSize(1300)));

            // Head Row
            LinearLayout headerRow = new LinearLayout(Context)
            {
                Orientation = Orientation.Horizontal
            };
            headerRow.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            layout.AddView(headerRow);
            CreateRow(headerRow,
                Context.Resources.GetString(Resource.String.HighScoreDialog_Game),
                Context.Resources.GetString(Resource.String.HighScoreDialog_Level),
                Context.Resources.GetString(Resource.String.HighScoreDialog_Date),
                (textView) =>
                {
                    textView.SetTypeface(null, TypefaceStyle.Bold);
                    textView.PaintFlags = textView.PaintFlags | PaintFlags.UnderlineText;
                });

            // Log
            ScrollView scrollView = new ScrollView(Context);
            // The list is capped at 900 of the 1300 units, leaving room for the title, header row
            // and close button, and longer lists scroll.
            scrollView.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, Tools.GetPixelSize(900));
            LinearLayout scoresLayout = new LinearLayout(Context)
            {
                Orientation = Orientation.Vertical
            };

            layout.AddView(scrollView);
            scrollView.AddView(scoresLayout);

            var highScores = LocalStorage.GetHighScores();

            // ToDictionary throws if two available games share a Guid, so the Guids from
            // GamesManager must be unique.
            var gamesByGuid = GamesManager.GetAvailableGames().ToDictionary(x => x.Guid);

            // Highest level comes first, and among equal levels the earliest date comes first. For
            // example, level 5 from March, level 5 from January and level 3 come out as level 5
            // January, level 5 March, level 3.
            foreach (var item in highScores.OrderByDescending(x => x.Level).ThenBy(x => x.DateTime))
            {
                // A score whose game Guid matches no available game is left out of the list
                // instead of being shown without a title.
                if (gamesByGuid.ContainsKey(item.GameGuid))
                {
                    GameModel game = gamesByGuid[item.GameGuid];

                    // Data Row
                    LinearLayout scoreRow = new LinearLayout(Context)
                    {
                        Orientation = Orientation.Horizontal
                    };
                    scoresLayout.AddView(scoreRow);
                    // The stored date is converted to local time and formatted with the short date
                    // pattern that LocalStorage provides.
                    CreateRow(scoreRow, game.DisplayText, item.Level.ToString(), item.DateTime.ToLocalTime().ToString(LocalStorage.GetShortDateFormat()));
                }
            }

            // Close Button
            MyButton btnClose = new MyButton(Context);
            btnClose.Text = Context.Resources.GetString(Resource.String.HighScoreDialog_Close);
            // The 200-unit start and end margins narrow the full-width button by 400 units. It is
            // 120 units tall with 50 above and below.
            btnClose.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, Tools.GetPixelSize(120)) { MarginStart = Tools.GetPixelSizeHorizontal(200), MarginEnd = Tools.GetPixelSizeHorizontal(200), TopMargin = Tools.GetPixelSize(50), BottomMargin = Tools.GetPixelSize(50) };
            btnClose.Click += BtnClose_Click;
            layout.AddView(btnClose);
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

        /// <summary>
        /// Fills a row with game, level and date cells 500, 150 and 250 units wide, which with 20
        /// units of padding on each side totals 940 of the dialog's 1000. The callback runs after
        /// each cell's defaults are set, so its styling wins, and data rows pass none.
        /// </summary>
        private void CreateRow(LinearLayout row, string gameTitle, string level, string date, Action<TextView> onTextViewCreation = null)
        {
            row.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            row.SetPadding(Tools.GetPixelSizeHorizontal(20), Tools.GetPixelSize(10), Tools.GetPixelSizeHorizontal(20), Tools.GetPixelSize(10));

            // Title
            MyTextView textView = new MyTextView(Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
                {
                    Width = Tools.GetPixelSizeHorizontal(500)
                }
            };
            textView.SetTextColor(this.DialogTextColor);
            textView.SetTextSize(Android.Util.ComplexUnitType.Px, Tools.GetPixelSize(40));
            textView.SetSingleLine(true);
            textView.Text = gameTitle;
            onTextViewCreation?.Invoke(textView);
            row.AddView(textView);

            // Level
            textView = new MyTextView(Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
                {
                    Width = Tools.GetPixelSizeHorizontal(150)
                }
            };
            textView.SetTextColor(this.DialogTextColor);
            textView.SetTextSize(Android.Util.ComplexUnitType.Px, Tools.GetPixelSize(40));
            textView.Gravity = GravityFlags.Center;
            textView.Text = level;
            onTextViewCreation?.Invoke(textView);
            row.AddView(textView);

            // Date
            textView = new MyTextView(Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
                {
                    Width = Tools.GetPixelSizeHorizontal(250)
                }
            };
            textView.SetTextColor(this.DialogTextColor);
            textView.SetTextSize(Android.Util.ComplexUnitType.Px, Tools.GetPixelSize(40));
            textView.Gravity = GravityFlags.Center;
            textView.Text = date;
            onTextViewCreation?.Invoke(textView);
            row.AddView(textView);
        }
    }
}
