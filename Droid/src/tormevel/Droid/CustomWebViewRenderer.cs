/*
 * Android renderer that, once a CustomWebViewControl is attached, points its refresh, back,
 * can-go-back and script delegates at the native web view, so shared code steers the browser
 * through them; script results come back asynchronously through a callback.
 */
using System.Threading.Tasks;
using Android.Content;
using CustomWebView;
using tormevel.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CustomWebViewControl), typeof(CustomWebViewRenderer))]

namespace tormevel.Droid
{
	/// <summary>
	/// Fills the control's delegates from the native web view.
	/// </summary>
	public class CustomWebViewRenderer : WebViewRenderer
	{
		public CustomWebViewRenderer(Context context) : base(context)
		{
		}

		protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
		{
			base.OnElementChanged(e);

			if (e.NewElement is CustomWebViewControl webView)
			{
				webView.RefreshCommand = Control.Reload;
				webView.GoBackCommand = Control.GoBack;
				webView.CanGoBackFunction = Control.CanGoBack;
				webView.EvaluateJavascript = script =>
				{
					var result = new TaskCompletionSource<string>();
					// The task completes only through the SetResult handed to JavascriptCallback,
					// so a callback that never fires leaves the caller's task pending.
					Control.EvaluateJavascript(script, new JavascriptCallback(result.SetResult));
					return result.Task;
				};
			}
		}
	}
}
