/*
 * A dialog where the user picks a question category and then a game from that category, and which
 * then launches HighLowGameActivity with that game. Both lists are scroll views stacked in one
 * FrameLayout, and the dialog swaps between them by fading one out and then fading the other in.
 * Cancel and the back key either close the dialog or fade back from games to categories, depending
 * on which list is showing. Picking a game does not load its questions at once: it stores a
 * callback on HighLowGameActivity that reads the game's raw JSON resource when invoked, and then
 * starts that activity.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidTriviaApp.Model;
using System;
using Java.Lang;
using Newtonsoft.Json.Linq;
using System.IO;
using AndroidTriviaApp.Logic;
using System.Linq;

namespace AndroidTriviaApp.Control
{
    public class StartGameDialog : MyDialog
    {
        const int FadeTime = 250;
        const int FadeDelay = 350;

        public StartGameDialog(Context context, Android.App.Activity ownerActivity)
            : base(context)
        {
            SetTitle(context.Resources.GetString(Resource.String.LabelSelectQuestionCategory));
            this.OwnerActivity = ownerActivity;
        }

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);
            var layout = new LinearLayout(this.Context) { Orientation = Orientation.Vertical };
            // The dialog content size is requested through Tools, as 1000 units wide by 1500 units
            // high.
            AddContentView(layout, new ViewGroup.LayoutParams(Tools.GetPixelSizeHorizontal(1000), Tools.GetPixelSize(1500)));
            layout.LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
            // A FrameLayout lets the category list and the games list take the same space. Weight
            // 1 lets it fill whatever height the cancel button row does not use.
            _selectionLayout = new FrameLayout(Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent)
                {
                    Weight = 1,
                    MarginStart = Tools.GetPixelSizeHorizontal(20),
                    MarginEnd = Tools.GetPixelSizeHorizontal(20),
                }
            };
            layout.AddView(_selectionLayout);

            // The games list is added before the category list, so the category list is drawn on
            // top of it and is the one the user sees first.
            BuildGamesButtons(_selectionLayout);
            BuildCategoryButtons(_selectionLayout);

            // The games list is hidden only by its alpha here, and its Visibility stays Visible
            // until a later fade-out finishes.
            _gamesScroll.Alpha = 0;

            var backLayout = new LinearLayout(Context);
            backLayout.LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
            var backButton = new MyButton(Context)
            {
                Text = Context.Resources.GetString(Resource.String.TextButtonCancel),
                LayoutParameters = new LinearLayout.LayoutParams(
                    LayoutParams.MatchParent, LayoutParams.WrapContent
                    )
                {
                    MarginStart = Tools.GetPixelSizeHorizontal(275),
                    MarginEnd = Tools.GetPixelSizeHorizontal(275),
                    TopMargin = Tools.GetPixelSize(50),
                    BottomMargin = Tools.GetPixelSize(50),

                }
            };
            backButton.Click += btnBackClick;

            backLayout.AddView(backButton);
            layout.AddView(backLayout);
        }

        private FrameLayout _selectionLayout;
        LinearLayout _gameScrollLayout;
        private ScrollView _gamesScroll;
        private ScrollView _categoryScroll;

        /// <summary>
        /// From the category list this closes the dialog. From the games list it runs the reverse
        /// of btnCategoryClicked's cross-fade instead.
        /// </summary>
        void btnBackClick(object sender, EventArgs e)
        {
            if (_categoryScroll.Visibility == ViewStates.Visible)
            {
                Dismiss();
                return;
            }
            else
            {
                // The fade-out takes 250 ms and the fade-in waits 350 ms before it starts, so the
                // two lists are never both showing on screen.
                _gamesScroll.Animate().Alpha(0).SetDuration(FadeTime).SetStartDelay(0)
                    .WithEndAction(new Runnable(() =>
                    {
                        OwnerActivity.RunOnUiThread(() =>
                        {
                            _gamesScroll.Visibility = ViewStates.Invisible;
                        });
                    }));

                // Visibility is set in the start action so the list is already visible while its
                // alpha rises from 0 to 1.
                _categoryScroll.Animate().Alpha(1).SetDuration(FadeTime).SetStartDelay(FadeDelay)
                    .WithStartAction(new Runnable(() =>
                    {
                        OwnerActivity.RunOnUiThread(() =>
                        {
                            _categoryScroll.Visibility = ViewStates.Visible;
                        });
                    }));
            }

        }

        /// <summary>
        /// The sender's Parameter holds the category name. The games list is rebuilt for that
        /// category before it fades in.
        /// </summary>
        void btnCategoryClicked(object sender, EventArgs e)
        {
            var categoryButton = sender as TextParameterButton;
            this.FillGamesList(categoryButton.Parameter);
            _categoryScroll.Animate().Alpha(0).SetDuration(FadeTime).SetStartDelay(0)
                .WithEndAction(new Runnable(() =>
                {
                    OwnerActivity.RunOnUiThread(() =>
                    {
                        _categoryScroll.Visibility = ViewStates.Invisible;
                    });
                }));

            _gamesScroll.Animate().Alpha(1).SetDuration(FadeTime).SetStartDelay(FadeDelay)
                .WithStartAction(new Runnable(() =>
                {
                    OwnerActivity.RunOnUiThread(() =>
                    {
                        _gamesScroll.Visibility = ViewStates.Visible;
                    });
                }));
        }

        /// <summary>
        /// Sends the back key through the cancel logic, so from the games list it goes back to the
        /// categories rather than closing the dialog.
        /// </summary>
        public override void OnBackPressed()
        {
            btnBackClick(null, EventArgs.Empty);
        }

        /// <summary>
        /// This builds only the empty container. FillGamesList fills it again for each category
        /// that is picked.
        /// </summary>
        void BuildGamesButtons(FrameLayout frame)
        {
            _gamesScroll = new ScrollView(Context);
            _gamesScroll.LayoutParameters = new FrameLayout.LayoutParams(FrameLayout.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            _gamesScroll.ScrollbarFadingEnabled = false;
            frame.AddView(_gamesScroll);

            _gameScrollLayout = new LinearLayout(Context)
            {
                Orientation = Orientation.Vertical,
            };
            _gameScrollLayout.SetPadding(0, 0, 0, Tools.GetPixelSize(50));
            _gamesScroll.AddView(_gameScrollLayout);
        }

        /// <summary>
        /// Clears the buttons left from any earlier category, then adds a header with the category
        /// name and one button for each game whose Category matches exactly.
        /// </summary>
        void FillGamesList(string category)
        {
            _gameScrollLayout.RemoveAllViews();

            var label = new MyTextView(Context)
            {
                Text = category,
                Gravity = GravityFlags.Center,
                LayoutParameters = new LinearLayout.LayoutParams(
                    LayoutParams.MatchParent,
                    LayoutParams.WrapContent)
                {
                    TopMargin = Tools.GetPixelSize(30),
                    BottomMargin = Tools.GetPixelSize(30),
                },
            };
            label.SetTextColor(DialogTextColor);
            label.SetTextSize(Android.Util.ComplexUnitType.Px, Tools.GetPixelSizeHorizontal(60));
            _gameScrollLayout.AddView(label);

            foreach (var game in GamesManager.GetAvailableGames().Where(x => x.Category == category))
            {
                // The button carries the game's Guid as a string, and btnSelectGame looks the game
                // up again by comparing it with Guid.ToString().
                var btn = new TextParameterButton(Context, game.Guid.ToString())
                {
                    LayoutParameters = new LinearLayout.LayoutParams(
     LayoutParams.MatchParent, LayoutParams.WrapContent)
                    {
                        MarginStart = Tools.GetPixelSizeHorizontal(150),
                        MarginEnd = Tools.GetPixelSizeHorizontal(150),
                        TopMargin = Tools.GetPixelSize(50),
                    },
                    Text = game.Title
                };

                btn.Click += btnSelectGame;
                _gameScrollLayout.AddView(btn);
            }
        }

        /// <summary>
        /// Finds the chosen game, stores a callback in HighLowGameActivity.FillGameData that fills
        /// a game object from it, and then starts that activity. The raw resource is read only when
        /// the callback runs, not when the button is clicked.
        /// </summary>
        void btnSelectGame(object sender, EventArgs e)
        {
            var btn = sender as TextParameterButton;
            var selectedGame = GamesManager.GetAvailableGames().First(x => x.Guid.ToString() == btn.Parameter);
            HighLowGameActivity.FillGameData = game =>
            {
                game.Title = selectedGame.Title;
                game.Category = selectedGame.Category;
                game.ValueTextFormat = selectedGame.ValueTextFormat;
                game.QuestionText = selectedGame.QuestionText;
                game.ValueFormat = selectedGame.ValueFormat;
                game.Guid = selectedGame.Guid;

                // Looks up a raw resource by the game's QuestionResourceName in the owner
                // activity's package. Android's GetIdentifier returns 0 when no such resource
                // exists.
                var resourceId = Context.Resources.GetIdentifier(
                    selectedGame.QuestionResourceName,
                    "raw", OwnerActivity.PackageName);
                using (var reader = new StreamReader(Context.Resources.OpenRawResource(resourceId)))
                {
                    // The resource must hold a top-level JSON array of item objects.
                    var items = JArray.Parse(reader.ReadToEnd());

                    // Skips items whose value field is JSON null and reads the value as a decimal.
                    // The name comes from HebrewName only when the active language is Hebrew, and
                    // from EnglishName otherwise. Items with no such name are dropped, and the
                    // rest are sorted by ascending value. For example, {v:3,"A"}, {v:null,"C"} and
                    // {v:1,"B"} give B(1) then A(3).
                    game.AvailableItems = items.Where(x => x[selectedGame.ValueFieldName].Type != JTokenType.Null)
                        .Select(x => new GameDataItem()
                        {
                            Value = x.Value<decimal>(selectedGame.ValueFieldName),
                            Text = x.Value<string>(LocalStorage.GetActiveLanguage() == LanguageEnum.Hebrew ? "HebrewName" : "EnglishName")
                        }).Where(x => x.Text != null)
                        .OrderBy(x => x.Value).ToList();

                    // The list handed to ClearDoubleValuesItems is already sorted by value.
                    new GameDataItemFetcherLogic().ClearDoubleValuesItems(game.AvailableItems);
                    // A game's ScaleFactor and ValueDelta are copied onto every item only when
                    // they are set. Otherwise each item keeps its own value.
                    game.AvailableItems.ForEach(x =>
                   {
                       if (selectedGame.ScaleFactor.HasValue)
                           x.ScaleFactor = selectedGame.ScaleFactor.Value;
                       if (selectedGame.ValueDelta.HasValue)
                           x.ValueDelta = selectedGame.ValueDelta.Value;
                   });
                }
            };

            var intent = new Intent(Context, typeof(HighLowGameActivity));
            // The NewTask flag is set because the intent is built from the dialog's Context rather
            // than from the activity.
            intent.SetFlags(ActivityFlags.NewTask);
            // GameActive is set before the activity starts.
            HighLowGameActivity.GameActive = true;
            OwnerActivity.StartActivity(intent);
            // The slide animation is set right after StartActivity, which is when Android applies
            // a pending transition.
            OwnerActivity.OverridePendingTransition(Resource.Animation.anim_slide_in_left, Resource.Animation.anim_slide_out_left);
        }

        void BuildCategoryButtons(FrameLayout frame)
        {
            _categoryScroll = new ScrollView(Context);
            _categoryScroll.LayoutParameters = new FrameLayout.LayoutParams(FrameLayout.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            _categoryScroll.ScrollbarFadingEnabled = false;
            frame.AddView(_categoryScroll);

            var scrollInner = new LinearLayout(Context)
            {
                Orientation = Orientation.Vertical,
            };
            scrollInner.SetPadding(0, 0, 0, Tools.GetPixelSize(50));
            _categoryScroll.AddView(scrollInner);

            var games = GamesManager.GetAvailableGames();

            // Makes one button per distinct category, sorted with the default string comparer. For
            // example, games in categories "B", "A" and "B" give the buttons "A" and "B".
            foreach (var category in games.Select(x => x.Category).Distinct().OrderBy(x => x))
            {

                var btn = new TextParameterButton(Context, category)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(
     LayoutParams.MatchParent, LayoutParams.WrapContent)
                    {
                        MarginStart = Tools.GetPixelSizeHorizontal(150),
                        MarginEnd = Tools.GetPixelSizeHorizontal(150),
                        TopMargin = Tools.GetPixelSize(50),
                    },
                    Text = category,

                };

                btn.Click += btnCategoryClicked;
                scrollInner.AddView(btn);
            }
        }
    }

    /// <summary>
    /// A button that carries a string set once in its constructor, used here for a category name or
    /// a game Guid.
    /// </summary>
    public class TextParameterButton : MyButton
    {
        public TextParameterButton(Context context, string parameter) : base(context)
        {
            Parameter = parameter;
        }

        public string Parameter { get; }
    }
}
