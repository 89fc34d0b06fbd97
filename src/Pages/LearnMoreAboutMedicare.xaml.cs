/*
 * Click handlers each await NavigationService.NavigateToPlanIntro with a different IntroVideos
 * value, so the page holds no state and only chooses which plan introduction opens.
 */
using calrorix.Models;
using calrorix.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace calrorix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LearnMoreAboutMedicarePage : BasePage
    {
        public LearnMoreAboutMedicarePage()
        {
            // Builds the XAML-declared view; the private handlers below are attached only from
            // that markup.
            InitializeComponent();
        }

        /// <summary>
        /// async void fits the EventHandler signature, so callers cannot await navigation.
        /// </summary>
        private async void NewToMedicare_Clicked(object sender, EventArgs e)
        {
            await NavigationService.NavigateToPlanIntro(IntroVideos.New);
        }

        private async void MedicareAdvantage_Clicked(object sender, EventArgs e)
        {
            await NavigationService.NavigateToPlanIntro(IntroVideos.MedicareAdvantage);
        }

        private async void MedicareSupplement_Clicked(object sender, EventArgs e)
        {
            await NavigationService.NavigateToPlanIntro(IntroVideos.MedicareSupplement);
        }

        private async void OriginalMedicare_Clicked(object sender, EventArgs e)
        {
            await NavigationService.NavigateToPlanIntro(IntroVideos.OriginalMedicare);
        }
    }
}
