// Stand-in for the phone: a console host that starts the app's launcher activity, shows the top
// window as text and takes the commands `click TEXT`, `back`, `wait MS` and `quit` from standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;

namespace Android
{
    public static class Host
    {
        public static void Main()
        {
            Start();
            Console.Write(Screen());
            string line;
            while (Activity.Started.Count > 0 && (line = Console.ReadLine()) != null && line != "quit")
            {
                if (line.StartsWith("click "))
                {
                    if (!Click(line.Substring(6)))
                        Console.WriteLine("nothing to click: " + line.Substring(6));
                }
                else if (line == "back")
                    Back();
                else if (line.StartsWith("wait "))
                    Thread.Sleep(int.Parse(line.Substring(5)));
                else
                    Console.WriteLine("commands: click TEXT, back, wait MS, quit");
                Console.Write(Screen());
            }
        }

        /// <summary>Starts the activity marked MainLauncher on an empty phone.</summary>
        internal static void Start()
        {
            lock (Activity.UiThread)
            {
                Activity.Started.Clear();
                Dialog.Showing.Clear();
                Activity.Start(typeof(Host).Assembly.GetTypes()
                    .Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true));
            }
        }

        static Activity TopActivity => Activity.Started.LastOrDefault();

        /// <summary>The top activity's last shown dialog, if one is showing.</summary>
        static Dialog TopDialog => Dialog.Showing.LastOrDefault(d => d.Context == TopActivity);

        internal static Window TopWindow => TopDialog?.Window ?? TopActivity?.Window;

        /// <summary>The views that show in a window (visible, not transparent, inside shown parents), each with its depth.</summary>
        internal static IEnumerable<(View View, int Depth)> Shown(Window window) => window.Views.SelectMany(v => Shown(v, 0));

        static IEnumerable<(View View, int Depth)> Shown(View view, int depth)
        {
            if (view.Visibility != ViewStates.Visible || view.Alpha <= 0)
                return Enumerable.Empty<(View, int)>();
            var children = view is ViewGroup group ? group.Children.ToList() : new List<View>();
            return children.SelectMany(child => Shown(child, depth + 1)).Prepend((view, depth));
        }

        /// <summary>The top window: its name and background, then a line for each view that shows.</summary>
        internal static string Screen()
        {
            lock (Activity.UiThread)
            {
                var window = TopWindow;
                if (window == null)
                    return "(app closed)\n";
                var text = new StringBuilder("== " + ((object)TopDialog ?? TopActivity).GetType().Name + Colours(window.Background) + "\n");
                foreach (var (view, depth) in Shown(window))
                {
                    view.Animation?.ApplyNow();
                    text.Append(' ', 2 * depth).Append(view.GetType().Name);
                    if (view is TextView textView)
                        text.Append(" \"" + textView.Text + "\"");
                    if (!view.Enabled)
                        text.Append(" [disabled]");
                    text.Append(Colours(view.Background));
                    if (view.LayoutParameters?.Width > 0)
                        text.Append(" width " + view.LayoutParameters.Width);
                    text.Append('\n');
                }
                return text.ToString();
            }
        }

        static string Colours(Drawable drawable) =>
            drawable is GradientDrawable gradient ? " (" + string.Join(" ", gradient.Colors.Select(c => $"#{c & 0xFFFFFF:X6}")) + ")" : "";

        /// <summary>Touches down and up on the first enabled view that shows TEXT; false when there is none.</summary>
        internal static bool Click(string text)
        {
            lock (Activity.UiThread)
            {
                var view = Shown(TopWindow).Select(s => s.View)
                    .FirstOrDefault(v => v.Enabled && v is TextView textView && textView.Text == text);
                view?.OnTouchEvent(new MotionEvent(MotionEventActions.Down));
                view?.OnTouchEvent(new MotionEvent(MotionEventActions.Up));
                return view != null;
            }
        }

        internal static void Back()
        {
            lock (Activity.UiThread)
            {
                if (TopDialog != null)
                    TopDialog.OnBackPressed();
                else
                    TopActivity?.OnBackPressed();
            }
        }
    }
}
