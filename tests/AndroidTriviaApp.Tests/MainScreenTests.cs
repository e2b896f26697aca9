/*
 * Checks the main screen's dump and texts, and that its two buttons open their dialogs and return.
 * While it clicks, console output is captured so the test can count the click sounds. A second
 * test touches a MyButton directly and checks which background it shows when pressed, released,
 * disabled and enabled again.
 */
using System;
using System.IO;
using System.Linq;
using Android;
using Android.Views;
using AndroidTriviaApp.Control;
using Xunit;

namespace AndroidTriviaApp.Tests
{
    public class MainScreenTests : HostTest
    {
        [Fact]
        public void MainScreenButtonsOpenTheirDialogsWithAClickSound()
        {
            var screen = Host.Screen();
            // The screen dump starts with the activity's name and then its layout with two colors.
            Assert.StartsWith("== MainActivity\nLinearLayout (#2DC3FF #BBEBFF)", screen);
            Assert.Equal(new[] { "Trivia High Low", "Start game", "High scores" }, Texts());

            var output = new StringWriter();
            var console = Console.Out;
            // Console output is redirected here and restored in finally, so a failed assert does
            // not leave later tests writing to the captured writer.
            Console.SetOut(output);
            try
            {
                Assert.True(Host.Click("Start game"));
                Assert.StartsWith("== StartGameDialog", Host.Screen());
                Assert.Equal("Choose a category", Texts()[0]);
                Host.Back();
                Assert.StartsWith("== MainActivity", Host.Screen());

                Assert.True(Host.Click("High scores"));
                Assert.Equal(new[] { "High scores", "Game", "Level", "Date", "Close" }, Texts());
                Assert.True(Host.Click("Close"));
                Assert.StartsWith("== MainActivity", Host.Screen());
            }
            finally
            {
                Console.SetOut(console);
            }
            // Start game, High scores and Close each play the sound, so exactly three lines
            // appear. Back, which is not a click, adds none.
            Assert.Equal(3, output.ToString().Split('\n').Count(line => line == "sound: PropAck"));
        }

        [Fact]
        public void MyButtonShowsPressedBackgroundWhileTouchedAndEnabledSwitchesItsBackground()
        {
            var button = Shown<MyButton>().First();
            button.Background = button.HighlightBackground;
            button.OnTouchEvent(new MotionEvent(MotionEventActions.Down));
            Assert.Same(button.ClickBackground, button.Background);
            button.OnTouchEvent(new MotionEvent(MotionEventActions.Up));
            // Letting go restores the background from before the press, here the highlight, not
            // the default.
            Assert.Same(button.HighlightBackground, button.Background);

            var clicks = 0;
            button.Click += (sender, e) => clicks++;
            button.Enabled = false;
            Assert.Same(button.DisabledBackground, button.Background);
            button.OnTouchEvent(new MotionEvent(MotionEventActions.Down));
            button.OnTouchEvent(new MotionEvent(MotionEventActions.Up));
            Assert.Same(button.DisabledBackground, button.Background);
            // While disabled, touches leave the disabled background and raise no Click.
            Assert.Equal(0, clicks);

            button.Enabled = true;
            // Enabling again shows the default background, not the highlight it had before.
            Assert.Same(button.DefaultBackGround, button.Background);
        }
    }
}
