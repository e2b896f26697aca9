// Stand-in for the Android platform (Android.Graphics): colours, and drawables that keep their
// colours for the console host to print; nothing is drawn.
using System;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int _argb;

        public Color(int argb) { _argb = argb; }

        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color Silver => new Color(unchecked((int)0xFFC0C0C0));

        /// <summary>Parses "#RRGGBB" (opaque) or "#AARRGGBB".</summary>
        public static Color ParseColor(string colorString)
        {
            var argb = Convert.ToUInt32(colorString.Substring(1), 16);
            return new Color(unchecked((int)(colorString.Length == 7 ? argb | 0xFF000000 : argb)));
        }

        public static implicit operator int(Color color) => color._argb;
    }

    public class Typeface { }

    public enum TypefaceStyle { Bold = 1 }

    [Flags]
    public enum PaintFlags { UnderlineText = 8 }

    public class Paint
    {
        public bool AntiAlias { get; set; }
    }
}

namespace Android.Graphics.Drawables
{
    public enum ShapeType { Rectangle }

    public class Drawable { }

    public class GradientDrawable : Drawable
    {
        public enum Orientation { TopBottom, TlBr }

        /// <summary>
        /// This stub keeps only the colours; the orientation here and the corners, shape and stroke
        /// below are ignored, whereas Android draws the drawable with all of them.
        /// </summary>
        public GradientDrawable(Orientation orientation, int[] colors) { Colors = colors; }

        internal int[] Colors { get; }

        public void SetCornerRadii(float[] radii) { }
        public void SetShape(ShapeType shape) { }
        public void SetStroke(int width, Color color) { }
    }
}
