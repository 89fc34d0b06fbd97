/*
 * Code-behind for a page that binds to itself and offers a main action button, a row of topic taps
 * and an expert-contact tap. One flag, GlobalStateService.HidePlans(), drives two things: the
 * constructor rewrites the button label, image and subheading, and Button_Tapped chooses where
 * that button navigates. Both places must stay in step. Each topic handler opens the same detail
 * page with a different AboutMedicareVideos value.
 */
using System;
using calrorix.Components;
using calrorix.Models;
using calrorix.Services;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace calrorix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutMedicarePage : BasePage
	{
        public AboutMedicarePage ()
		{
			InitializeComponent ();
            // XAML bindings on this page resolve against the page's own members, not a separate
            // view model.
            BindingContext = this;

            // Only the true case changes anything; when false, the text and image declared in the
            // XAML stay as they are.
            if (GlobalStateService.HidePlans())
            {
                label.Text = "Request a consultation";
                image.Source = "agent.png";
                subheading.Text = "Watch the following videos for answers to your questions \n about Medicare, or to request additional information.";
            }
        }

        /// <summary>
        /// HidePlans is called again here rather than stored at construction, so the destination
        /// follows the flag's value at tap time.
        /// </summary>
        async void Button_Tapped(object sender, EventArgs e)
        {
            if (GlobalStateService.HidePlans())
            {
                await NavigationService.NavigateToScheduleCall();
            }
            else
            {
                await NavigationService.NavigateToFindPlans();
            }
        }

        async void PrescriptionCoverage_Tapped(object sender, EventArgs e)
        {
            // The topic handlers differ only in the enum value passed, which tells the shared
            // detail page which topic to show.
            await NavigationService.NavigateToAboutMedicareMore(AboutMedicareVideos.PrescriptionCoverage);
        }

        async void DentalVision_Tapped(object sender, EventArgs e)
        {
            await NavigationService.NavigateToAboutMedicareMore(AboutMedicareVideos.DentalVision);
        }

        async void EnrollMedigap_Tapped(object sender, EventArgs e)
        {
            await NavigationService.NavigateToAboutMedicareMore(AboutMedicareVideos.EnrollMedigap);
        }

        async void EnrollMedicareAdvantage_Tapped(object sender, EventArgs e)
        {
            await NavigationService.NavigateToAboutMedicareMore(AboutMedicareVideos.EnrollMedicareAdvantage);
        }

        async void ChangingPlans_Tapped(object sender, EventArgs e)
        {
            await NavigationService.NavigateToAboutMedicareMore(AboutMedicareVideos.ChangingPlans);
        }

        async void TypesOfMedicareAdvantage_Tapped(object sender, EventArgs e)
        {
            await NavigationService.NavigateToAboutMedicareMore(AboutMedicareVideos.TypesOfMedicareAdvantage);
        }

        async void CostsOfMedicareAdvantage_Tapped(object sender, EventArgs e)
        {
            await NavigationService.NavigateToAboutMedicareMore(AboutMedicareVideos.CostsOfMedicareAdvantage);
        }

        async void MedigapAndMedicareAdvantage_Tapped(object sender, EventArgs e)
        {
            await NavigationService.NavigateToAboutMedicareMore(AboutMedicareVideos.MedigapAndMedicareAdvantage);
        }

        void SpeakWithAnExpert_Tapped (object sender, EventArgs e)
        {
            // The popup goes on the Rg.Plugins.Popup stack, not through NavigationService like the
            // other handlers.
            PopupNavigation.Instance.PushAsync(new SpeakWithAnExpertPopup());
        }
    }
}
