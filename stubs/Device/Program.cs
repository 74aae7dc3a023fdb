// The stand-in device: it starts MainActivity as Android does, then reads the user's actions from
// standard input, one a line: "tap ADDRESS" (a link tapped in the page) and "back" (the back button).
using System;
using System.Linq;
using tormevel.Droid;

public static class Program
{
    public static void Main()
    {
        var activity = new MainActivity();
        activity.PerformCreate(null);
        var web = activity.Renderers.Single();
        for (string line; (line = Console.ReadLine()) != null;)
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
            }
        }
    }
}
