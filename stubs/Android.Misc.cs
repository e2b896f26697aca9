// Stand-in for the Android platform: the small types of Android.OS, Android.Util, Android.Runtime,
// Android.Animation and Android.Media that the app uses. ToneGenerator prints each tone it plays.
using System;

namespace Android.OS
{
    public class Bundle { }
}

namespace Android.Util
{
    public interface IAttributeSet { }

    public enum ComplexUnitType { Px }

    public class DisplayMetrics
    {
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
    }
}

namespace Android.Runtime
{
    /// <summary>Names the app's Resource class, as the Resource.designer.cs of a Xamarin app does.</summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName) { FullName = fullName; }

        public string FullName { get; }
        public bool IsApplication { get; set; }
    }
}

namespace Android.Animation
{
    public class LayoutTransition { }
}

namespace Android.Media
{
    public enum Stream { Music = 3 }

    public enum Tone { PropBeep = 27, PropAck = 25 }

    public class ToneGenerator
    {
        public ToneGenerator(Stream streamType, int volume) { }

        public bool StartTone(Tone toneType, int durationMs)
        {
            Console.WriteLine("sound: " + toneType);
            return true;
        }
    }
}
