/*
 * Launcher activity that starts Xamarin.Forms and then loads the shared App; Forms.Init has to run
 * before LoadApplication.
 */
using Android.App;
using Android.OS;
using AndroidApplicationCreator;
using Xamarin.Forms.Platform.Android;

namespace tormevel.Droid
{
	[Activity(MainLauncher = true)]
	public class MainActivity : FormsAppCompatActivity
	{
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
			LoadApplication(new App());
		}
	}
}
