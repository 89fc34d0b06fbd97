// Stand-in for Rg.Plugins.Popup's PopupPage (the package is not served here): a page shown over the current
// one, with only the members calrorix uses.
using System.Threading.Tasks;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public bool CloseWhenBackgroundIsClicked { get; set; } = true;

        public ScaleAnimation Animation { get; set; }

        protected virtual void OnAppearingAnimationBegin()
        {
        }

        internal void SendAppearingAnimationBegin() => OnAppearingAnimationBegin();

        /// <summary>
        /// A tap on the background around the popup, as the platform reports it.
        /// </summary>
        public async Task SendBackgroundClicked()
        {
            if (CloseWhenBackgroundIsClicked)
                await PopupNavigation.Instance.PopAsync();
        }
    }
}
