/*
 * Sends each tap on the welcome screen to a navigation target or popup. The second button's
 * destination depends on a global flag: it schedules a call when plans are hidden and finds plans
 * otherwise.
 */
using calrorix.Services;
using calrorix.Components;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace calrorix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WelcomePage : BasePage
    {
        public WelcomePage()
        {
            InitializeComponent();
            // Binding to the page itself makes XAML bindings resolve against this page's own
            // members.
            BindingContext = this;
        }

        async void LearnMore_Tapped(object sender, EventArgs e)
        {
            await NavigationService.NavigateToLearnMoreAboutMedicarePage();
        }

        async void SecondButton_Tapped(object sender, EventArgs e)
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

        void SpeakWithAnExpert_Tapped(object sender, EventArgs e)
        {
            // The push is not awaited, so the handler returns before the popup finishes opening.
            PopupNavigation.Instance.PushAsync(new SpeakWithAnExpertPopup());
        }
    }
}
