/*
 * Text view with anti-aliased black text and a default size from Tools, used for the dialog title
 * and the high-score cells. Callers may restyle it after construction.
 */
namespace AndroidTriviaApp.Control
{
    using Android.Content;
    using Android.Graphics;
    using Android.Util;
    using Android.Widget;

    public class MyTextView : TextView
    {
        public MyTextView(Context context) : base(context)
        {
            this.Paint.AntiAlias = true;
            this.SetTextColor(Color.Black);
            this.SetTextSize(Android.Util.ComplexUnitType.Px, Tools.GetPixelSizeHorizontal(40));
        }
    }
}
