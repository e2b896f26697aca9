// Stand-in for the Android platform (Android.Views): a plain view tree that renders nothing.
// The console host (Host.cs) prints it and delivers its touches.

// StartGameDialog names ViewGroup.LayoutParams by its short name.
global using LayoutParams = Android.Views.ViewGroup.LayoutParams;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Java.Lang;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4 }

    [Flags]
    public enum GravityFlags { Center = 17 }

    public enum MotionEventActions { Down = 0, Up = 1 }

    public enum WindowFeatures { NoTitle = 1 }

    public class MotionEvent
    {
        internal MotionEvent(MotionEventActions action) { Action = action; }

        public MotionEventActions Action { get; }
    }

    public class View
    {
        public View(Context context) { Context = context; }

        public View(Context context, IAttributeSet attrs) : this(context) { }

        public Context Context { get; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public ViewStates Visibility { get; set; }
        public float Alpha { get; set; } = 1;
        public virtual bool Enabled { get; set; } = true;
        public Drawable Background { get; set; }
        public bool IsInEditMode => false;
        public Animations.Animation Animation { get; private set; }

        public event EventHandler Click;

        /// <summary>An Up on an enabled view ends a tap and performs the click.</summary>
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            if (Enabled && e.Action == MotionEventActions.Up)
                Click?.Invoke(this, EventArgs.Empty);
            return true;
        }

        public void SetPadding(int left, int top, int right, int bottom) { }
        public void Invalidate() { }
        public void RequestLayout() { }
        public ViewPropertyAnimator Animate() => new ViewPropertyAnimator(this);

        public void StartAnimation(Animations.Animation animation)
        {
            animation.Start();
            Animation = animation;
        }

        /// <summary>Stops the animation where it has got to.</summary>
        public void ClearAnimation()
        {
            Animation?.ApplyNow();
            Animation = null;
        }
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context) { }

        internal List<View> Children { get; } = new List<View>();
        public Android.Animation.LayoutTransition LayoutTransition { get; set; }

        public void AddView(View child) => Children.Add(child);
        public void RemoveAllViews() => Children.Clear();

        public class LayoutParams
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }

            public int MarginStart { get; set; }
            public int MarginEnd { get; set; }
            public int TopMargin { get; set; }
            public int BottomMargin { get; set; }
        }
    }

    /// <summary>The views of an activity or a dialog, and its background.</summary>
    public class Window
    {
        internal Drawable Background { get; private set; }
        internal List<View> Views { get; } = new List<View>();

        public void SetBackgroundDrawable(Drawable drawable) => Background = drawable;
    }

    /// <summary>Nothing is drawn, so each step takes effect at once, in the order it is called.</summary>
    public class ViewPropertyAnimator
    {
        readonly View _view;

        internal ViewPropertyAnimator(View view) { _view = view; }

        public ViewPropertyAnimator Alpha(float value)
        {
            _view.Alpha = value;
            return this;
        }

        public ViewPropertyAnimator SetDuration(long duration) => this;
        public ViewPropertyAnimator SetStartDelay(long delay) => this;

        public ViewPropertyAnimator WithStartAction(Runnable runnable)
        {
            runnable.Run();
            return this;
        }

        public ViewPropertyAnimator WithEndAction(Runnable runnable) => WithStartAction(runnable);
    }
}

namespace Android.Views.Animations
{
    public class Transformation { }

    public abstract class Animation
    {
        readonly Stopwatch _clock = new Stopwatch();

        public long Duration { get; set; }

        protected virtual void ApplyTransformation(float interpolatedTime, Transformation t) { }

        internal void Start() => _clock.Restart();

        /// <summary>Applies the animation at the share of its duration that has passed; the host does this before it prints a view.</summary>
        internal void ApplyNow() =>
            ApplyTransformation(Duration > 0 ? Math.Min(1f, (float)_clock.ElapsedMilliseconds / Duration) : 1f, new Transformation());
    }
}
