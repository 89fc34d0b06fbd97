using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using calrorix.Mobile;

namespace calrorix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutMedicarePage : BasePage
    {
        public AboutMedicarePage() : base()
        {
            // Builds the page from its compiled markup; named elements are null before this call.
            InitializeComponent();
        }
    }
}
