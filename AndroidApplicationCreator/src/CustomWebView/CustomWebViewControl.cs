/*
 * Wraps the Xamarin.Forms WebView so that links outside one fixed address prefix open in the
 * system browser instead of in the view. The constructor subscribes to Navigating, so each
 * navigation request is checked against the prefix and, when it falls outside, is cancelled and
 * handed to the OS. Four bindable properties expose refresh, back, can-go-back and
 * script-evaluation delegates, which flow outward to any bound source.
 */
using System;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace CustomWebView
{
    public class CustomWebViewControl: WebView
    {
        #region CONSTRUCTOR
        
        public CustomWebViewControl()
        {
            Navigating += OnNavigating;
            
        }
        
        private void OnNavigating(object sender, WebNavigatingEventArgs e)
        {
            var url = e.Url;

            if (IsExternalUrl(url))
            {
                e.Cancel = true; // Don't try internally
                Device.OpenUri(new Uri(url)); // Delegate to OS
            }
        }

        /// <summary>
        /// A case-sensitive prefix test on the raw URL, so the scheme and host must match exactly.
        /// </summary>
        private bool IsExternalUrl(string url)
        {
            // Check whether the url belongs to the app's domain or not
            return !url.StartsWith("https://app.portal.example");
        }
        
        #endregion

        #region BINDABLE PROPERTIES

        /// <summary>
        /// With OneWayToSource, a delegate assigned on the control is pushed to the bound property
        /// and never read from it, so bindings receive these callables rather than supply them.
        /// </summary>
        public static BindableProperty RefreshCommandProperty = BindableProperty.Create(nameof(RefreshCommand), typeof(Action), typeof(CustomWebViewControl),
            defaultBindingMode: BindingMode.OneWayToSource);

        public static BindableProperty GoBackCommandProperty = BindableProperty.Create(nameof(GoBackCommand), typeof(Action), typeof(CustomWebViewControl),
            defaultBindingMode: BindingMode.OneWayToSource);

        public static BindableProperty CanGoBackFunctionProperty = BindableProperty.Create(nameof(CanGoBackFunction), typeof(Func<bool>), typeof(CustomWebViewControl),
            defaultBindingMode: BindingMode.OneWayToSource);

        public static BindableProperty EvaluateJavascriptProperty = BindableProperty.Create(nameof(EvaluateJavascript), typeof(Func<string, Task<string>>), typeof(CustomWebViewControl),
            defaultBindingMode: BindingMode.OneWayToSource);

        public Action RefreshCommand
        {
            get => (Action)GetValue(RefreshCommandProperty);
            set => SetValue(RefreshCommandProperty, value);
        }

        public Action GoBackCommand
        {
            get => (Action)GetValue(GoBackCommandProperty);
            set => SetValue(GoBackCommandProperty, value);
        }

        public Func<bool> CanGoBackFunction
        {
            get => (Func<bool>)GetValue(CanGoBackFunctionProperty);
            set => SetValue(CanGoBackFunctionProperty, value);
        }

        public Func<string, Task<string>> EvaluateJavascript
        {
            get => (Func<string, Task<string>>)GetValue(EvaluateJavascriptProperty);
            set => SetValue(EvaluateJavascriptProperty, value);
        }


        #endregion
    }
}
