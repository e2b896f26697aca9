using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Android;
using Android.App;
using Android.Views;
using AndroidTriviaApp.Control;
using Xunit;

// The app and the phone's stand-in keep their state in statics, as the platform does.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AndroidTriviaApp.Tests
{
    /// <summary>
    /// Each test starts the app on the console host, in English and with an empty files folder.
    /// </summary>
    public abstract class HostTest : IDisposable
    {
        protected static readonly Guid Population = new Guid("52f695ed-e795-4bde-aec1-03cd7349e023");

        protected HostTest()
        {
            Environment.SetEnvironmentVariable("HOME", Directory.CreateTempSubdirectory().FullName);
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            // A test waits on a pool thread, and the game's timers fire on pool threads too.
            ThreadPool.SetMinThreads(8, 8);
            Host.Start();
        }

        /// <summary>The texts that the top window shows, in order.</summary>
        protected static List<string> Texts() =>
            Regex.Matches(Host.Screen(), "\"(.*)\"").Select(m => m.Groups[1].Value).ToList();

        /// <summary>The views of type T that show in a window, the top one unless another is given.</summary>
        protected static IEnumerable<T> Shown<T>(Window window = null) => Host.Shown(window ?? Host.TopWindow).Select(s => s.View).OfType<T>();

        /// <summary>Stops a game left running, so that its timer cannot end it in a later test.</summary>
        public void Dispose()
        {
            foreach (var activity in Activity.Started)
                foreach (var timer in Shown<TimerView>(activity.Window))
                    timer.StopTimer();
        }
    }
}
