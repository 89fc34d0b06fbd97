/*
 * Shows a navigation bar with a home icon tinted in the app's primary color; pressing home calls
 * NavigationService.Done.
 */
using calrorix.Services;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace calrorix.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomNavBar : ContentView
    {
        public CustomNavBar()
        {
            // Must run first, because it builds the icon element that the next lines set up.
            InitializeComponent();
            this.icon.ResourceId = "calrorix.SVG.home.svg";
            this.icon.SetColor((string)Application.Current.Resources["primaryColor"]);
        }
        private void OnHomeButtonPressed(object sender, EventArgs e)
        {
            NavigationService.Done();
        }

    }
}
