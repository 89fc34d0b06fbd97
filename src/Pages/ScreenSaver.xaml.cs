/*
 * Shows a full-screen screensaver video with no navigation bar, playing it while the page is
 * visible and pausing it when hidden; a button tap navigates to the welcome page.
 */
using calrorix.Models;
using calrorix.Services;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace calrorix.Pages
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScreenSaverPage : ContentPage
	{
		public ScreenSaverPage()
		{
			InitializeComponent ();

            String fileName = OtherVideos.ScreenSaver;
            // iOS gets the file name under a "Videos/" folder; other platforms use the bare name.
            source.Path = (Device.RuntimePlatform == Device.iOS) ? "Videos/"+ fileName : fileName;
            
			NavigationPage.SetHasNavigationBar(this, false);
		}

		async void Button_Clicked(object sender,System.EventArgs e)
		{

            await NavigationService.NavigateToWelcome();
		}


		protected override void OnAppearing()
		{
			// A finished video is rewound to zero so Play restarts it instead of staying at the
			// end.
			if (player.Duration == player.Position)
			{
				player.Position = new TimeSpan();
			}

			player.Play();

			base.OnAppearing();
		}


		protected override void OnDisappearing()
		{
			// Pausing keeps the video from playing behind other pages.
			player.Pause();
			base.OnDisappearing ();
		}
	}
}
