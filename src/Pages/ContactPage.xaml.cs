/*
 * Validates the name, phone and email typed into the page, stores them in the global state and
 * asks the Hubspot service to send a speak-with-expert request. A success popup is then shown for
 * five seconds before the page moves to the final page and pops one page.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;
using RestSharp;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using calrorix.Components;
using Xamarin.Essentials;
using calrorix.Models;
using Xamarin.Forms;
using calrorix.Services;

namespace calrorix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactPage : BasePage
    {
        /// <summary>
        /// Each page instance builds its own service over a new HubspotRepository.
        /// </summary>
        private readonly HubspotService HubspotService = new HubspotService(new HubspotRepository());

        public ContactPage()
        {
        InitializeComponent();
        }

        /// <summary>
        /// Checks run in order (first name, phone, email) and stop at the first failure, so only
        /// one message is shown; the email result is returned whether it passes or fails.
        /// </summary>
        private ValidationResult GetValidationResult()
        {
            ValidationResult validation = ValidationService.ValidateFirstName(name.Text);
            if (!validation.Success)
                return validation;

            validation = ValidationService.ValidatePhone(phone.Text);
            if (!validation.Success)
                return validation;

            validation = ValidationService.ValidateEmail(email.Text);
            return validation;
        }
        private async void Submit_Clicked(object sender, EventArgs e)
        {
            ValidationResult result = GetValidationResult();
            
            if (!result.Success) {
                await DisplayAlert("Information Required", result.Message, "OK");
            } else {
                GlobalStateService.SetName(name.Text);
                GlobalStateService.SetPhone(phone.Text);
                GlobalStateService.SetEmail(email.Text);

                HubspotService.SendSpeakWithExpert();

                await PopupNavigation.Instance.PushAsync(new SuccessPopup(), false);
                // Keeps the popup visible for 5000 ms before navigation starts.
                await Task.Delay(5000);

                await NavigationService.NavigateToFinalPage();
                NavigationService.PopOne();
            }
        }
    }
}
