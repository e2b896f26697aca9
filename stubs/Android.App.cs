// Stand-in for the Android platform (Android.App): activities and dialogs as windows of views.
// The started activities and the showing dialogs are the phone's; the console host (Host.cs)
// shows the top one and delivers its clicks and back presses.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Views;
using Java.Lang;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Activity : Context
    {
        /// <summary>The UI thread: whoever holds this lock runs on it.</summary>
        internal static readonly object UiThread = new object();

        /// <summary>The back stack, the top activity last.</summary>
        internal static readonly List<Activity> Started = new List<Activity>();

        public Window Window { get; } = new Window();

        internal static void Start(Type type)
        {
            var activity = (Activity)Activator.CreateInstance(type);
            Started.Add(activity);
            activity.OnCreate(null);
        }

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        public void SetContentView(View view)
        {
            Window.Views.Clear();
            Window.Views.Add(view);
        }

        /// <summary>What other threads posted to the UI thread, to run there in order.</summary>
        static Task _posted = Task.CompletedTask;
        static readonly object PostLock = new object();

        /// <summary>Runs the action at once on the UI thread; from another thread, posts it there.</summary>
        public void RunOnUiThread(Action action)
        {
            if (Monitor.IsEntered(UiThread))
                action();
            else
                lock (PostLock)
                    _posted = _posted.ContinueWith(t => { lock (UiThread) action(); });
        }

        public void StartActivity(Intent intent) => Start(intent.Type);

        public void OverridePendingTransition(int enterAnim, int exitAnim) { }

        public void Finish() => Started.Remove(this);

        public virtual void OnBackPressed() => Finish();
    }

    public class Dialog
    {
        /// <summary>The showing dialogs, the last shown last.</summary>
        internal static readonly List<Dialog> Showing = new List<Dialog>();

        bool _created;

        public Dialog(Context context) { Context = context; }

        public Context Context { get; }
        public Window Window { get; } = new Window();
        public Activity OwnerActivity { get; set; }

        public bool RequestWindowFeature(int featureId) => true;

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        public virtual void AddContentView(View view, ViewGroup.LayoutParams @params)
        {
            view.LayoutParameters = @params;
            Window.Views.Add(view);
        }

        public virtual void SetTitle(ICharSequence title) { }

        public void SetTitle(string title) => SetTitle(new Java.Lang.String(title));

        public void Show()
        {
            if (!_created)
            {
                _created = true;
                OnCreate(null);
            }
            Showing.Remove(this);
            Showing.Add(this);
        }

        public void Dismiss() => Showing.Remove(this);

        public virtual void OnBackPressed() => Dismiss();
    }
}
