/*
 * Collects a phone number and email before plans are shown. The button handler validates phone,
 * then email, and stops on the first failure. Once both pass, it stores both values in global
 * state, closes this popup and sends a plans-search event through the HubSpot service.
 */
using calrorix.Models;
using calrorix.Services;
using Rg.Plugins.Popup.Enums;
using System;
using Xamarin.Forms;

namespace calrorix.Components
{
    public partial class PlanPopup
    {
        public string FirstName { get; set; }
        /// <summary>
        /// FirstName must not be null; " Ann " gives "Hi Ann,".
        /// </summary>
        public string FirstLine => "Hi " + FirstName.Trim() + ",";

        HubspotService HubspotService = new HubspotService(new calrorix.Services.HubspotRepository());

        public PlanPopup(string firstName)
        {
            FirstName = firstName;
            InitializeComponent();
            // Tapping outside the popup does not close it.
            CloseWhenBackgroundIsClicked = false;
            // XAML bindings such as FirstLine resolve against this popup's own properties.
            BindingContext = this;
        }

        ValidationResult GetValidationResult()
        {
            var result = calrorix.Services.ValidationService.ValidatePhone(phone.Text);
            // Only the phone error is shown when both fields are invalid.
            if (!result.Success) return result;

            result = calrorix.Services.ValidationService.ValidateEmail(email.Text);

            return result;
        }

        async void SeePlans_Clicked(object sender, EventArgs e)
        {
            var result = GetValidationResult();
            if (!result.Success)
            {
                await DisplayAlert("Information Required", result.Message, "OK");
                return;
            }

            // These values are stored only after both checks pass.
            calrorix.Services.GlobalStateService.SetPhone(phone.Text);
            calrorix.Services.GlobalStateService.SetEmail(email.Text);

            calrorix.Services.NavigationService.PopOne();
            // The event is sent after the popup closes, and it is not awaited.
            HubspotService.SendSearchForPlans();
        }

        protected override void OnAppearingAnimationBegin()
        {
            base.OnAppearingAnimationBegin();
        }
    }
}
