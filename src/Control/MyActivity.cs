/*
 * Base activity that gives subclasses a new top-left-to-bottom-right blue gradient drawable to use
 * as a screen background.
 */
namespace AndroidTriviaApp.Control
{
    using Android.App;
    using Android.Graphics;
    using Android.Graphics.Drawables;
    using Android.OS;
    using Android.Views;

    public class MyActivity : Activity
    {
        protected Drawable GetBackGround()
        {
            return new GradientDrawable(GradientDrawable.Orientation.TlBr, new int[] { Color.ParseColor("#2DC3FF"), Color.ParseColor("#BBEBFF") });
        }
    }
}
