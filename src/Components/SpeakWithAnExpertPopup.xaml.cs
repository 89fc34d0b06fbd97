/*
 * Popup page offering a call with an expert; its request button calls NavigationService.PopAll,
 * then awaits navigation to call scheduling.
 */
using calrorix.Services;
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace calrorix.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SpeakWithAnExpertPopup : PopupPage
    {
        public SpeakWithAnExpertPopup()
        {
            InitializeComponent();
        }
        protected override void OnAppearingAnimationBegin()

        {
            
            base.OnAppearingAnimationBegin();
        }

        async void RequestACall_Clicked(object sender, EventArgs e)
        {
            // PopAll is not awaited, so the scheduling navigation starts as soon as this call
            // returns.
            NavigationService.PopAll();
            await NavigationService.NavigateToScheduleCall();
        }
    }
}
