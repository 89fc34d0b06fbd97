/*
 * Shows a closing page that, once built, waits five seconds and then calls NavigationService.Done.
 */
using System;
using System.Threading.Tasks;
using calrorix.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace calrorix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FinalPage : BasePage
    {
        public FinalPage()
        {
            InitializeComponent();
            // Not awaited, so construction finishes at once while the delay runs.
            PrepareToExit();
        }
        private async void PrepareToExit()
        {
            await Task.Delay(5000);
            await NavigationService.Done();
        }
    }
}
