/*
 * Drives a form page that collects a first name, zip code and birth year. The constructor fills
 * the year picker. Continue_Clicked validates the fields in order and shows the first failure in
 * an alert; otherwise it stores the values in GlobalStateService and navigates to plans with the
 * name and zip. A tap handler opens a popup.
 */
using calrorix.Components;
using calrorix.Models;
using calrorix.Services;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace calrorix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FindPlansPage : BasePage
    {
        public FindPlansPage()
        {
            InitializeComponent();
            SetupYearPicker();
        }

        public void SetupYearPicker()
        {
            List<int> yearsOlderThan40From1910 = GetYearsOlderThan40From1910();

            year.ItemsSource = yearsOlderThan40From1910;
        }

        /// <summary>
        /// Counts down from the current year minus 40 to 1910 inclusive, so the newest year comes
        /// first; the list is empty if the current year minus 40 is below 1910.
        /// </summary>
        public List<int> GetYearsOlderThan40From1910()
        {
            var list = new List<int>();

            var from = DateTime.Now.Year - 40;
            while (from >= 1910)
            {
                list.Add(from);
                from--;
            }
            return list;
        }

        /// <summary>
        /// Returns the first failing result, so later fields go unchecked once one fails; the
        /// birth-year result is returned whether or not it succeeded.
        /// </summary>
        ValidationResult GetValidationResult()
        {
            var validateFirstName = ValidationService.ValidateFirstName(name.Text);
            if (!validateFirstName.Success) return validateFirstName;

            var validateZip = ValidationService.ValidateZipcode(zipcode.Text);
            if (!validateZip.Success) return validateZip;

            var validateYearOfBirth = ValidationService.ValidateBirthYear(year.SelectedItem);
            return validateYearOfBirth;
        }

        async void Continue_Clicked(object sender, EventArgs e)
        {
            // Validate the form first
            var result = GetValidationResult();

            if (!result.Success)
            {
                await DisplayAlert("Information Required", result.Message, "OK");
            }
            else
            {
                // Store user input in state
                GlobalStateService.SetName(name.Text);
                GlobalStateService.SetZipCode(zipcode.Text);
                GlobalStateService.SetBirthYear(year.SelectedItem.ToString());
                
                // Navigate to the plans page
                await NavigationService.NavigateToPlans(name.Text, zipcode.Text);
            }
        }

        void SpeakWithAnExpert_Tapped(object sender, EventArgs e)
        {
            var popup = new SpeakWithAnExpertPopup();
            // PushAsync is not awaited, so the handler returns before the popup finishes opening.
            Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(popup);
        }
    }
}
