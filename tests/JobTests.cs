using System;
using System.IO;
using AndroidApplicationCreator;
using Xamarin.Forms;
using Xunit;

// One class, so that the jobs, which share the console, run one after another.
public class JobTests
{
    const string Portal = "https://app.portal.example";
    readonly StringWriter screen = new StringWriter();

    /// <summary>Starts the app on the stand-in device, with the user's input.</summary>
    string Run(string input)
    {
        Console.SetOut(screen);
        Console.SetIn(new StringReader(input));
        Program.Main();
        return screen.ToString();
    }

    static string Lines(params string[] lines) => string.Join("\n", lines) + "\n";

    [Fact]
    public void StartShowsThePortal()
    {
        Assert.Equal(Lines("web view shows " + Portal), Run(""));
    }

    [Fact]
    public void PortalAddressLoadsInPlaceAndAnyOtherOpensInTheBrowser()
    {
        Assert.Equal(
            Lines("web view shows " + Portal, "web view shows " + Portal + "/orders", "browser opens https://example.org/help"),
            Run($"tap {Portal}/orders\ntap https://example.org/help\n"));
    }

    [Fact]
    public void BackButtonStepsBackAndNeverClosesTheApp()
    {
        Assert.Equal(
            Lines("web view shows " + Portal, "web view shows " + Portal + "/orders", "web view shows " + Portal),
            Run($"tap {Portal}/orders\nback\nback\n"));
    }

    [Fact]
    public void TestingPurposeShowsASuccessAlert()
    {
        Run("");
        Console.SetIn(new StringReader("OK\n"));
        ((MainPage)Application.Current.MainPage).TestingPurpose("done");
        Assert.EndsWith(Lines("alert: Success: done [OK]"), screen.ToString());
    }
}
