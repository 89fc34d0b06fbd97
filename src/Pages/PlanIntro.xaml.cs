/*
 * Shows an intro video that plays only while the page is visible, with two buttons that navigate
 * elsewhere. The constructor resolves the video path and picks the second button's label;
 * OnAppearing starts the player and OnDisappearing stops it. GlobalStateService.HidePlans() is
 * checked both for the label and again at click time to choose the second button's destination.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using calrorix.Components;
using calrorix.Services;
using System.Net.NetworkInformation;

namespace calrorix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlanIntroPage : BasePage
    {
        public PlanIntroPage(string video)
        {
            InitializeComponent();

            // On iOS the name gets a "Videos/" prefix, so "intro.mp4" becomes "Videos/intro.mp4";
            // other platforms use it unchanged.
            source.Path = Device.RuntimePlatform == Device.iOS ? "Videos/" + video : video;

            BindingContext = This;

            if (GlobalStateService.HidePlans())
            {
                secondButton.Text = "Request a consultation";
            }
        }

        #region Video

        void InitializeVideo()
        {
            player.Play();
        }

        #endregion

        #region Event listeners

        protected override void OnAppearing()
        {
            // Runs on every appearance, so returning to the page restarts playback.
            InitializeVideo();
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            player.Stop();
            base.OnDisappearing();
        }

        #endregion

        #region UI events

        async void LearnMore_Clicked(System.Object sender, System.EventArgs e)
        {
            await NavigationService.NavigateToAboutMedicarePage();
        }

        async void SecondButton_Clicked(System.Object sender, System.EventArgs e)
        {
            // Re-read at click time, not taken from the constructor's check.
            if (GlobalStateService.HidePlans())
            {
                await NavigationService.NavigateToScheduleCall();
            }
            else
            {
                await NavigationService.NavigateToFindPlans();
            }
        }

        #endregion
    }
}
