using System;
using System.IO;
using AndroidApplicationCreator;
using CustomWebView;
using Xamarin.Forms;
using Xunit;

// One class, so that the jobs, which share the console, run one after another.
public class JobTests
{
    const string Portal = "https://app.portal.example";
    /// <summary>
    /// Console.Out stays pointed here after Run returns, so output from later calls in the same
    /// test lands after the start-up lines.
    /// </summary>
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
        // With no input, Main stops as soon as the start page has loaded.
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
        // The second back comes at the first page, and the expected output has no app closed line,
        // so the page has to absorb it.
        Assert.Equal(
            Lines("web view shows " + Portal, "web view shows " + Portal + "/orders", "web view shows " + Portal),
            Run($"tap {Portal}/orders\nback\nback\n"));
    }

    [Fact]
    public void TestingPurposeShowsASuccessAlert()
    {
        Run("");
        // Run has used up its input, so a fresh reader supplies the alert's OK answer.
        Console.SetIn(new StringReader("OK\n"));
        ((MainPage)Application.Current.MainPage).TestingPurpose("done");
        Assert.EndsWith(Lines("alert: Success: done [OK]"), screen.ToString());
    }

    [Fact]
    public void ControlDelegatesDriveTheWebView()
    {
        // The history then holds the portal and its orders page at index 1; GoBack moves to index
        // 0, so CanGoBack turns false and the refresh prints the portal a second time.
        Run($"tap {Portal}/orders\n");
        var view = Application.Current.MainPage.FindByName<CustomWebViewControl>("CustomViewerWeb");
        Assert.True(view.CanGoBackFunction());
        view.GoBackCommand();
        Assert.False(view.CanGoBackFunction());
        view.RefreshCommand();
        Assert.EndsWith(Lines("web view shows " + Portal, "web view shows " + Portal), screen.ToString());
        var value = view.EvaluateJavascript("6*7");
        // The stub's callback fires before EvaluateJavascript returns, so the wait only bounds a
        // hang.
        Assert.True(value.Wait(1000));
        Assert.Equal("42", value.Result);
    }

    [Fact]
    public void PdfLinkOpensInTheViewerOnceAfterConfirmAndPermission()
    {
        const string pdf = Portal + "/files/a.pdf", confirm = "alert: File Downloading: Are you sure, You want to download this file [OK/Cancel]";
        const string js = "js '" + pdf + "'\n", result = "script result \"" + pdf + "\"";
        // Answers in order: Cancel the first confirm; OK, Deny the permission, OK the error; OK,
        // OK the rationale, Allow, which sends the link to the viewer; the last three scripts show
        // only their results.
        var output = Run(js + "Cancel\n" + js + "OK\nDeny\nOK\n" + js + "OK\nOK\nAllow\njs 'b.pdf'\njs null\njs 6*7\n");
        Assert.Equal(Lines(
            "web view shows " + Portal, confirm, result,
            confirm, "permission: Storage [Allow/Deny]", result, "alert: Error While Downloading: Application don't have enough permission granted [OK]",
            confirm, "alert: Need Location: Gunna need that location [OK]", "permission: Storage [Allow/Deny]", result,
            "browser opens http://drive.google.com/viewerng/viewer?embedded=true&url=" + Uri.EscapeDataString(pdf),
            "script result \"b.pdf\"", "script result null", "script result 42"), output);
    }
}
