/*
 * A countdown display: a green gradient bar shrinks from full width to zero over TimerLength
 * milliseconds, with a label on top showing the seconds left. StartTimer resets the time, starts a
 * System.Timers.Timer that fires every Interval milliseconds, and starts the width animation. Each
 * tick takes Interval off the remaining time, may play a tick sound, updates the label through the
 * UI thread, and at zero stops the timer and calls TimerExpired. StopTimer clears the animation
 * and stops the timer. The synchronized methods share a lock on the instance, so a start, a stop
 * and a tick never run at the same time.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using System;
using System.Runtime.CompilerServices;

namespace AndroidTriviaApp.Control
{
    public class TimerView : RelativeLayout
    {
        TextView _text;
        LinearLayout _bar;
        /// <summary>
        /// Countdown length in milliseconds. StartTimer reads it on each start.
        /// </summary>
        public int TimerLength { get; internal set; } = 5000;
        /// <summary>
        /// Milliseconds between ticks, which is also the amount taken off the remaining time on
        /// each tick. For example, with 5000 and 80 the count reaches zero on the 63rd tick (63 ×
        /// 80 = 5040, clamped to 0).
        /// </summary>
        public int Interval = 80;
        const int BarWidth = 1000;
        const int BarHeight = 120;
        ResizeWidthAnimation _anim;
        int _timeLeft;

        /// <summary>
        /// Format of the seconds label, so 4920 ms shows as "4.920".
        /// </summary>
        public string TimeFormat = "0.000";

        private System.Timers.Timer _timer;

        public TimerView(Context context) : base(context)
        {
            LayoutTransition = new Android.Animation.LayoutTransition();

            _text = new MyTextView(context)
            {
                Gravity = GravityFlags.Center,
            };
            _text.SetTextSize(Android.Util.ComplexUnitType.Px, Tools.GetPixelSizeHorizontal(50));
            var textParams = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
            textParams.AddRule(LayoutRules.CenterInParent);
            _text.LayoutParameters = textParams;

            _bar = new LinearLayout(context);
            this.AddView(_bar);

            var barParams = new LayoutParams(Tools.GetPixelSizeHorizontal(BarWidth), Tools.GetPixelSize(BarHeight))
            {
                MarginStart = Tools.GetPixelSizeHorizontal(40),
            };
            barParams.AddRule(LayoutRules.CenterVertical);
            _bar.LayoutParameters = barParams;
            var gradient = new Android.Graphics.Drawables.GradientDrawable(
                   Android.Graphics.Drawables.GradientDrawable.Orientation.TopBottom,
                   new int[] { Android.Graphics.Color.ParseColor("#b4e391"), Android.Graphics.Color.ParseColor("#61c419"), Android.Graphics.Color.ParseColor("#b4e391") });
            gradient.SetCornerRadii(new float[] {
                Tools.GetPixelSize(20), Tools.GetPixelSize(20),
                Tools.GetPixelSize(20), Tools.GetPixelSize(20),
                Tools.GetPixelSize(20), Tools.GetPixelSize(20),
                Tools.GetPixelSize(20), Tools.GetPixelSize(20)});
            _bar.Background = gradient;
            // The text is added after the bar so it is drawn on top of it.
            this.AddView(_text);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        internal void StartTimer()
        {
            _timeLeft = TimerLength;
            // Each start creates a new timer, so ticks from an earlier one can be told apart by
            // their sender.
            _timer = new System.Timers.Timer();
            _timer.Elapsed += Timer_Elapsed;
            _timer.Interval = Interval;
            // Shows the full time before the first tick arrives.
            UpdateView();
            _timer.Start();
            _anim = new ResizeWidthAnimation(_bar);
            // The bar shrinks from full width to 0 over TimerLength, so it runs out at about the
            // same time as the count.
            _anim.SetParams(Tools.GetPixelSizeHorizontal(BarWidth), 0);
            _anim.Duration = TimerLength;
            _bar.StartAnimation(_anim);
        }

        /// <summary>
        /// False once the countdown reaches zero, because Timer_Elapsed stops the timer.
        /// </summary>
        public bool TimerActive => _timer != null && _timer.Enabled;

        [MethodImpl(MethodImplOptions.Synchronized)]
        internal void StopTimer()
        {
            _bar.ClearAnimation();
            // Calling this before any StartTimer only clears the animation.
            _timer?.Stop();
        }

        void UpdateView()
        {
            ((Activity)Context).RunOnUiThread(() =>
            {
                _text.Text = ((float)_timeLeft / 1000).ToString(TimeFormat);
            });
        }

        Action _timerExpired;

        public Action TimerExpired
        {
            get { return _timerExpired; }
            set { _timerExpired = value; }
        }

        /// <summary>
        /// Runs on a thread-pool thread, not the UI thread; this is why UpdateView posts to the UI
        /// thread. A tick can come after StopTimer or StartTimer: one of a stopped or replaced timer
        /// is dropped, and the lock keeps it from running while they do.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (sender != _timer || !_timer.Enabled)
                return;
            var lastValue = _timeLeft;
            _timeLeft -= Convert.ToInt32(((System.Timers.Timer)sender).Interval);
            int interval;
            // In the first 2 s of elapsed time a tick plays each whole second, up to 4.5 s every
            // 500 ms, and after that every 250 ms.
            if (TimerLength - _timeLeft <= 2000)
            {
                interval = 1000;
            }
            else if (TimerLength - _timeLeft <= 4500)
            {
                interval = 500;
            }
            else
            {
                interval = 250;
            }

            // A tick sounds when the remaining time crosses a multiple of the current interval.
            // For example, with interval 1000, going from 4040 to 3960 gives 4 > 3, so it ticks.
            if ((lastValue / interval) > (_timeLeft / interval))
            {
                SoundPlayer.PlayTickSound();
            }
            // Clamping keeps the label from going negative and lets the zero check below fire.
            if (_timeLeft < 0)
                _timeLeft = 0;
            UpdateView();
            if (_timeLeft == 0)
            {
                // The timer is stopped before the callback runs, so TimerActive is already false
                // inside it.
                _timer.Stop();
                TimerExpired?.Invoke();
            }
        }
    }

    /// <summary>
    /// Animates a view's layout width, not its scale, from startWidth by deltaWidth. SetParams must
    /// be called before the animation starts, or the delta is 0 and the width never changes. For
    /// example, with start 1000 and end 0, at interpolated time 0.25 the width is 750.
    /// </summary>
    public class ResizeWidthAnimation : Android.Views.Animations.Animation
    {
        int startWidth;
        int deltaWidth;
        View view;

        public ResizeWidthAnimation(View v)
        {
            view = v;
        }

        protected override void ApplyTransformation(float interpolatedTime, Android.Views.Animations.Transformation t)
        {
            view.LayoutParameters.Width = (int)(startWidth + deltaWidth * (interpolatedTime));
            view.RequestLayout();
        }
        public void SetParams(int start, int end)
        {
            startWidth = start;
            deltaWidth = end - startWidth;
        }
    }
}
