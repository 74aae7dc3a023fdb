// Stand-in for Xamarin.Essentials.Launcher: the device's browser, which opens absolute http(s) addresses.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static Task<bool> CanOpenAsync(string uri) =>
            Task.FromResult(Uri.TryCreate(uri, UriKind.Absolute, out var address) && (address.Scheme == Uri.UriSchemeHttp || address.Scheme == Uri.UriSchemeHttps));

        public static Task OpenAsync(string uri) => OpenAsync(new Uri(uri));

        public static Task OpenAsync(Uri uri)
        {
            // Only prints the address, where Xamarin.Essentials hands it to the system to open.
            Console.WriteLine("browser opens " + uri);
            return Task.CompletedTask;
        }
    }
}
