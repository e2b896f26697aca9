/*
 * Base for the app's dialogs: it hides the platform title bar and draws its own bold, centred
 * title in a text view over a white-to-grey rounded window background. The constructor builds the
 * title view. AddContentView puts it at the top of a vertical wrapper above the caller's view, and
 * SetTitle keeps its text in step with the dialog title.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace AndroidTriviaApp.Control
{
    public abstract class MyDialog : Android.App.Dialog
    {
        /// <summary>
        /// This is read in the base constructor, before any subclass constructor body runs, so an
        /// override must not depend on fields set there.
        /// </summary>
        protected virtual Color DialogTextColor
        {
            get
            {
                return Color.Black;
            }
        }

        private TextView _titleTextView;

        public MyDialog(Context context) : base(context)
        {
            // The title bar is turned off before any content is added, since window features must
            // be requested first.
            RequestWindowFeature((int)WindowFeatures.NoTitle);

            var gradientDrawable = new GradientDrawable(GradientDrawable.Orientation.TlBr, new int[] { Color.ParseColor("#FFFFFF"), Color.ParseColor("#D2D2D2") });
            gradientDrawable.SetCornerRadii(new float[] { Tools.GetPixelSize(20), Tools.GetPixelSize(20), Tools.GetPixelSize(20), Tools.GetPixelSize(20), Tools.GetPixelSize(20), Tools.GetPixelSize(20), Tools.GetPixelSize(20), Tools.GetPixelSize(20) });
            gradientDrawable.SetShape(ShapeType.Rectangle);
            Window.SetBackgroundDrawable(gradientDrawable);

            TextView textView = new MyTextView(Context);

            textView.Gravity = GravityFlags.Center;
            textView.SetTextColor(this.DialogTextColor);
            textView.SetTypeface(null, TypefaceStyle.Bold);
            textView.SetTextSize(Android.Util.ComplexUnitType.Px, Tools.GetPixelSize(60));
            textView.SetPadding(0, Tools.GetPixelSize(5), 0, Tools.GetPixelSize(5));
            this._titleTextView = textView;
        }

        /// <summary>
        /// The caller's layout params size the wrapper, not the view itself. Only one call works,
        /// because a second would give the same title view a second parent, which Android rejects.
        /// </summary>
        public override void AddContentView(View view, ViewGroup.LayoutParams @params) 
        {
            LinearLayout layout = new LinearLayout(Context)
            {
                Orientation = Orientation.Vertical
            };
            layout.AddView(_titleTextView);

            _titleTextView.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, Android.Widget.LinearLayout.LayoutParams.WrapContent) { BottomMargin = Tools.GetPixelSize(30) };

            base.AddContentView(layout, @params);

            layout.AddView(view);
        }

        public override void SetTitle(ICharSequence title)
        {
            base.SetTitle(title);
            _titleTextView.Text = title.ToString();
        }
    }
}
