/*
 * Plays the video given at construction, starting it each time the page appears and stopping it
 * when the page leaves. The second button's label and its navigation target both follow
 * GlobalStateService.HidePlans(), so the consultation label leads to scheduling a call.
 */
using System;
using calrorix.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace calrorix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutMedicareMorePage : BasePage
    {
        readonly bool isFirstVideos;

        public AboutMedicareMorePage(string video)
        {
            InitializeComponent();
            // On iOS the file is looked up under a Videos/ folder; other platforms use the name as
            // passed.
            source.Path = Device.RuntimePlatform == Device.iOS ? "Videos/" + video : video;
            BindingContext = This;

            if(GlobalStateService.HidePlans())
            {
                secondButton.Text = "Request a consultation";
            }
        }

        private void InitializeVideo()
        {
            player.Play();
        }

        protected override void OnAppearing()
        {
            InitializeVideo();
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            player.Stop();
            base.OnDisappearing();
        }

        async void LearnMore_Clicked(object sender, EventArgs e)
        {
            await NavigationService.NavigateToAboutMedicarePage();
        }

        async void SecondButton_Clicked(object sender, EventArgs e)
        {
            // Same check as the constructor, so the action matches the label shown.
            if(GlobalStateService.HidePlans())
            {
                await NavigationService.NavigateToScheduleCall();
            }
            else
            {
                await NavigationService.NavigateToFindPlans();
            }
        }
    }
}
