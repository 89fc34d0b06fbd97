/*
 * A popup page that closes when its background is tapped or when its exit button calls the shared
 * navigation service to pop one page.
 */
using Rg.Plugins.Popup.Pages;
using calrorix.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace calrorix.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LocationPopup : PopupPage
    {
        public LocationPopup()
        {
            InitializeComponent();
            // Tapping outside the popup content dismisses it.
            CloseWhenBackgroundIsClicked = true;
        }

        protected override void OnAppearingAnimationBegin()
        {
            base.OnAppearingAnimationBegin();
        }

        private void Exit_Clicked(object sender, EventArgs e)
        {

            Exit();
        }

        private void Exit()
        {
            // Only one page is popped, so the exit closes this popup only while it is the topmost
            // page.
            NavigationService.PopOne();
        }
    }
}
