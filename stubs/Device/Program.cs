// The stand-in device: it starts MainActivity as Android does, then reads the user's actions from
// standard input, one a line: "tap ADDRESS" (a link tapped in the page), "back" (the back button), and
// "refresh" and "js SCRIPT" (callers of the web view's RefreshCommand and EvaluateJavascript).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CustomWebView;
using tormevel.Droid;

public static class Program
{
    public static void Main()
    {
        var looper = new Looper();
        SynchronizationContext.SetSynchronizationContext(looper);
        var activity = new MainActivity();
        activity.PerformCreate(null);
        var web = activity.Renderers.Single();
        var view = (CustomWebViewControl)web.Element;
        for (string line; (line = looper.Next()) != null;)
        {
            var words = line.Split(' ', 2);
            switch (words[0])
            {
                case "tap":
                    web.Control.Tap(words[1]);
                    break;
                case "back":
                    activity.OnBackPressed();
                    break;
                case "refresh":
                    view.RefreshCommand();
                    break;
                case "js":
                    Print(view.EvaluateJavascript(words[1]));
                    break;
            }
        }
    }

    /// <summary>Prints the script's value when the web view hands it back.</summary>
    static async void Print(Task<string> result) => Console.WriteLine("script result " + await result);

    /// <summary>The main thread's queue, run before each action is read.</summary>
    class Looper : SynchronizationContext
    {
        readonly Queue<Action> queue = new();

        public override void Post(SendOrPostCallback work, object state) => queue.Enqueue(() => work(state));

        public string Next()
        {
            while (queue.TryDequeue(out var work)) work();
            return Console.ReadLine();
        }
    }
}
