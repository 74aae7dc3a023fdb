// Stand-in for Mono.Android: the few Java and Android types the app calls, on the stand-in device's
// console, with a web view that keeps a history of addresses and draws nothing.
using System;
using System.Collections.Generic;
using Jint;
using Jint.Native.Json;

namespace Java.Lang
{
    public class Object { }

    public class String : Object
    {
        readonly string value;
        public String(string value) => this.value = value;
        public override string ToString() => value;
    }
}

namespace Android.OS
{
    public class Bundle { }
}

namespace Android.Content
{
    public class Context : Java.Lang.Object { }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
    }

    public class Activity : Android.Content.Context
    {
        /// <summary>What Android does when it starts the activity.</summary>
        public void PerformCreate(Android.OS.Bundle savedInstanceState) => OnCreate(savedInstanceState);

        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState) { }

        /// <summary>
        /// Prints instead of finishing the activity, which is what Android does by default.
        /// </summary>
        public virtual void OnBackPressed() => Console.WriteLine("app closed");
    }
}

namespace Android.Webkit
{
    public interface IValueCallback
    {
        void OnReceiveValue(Java.Lang.Object value);
    }

    public class WebView
    {
        readonly List<string> history = new List<string>();
        int current = -1;

        /// <summary>The web view client's two callbacks.</summary>
        public Func<string, bool> ShouldOverrideUrlLoading;
        public Action<string> PageFinished;

        public string Url => current < 0 ? null : history[current];

        /// <summary>The user taps a link in the page.</summary>
        public void Tap(string url)
        {
            if (ShouldOverrideUrlLoading?.Invoke(url) != true) LoadUrl(url);
        }

        public void LoadUrl(string url)
        {
            history.RemoveRange(current + 1, history.Count - current - 1);
            history.Add(url);
            Show(current + 1);
        }

        public bool CanGoBack() => current > 0;

        public void GoBack()
        {
            if (CanGoBack()) Show(current - 1);
        }

        public void Reload() => Show(current);

        void Show(int index)
        {
            current = index;
            Console.WriteLine("web view shows " + Url);
            PageFinished?.Invoke(Url);
        }

        public void EvaluateJavascript(string script, IValueCallback callback)
        {
            string json;
            try
            {
                // Each script runs in a fresh Jint engine with no page, and the callback fires
                // before this method returns, unlike Android, which runs it in the loaded page and
                // reports back later; a failing script gives null.
                var engine = new Engine();
                var result = new JsonSerializer(engine).Serialize(engine.Evaluate(script));
                json = result.IsUndefined() ? "null" : result.ToString();
            }
            catch
            {
                json = "null";
            }
            callback?.OnReceiveValue(new Java.Lang.String(json));
        }
    }
}
