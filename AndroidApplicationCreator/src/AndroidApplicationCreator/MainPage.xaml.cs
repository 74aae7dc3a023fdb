/*
 * Hosts a web view named CustomViewerWeb whose back button first steps back through its history,
 * and shows a simple alert when asked.
 */
using Xamarin.Forms;

namespace AndroidApplicationCreator
{
	public partial class MainPage : ContentPage
	{
		public MainPage()
		{
			InitializeComponent();
		}

		protected override bool OnBackButtonPressed()
		{
			base.OnBackButtonPressed();

			if (CustomViewerWeb.CanGoBack)
			{
				CustomViewerWeb.GoBack();
			}
			else
			{
				base.OnBackButtonPressed();
			}

			// Returning true marks the back press as handled in both branches.
			return true;
		}

		public async void TestingPurpose(string msg)
		{
			await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Success", msg, "OK");
		}
	}
}
