// Stand-in for Xamarin.Forms' Android platform: Forms.Init, renderer registration, the activity that
// loads the application, and the plain web view renderer, on the stand-in device's console.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using AWebView = Android.Webkit.WebView;

[assembly: ExportRenderer(typeof(WebView), typeof(WebViewRenderer))]

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
    }

    public static class Forms
    {
        static bool alertsShown;

        public static void Init(Context activity, Bundle bundle)
        {
            Device.PlatformServices = DispatchProxy.Create<IPlatformServices, PlatformServices>();
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            if (alertsShown) return;
            alertsShown = true;
            MessagingCenter.Subscribe<Page, AlertArguments>(typeof(Forms), Page.AlertSignalName, (page, alert) =>
            {
                var buttons = string.Join("/", new[] { alert.Accept, alert.Cancel }.Where(button => button != null));
                // Alerts go to the console and the answer is read from standard input, where
                // Xamarin.Forms shows a native dialog; only an answer equal to the accept text
                // counts as accepted.
                Console.WriteLine($"alert: {alert.Title}: {alert.Message} [{buttons}]");
                alert.SetResult(Console.ReadLine() == alert.Accept);
            });
        }
    }

    class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>The device's services: the browser, a main thread that runs calls at once, the loaded assemblies.</summary>
    public class PlatformServices : DispatchProxy
    {
        protected override object Invoke(MethodInfo method, object[] args)
        {
            switch (method.Name)
            {
                case nameof(IPlatformServices.OpenUriAction):
                    Xamarin.Essentials.Launcher.OpenAsync((Uri)args[0]);
                    return null;
                case nameof(IPlatformServices.BeginInvokeOnMainThread):
                    ((Action)args[0])();
                    return null;
                case nameof(IPlatformServices.GetAssemblies):
                    return AppDomain.CurrentDomain.GetAssemblies();
                case "get_" + nameof(IPlatformServices.RuntimePlatform):
                    return Device.Android;
            }
            var type = method.ReturnType;
            // Any other member gives its type's default, null or zero, instead of a real service.
            return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement>(TElement oldElement, TElement newElement) : EventArgs where TElement : Element
    {
        public TElement OldElement { get; } = oldElement;
        public TElement NewElement { get; } = newElement;
    }

    public class FormsAppCompatActivity : Activity
    {
        public List<WebViewRenderer> Renderers { get; } = new List<WebViewRenderer>();

        protected void LoadApplication(Application application)
        {
            application.MainPage.IsPlatformEnabled = true;
            // Only descendants with a registered web view renderer get one and nothing is drawn,
            // unlike Xamarin.Forms, which renders the whole page.
            foreach (var element in application.MainPage.Descendants())
            {
                var renderer = Registrar.Registered.GetHandlerForObject<WebViewRenderer>(element, this);
                if (renderer == null) continue;
                renderer.SetElement((WebView)element);
                Renderers.Add(renderer);
            }
        }

        public override void OnBackPressed()
        {
            if (!Application.Current.MainPage.SendBackButtonPressed()) base.OnBackPressed();
        }
    }

    public class WebViewRenderer : IRegisterable
    {
        public WebViewRenderer(Context context) { }

        public WebView Element { get; private set; }
        public AWebView Control { get; } = new AWebView();

        public void SetElement(WebView element)
        {
            var oldElement = Element;
            Element = element;
            OnElementChanged(new ElementChangedEventArgs<WebView>(oldElement, element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            var controller = (IWebViewController)e.NewElement;
            Control.PageFinished = url => controller.CanGoBack = Control.CanGoBack();
            Control.ShouldOverrideUrlLoading = url =>
            {
                var args = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, new UrlWebViewSource { Url = url }, url);
                controller.SendNavigating(args);
                return args.Cancel;
            };
            e.NewElement.GoBackRequested += (sender, args) => Control.GoBack();
            if (e.NewElement.Source is UrlWebViewSource source) Control.LoadUrl(source.Url);
        }
    }
}
