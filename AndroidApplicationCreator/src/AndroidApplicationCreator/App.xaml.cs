using Xamarin.Forms;

namespace AndroidApplicationCreator
{
	public partial class App : Application
	{
		public App ()
		{
			// The XAML resources must load before the first page is built.
			InitializeComponent();

			MainPage = new MainPage();
		}

		protected override void OnStart ()
		{
			// Handle when your app starts
		}

		protected override void OnSleep ()
		{
			// Handle when your app sleeps
		}

		protected override void OnResume ()
		{
			// Handle when your app resumes
		}
	}
}
