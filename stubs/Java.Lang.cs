// Stand-in for the Java side of Xamarin.Android (Java.Lang): strings and runnables as the app hands them on.
using System;

namespace Java.Lang
{
    public interface ICharSequence { }

    public sealed class String : ICharSequence
    {
        readonly string _value;

        public String(string value) { _value = value; }

        public override string ToString() => _value;
    }

    public class Runnable
    {
        readonly Action _handler;

        public Runnable(Action handler) { _handler = handler; }

        public void Run() => _handler();
    }
}
