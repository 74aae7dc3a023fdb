/*
 * Takes the string result of a JavaScript evaluation in an Android WebView and, when it looks like
 * a PDF link, offers to open it. Each value is first passed to the supplied callback, then
 * stripped of double quotes and checked against the shared DownloadState flags. Once the user
 * confirms, AndroidPermissions runs before any launch, so IsPermissionGranted reflects the current
 * storage permission. Setting IsDataSended after a granted permission stops later values from
 * prompting again.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.Webkit;
using Java.Lang;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xamarin.Forms;
using easytrades.Droid;
using Object = Java.Lang.Object;

class JavascriptCallback : Object, IValueCallback
{
    /// <summary>
    /// Gets every received value unchanged, before any PDF check.
    /// </summary>
    Action<string> _callback;

    public JavascriptCallback(Action<string> callback)
    {
        _callback = callback;
    }

    /// <summary>
    /// Any exception anywhere in this handler is caught by the outer empty catch, so failures end
    /// without notice.
    /// </summary>
    public async void OnReceiveValue(Object Value)
    {
        try
        {
            _callback(Value.ToString());
            string PdfData = "";
            for (int i = 0; i < Value.ToString().Length; i++)
            {
                PdfData += Value.ToString()[i];
            }
            if (PdfData.Contains('"'))
            {
                PdfData = PdfData.Replace('"', ' ').Trim();
            }
            // Only a value containing .pdf and not already handled gets past this check.
            if (PdfData != "null" && PdfData != null && PdfData != "PdfDownload" && PdfData != "\"PdfDownload\"" && DownloadState.IsDataSended == false && PdfData.Contains(".pdf"))
            {
                if (await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("File Downloading", "Are you sure, You want to download this file", "OK", "Cancel"))
                {
                    await AndroidPermissions();
                    if (DownloadState.IsPermissionGranted)
                    {
                        // Set before the awaited launch, so a value arriving meanwhile is skipped.
                        DownloadState.IsDataSended = true;
                        try
                        {
                            // The link is escaped and embedded in the Drive viewer address. If
                            // that cannot be launched or throws, the raw link is opened instead.
                            string GoogleUrl = "http://drive.google.com/viewerng/viewer?embedded=true&url=" + Uri.EscapeDataString(PdfData);
                            if (await Xamarin.Essentials.Launcher.CanOpenAsync(GoogleUrl))
                            {
                                await Xamarin.Essentials.Launcher.OpenAsync(GoogleUrl);
                            }
                            else
                            {
                                Uri uri = new Uri(PdfData);
                                await Xamarin.Essentials.Launcher.OpenAsync(uri);
                            }
                        }
                        catch (global::System.Exception)
                        {
                            Uri uri = new Uri(PdfData);
                            await Xamarin.Essentials.Launcher.OpenAsync(uri);
                        }
                    }
                }
            }
        }
        catch
        {

        }
    }
    /// <summary>
    /// The status is checked, then requested and rechecked when not granted. The flag ends false on
    /// refusal and true otherwise.
    /// </summary>
    public async Task AndroidPermissions()
    {
        var status = await Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync<StoragePermission>();
        if (status != PermissionStatus.Granted)
        {
            if (await Plugin.Permissions.CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Storage))
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Need Location", "Gunna need that location", "OK");
            }

            await Plugin.Permissions.CrossPermissions.Current.RequestPermissionAsync<StoragePermission>();
            status = await Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync<StoragePermission>();
            if (status != PermissionStatus.Granted)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error While Downloading", "Application don't have enough permission granted", "OK");
                DownloadState.IsPermissionGranted = false;
                return;
            }
        }
        DownloadState.IsPermissionGranted = true;
    }
}
