/*
 * A popup page whose layout is defined entirely in its XAML.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace calrorix.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SuccessPopup : PopupPage
    {
        public SuccessPopup()
        {
            InitializeComponent();
        }
    }
}
