/*
 * Base content page whose constructor hides the NavigationPage bar on every derived page.
 */
using Xamarin.Forms;

namespace calrorix.Pages
{
    public abstract class BasePage : ContentPage
    {
        public BasePage()
        {
            NavigationPage.SetHasNavigationBar(this, false);
        }
    }
}
