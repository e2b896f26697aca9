// Stand-in for the Android platform (Android.Widget): the widgets the app builds, keeping their text
// and layout; they render nothing.
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation { Horizontal, Vertical }

    public enum LayoutRules { CenterInParent = 13, CenterVertical = 15 }

    public class TextView : View
    {
        public TextView(Context context) : base(context) { }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public string Text { get; set; }
        public GravityFlags Gravity { get; set; }
        public Paint Paint { get; } = new Paint();
        public PaintFlags PaintFlags { get; set; }

        /// <summary>
        /// These setters do nothing in this stub, unlike Android, where they set the text's colour,
        /// size, typeface and line wrapping.
        /// </summary>
        public void SetTextColor(Color color) { }
        public void SetTextSize(ComplexUnitType unit, float size) { }
        public void SetTypeface(Typeface typeface, TypefaceStyle style) { }
        public void SetSingleLine(bool singleLine) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }

        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }

        public Orientation Orientation { get; set; }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public float Weight { get; set; }
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }

        public bool ScrollbarFadingEnabled { get; set; }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            /// <summary>
            /// The rule is dropped here; Android positions the view within the RelativeLayout by
            /// it.
            /// </summary>
            public void AddRule(LayoutRules verb) { }
        }
    }
}
