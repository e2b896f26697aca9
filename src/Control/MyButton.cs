/*
 * Button with a fixed look and feedback: rounded gradient backgrounds built once per instance, a
 * swapped background while pressed, a grey one when disabled, and a click sound. Both constructors
 * run MyInit, which builds the drawables, sets the default background and subscribes the sound
 * handler. OnTouchEvent and the Enabled setter only switch between the stored drawables.
 */
namespace AndroidTriviaApp.Control
{
    using Android.Content;
    using Android.Graphics;
    using Android.Graphics.Drawables;
    using Android.OS;
    using Android.Runtime;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using System;

    public class MyButton : Button
    {
        public Drawable DefaultBackGround { get; set; }
        public Drawable ClickBackground { get; set; }
        public Drawable DisabledBackground { get; set; }
        public Drawable HighlightBackground { get; set; }

        public MyButton(Context context) : base(context)
        {
            this.MyInit();
        }

        private void MyInit()
        {
            // In the layout designer the styling is skipped, but the click handler is still
            // attached.
            if (!IsInEditMode)
            {
                SetTextColor(Color.Black);
                this.CreateStyle();
                Background = DefaultBackGround;
            }
            Click += MyButton_Click;
        }

        public MyButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            this.MyInit();
        }

        /// <summary>
        /// Builds four drawables that share a 20-unit corner radius: default orange, pressed with
        /// the same colors reversed and a silver border, a pale highlight with no border, and a
        /// grey disabled one.
        /// </summary>
        private void CreateStyle()
        {
            this.SetTextSize(Android.Util.ComplexUnitType.Px, Tools.GetPixelSizeHorizontal(40));

            var d = new GradientDrawable(GradientDrawable.Orientation.TlBr, new int[] { Color.ParseColor("#E2B285"), Color.ParseColor("#C17626") });
            // The eight values give an x and y radius for each corner, starting top-left and going
            // clockwise.
            d.SetCornerRadii(new float[] { Tools.GetPixelSize(20), Tools.GetPixelSize(20), Tools.GetPixelSize(20), Tools.GetPixelSize(20), Tools.GetPixelSize(20), Tools.GetPixelSize(20), Tools.GetPixelSize(20), Tools.GetPixelSize(20) });
            d.SetShape(ShapeType.Rectangle);
            d.SetStroke(Tools.GetPixelSize(3), Color.Black);
            this.DefaultBackGround = d;

            d = new GradientDrawable(GradientDrawable.Orientation.TlBr, new int[] { Color.ParseColor("#C17626"), Color.ParseColor("#E2B285") });
            d.SetCornerRadii(new float[] { Tools.GetPixelSize(20), Tools.GetPixelSize(20), Tools.GetPixelSize(20), Tools.GetPixelSize(20), Tools.GetPixelSize(20), Tools.GetPixelSize(20), Tools.GetPixelSize(20), Tools.GetPixelSize(20) });
            d.SetShape(ShapeType.Rectangle);
            d.SetStroke(Tools.GetPixelSize(3), Color.Silver);
            this.ClickBackground = d;

            d = new GradientDrawable(GradientDrawable.Orientation.TlBr, new int[] { Color.ParseColor("#FFF7D3"), Color.ParseColor("#FFC877") });
            d.SetCornerRadii(new float[] { Tools.GetPixelSize(20), Tools.GetPixelSize(20), Tools.GetPixelSize(20), Tools.GetPixelSize(20), Tools.GetPixelSize(20), Tools.GetPixelSize(20), Tools.GetPixelSize(20), Tools.GetPixelSize(20) });
            d.SetShape(ShapeType.Rectangle);
            this.HighlightBackground = d;

            d = new GradientDrawable(GradientDrawable.Orientation.TlBr, new int[] { Color.ParseColor("#666666"), Color.ParseColor("#CCCCCC") });
            d.SetCornerRadii(new float[] { Tools.GetPixelSize(20), Tools.GetPixelSize(20), Tools.GetPixelSize(20), Tools.GetPixelSize(20), Tools.GetPixelSize(20), Tools.GetPixelSize(20), Tools.GetPixelSize(20), Tools.GetPixelSize(20) });
            d.SetShape(ShapeType.Rectangle);
            d.SetStroke(Tools.GetPixelSize(3), Color.Silver);
            this.DisabledBackground = d;
        }

        void MyButton_Click(object sender, EventArgs e)
        {
            SoundPlayer.PlayButtonClick();
        }

        /// <summary>
        /// Setting Enabled also swaps the background, so enabling returns to DefaultBackGround even
        /// if another background was showing before.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
                if (value)
                {
                    Background = DefaultBackGround;
                }
                else
                {
                    Background = DisabledBackground;
                }
            }
        }

        /// <summary>
        /// The background in place when the last press began, restored on release.
        /// </summary>
        private Drawable _beforeClick;

        public override bool OnTouchEvent(MotionEvent e)
        {
            // A disabled button keeps its grey background while touched.
            if (this.Enabled)
            {
                if (e.Action == MotionEventActions.Down)
                {
                    // Saving the current background instead of assuming the default lets a button
                    // showing HighlightBackground return to it after a press.
                    this._beforeClick = this.Background;
                    this.Background = this.ClickBackground;
                    this.Invalidate();
                }
                else if (e.Action == MotionEventActions.Up)
                {
                    this.Background = this._beforeClick;
                    this.Invalidate();
                }
            }

            // Base handling still runs for every event, and that is what raises Click and with it
            // the sound.
            return base.OnTouchEvent(e);
        }
    }
}
