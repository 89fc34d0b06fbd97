/*
 * Builds a page of plan quotes for a zip code. The constructor creates the quote and HubSpot
 * services and starts fetching quotes. GetQuotes then either shows a message or adds one card per
 * quote, up to ten. Initialize puts each card together from the helpers LogoAndStars, Stars,
 * PriceAndButton and the two section builders. Each card's button runs RequestMoreInformation,
 * which reports the plan name, shows a success popup, waits five seconds and then navigates on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using calrorix.Components;
using calrorix.Models;
using calrorix.Services;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace calrorix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlansPage : BasePage
    {
        // Public Fields
        public QuoteService QuoteService;
        /// <summary>
        /// Both services are created in the constructor and are used later by GetQuotes and
        /// RequestMoreInformation.
        /// </summary>
        public HubspotService HubspotService;

        public PlansPage(String zipcode)
        {

            // Each service is built over its own concrete repository, so the page is tied to those
            // implementations.
            QuoteService = new QuoteService(new CSGAPIRepository());
            HubspotService = new HubspotService(new HubspotRepository());

            // Not awaited, so the constructor goes on while quotes load. Cards are added to the
            // page whenever the fetch completes.
            GetQuotes(zipcode);
            InitializeComponent();
        }

        // Private Methods
        private async void GetQuotes(String zipcode)
        {
            // The service result has three outcomes. Null means the fetch failed, an empty list
            // means no plans were found, and any other list is rendered.
            List<Quote> quotes = await QuoteService.GetQuotes(zipcode);

            // A null result is reported to the user as missing internet access, and no cards are
            // built.
            if (quotes == null)
            {
                this.noPlansLabel.Text = "Internet access couldn't be found on this device.";
                this.noPlansLabel.IsVisible = true;

                return;
            }

            if (quotes.Count > 0)
            {
                // Only the first ten quotes, in the order the service returned them, become cards.
                // Each Initialize call appends one frame to container.
                quotes.Take(10).ToList().ForEach(q => Initialize(q));
            }
            else
            {
                // The configured phone number string is turned into a long so the numeric format
                // below can group its digits. Convert.ToInt64 throws FormatException on a
                // non-numeric string.
                long phoneNumber = Convert.ToInt64(((App)Application.Current).Configuration.ExpertPhoneNumber);
                // The format pattern fills digits from the right. For example, 5551234567 becomes
                // (555) 123-4567.
                String formatted = String.Format("{0:(###) ###-####}", phoneNumber);

                this.noPlansLabel.Text = "We may have plans available that aren’t displayed. Please call " + formatted + " to learn more.";
                this.noPlansLabel.IsVisible = true;
            }

        }

        /// <summary>
        /// Builds one plan card. A shadowed frame holds a padded stack with the plan name, a
        /// wrapping row of logo/stars and price/button, a divider, and a row with the cost figures
        /// and the coverage icons.
        /// </summary>
        public void Initialize(Quote quote)
        {
            Frame planFrame = new Frame
            {
                HasShadow = true,
                Margin = (Thickness)Application.Current.Resources["plansInnerMargin"],
                CornerRadius = 10,
                Padding = 0
            };

            // The frame is attached to the page first and filled afterwards. Its contents are set
            // through references, so the order does not change the result.
            this.container.Children.Add(planFrame);

            StackLayout planFrameContainer = new StackLayout();

            planFrame.Content = planFrameContainer;

            var wrapper = new StackLayout
            {
                Padding = (int)Application.Current.Resources["plansPadding"]
            };

            planFrameContainer.Children.Add(wrapper);

            Label header = new Label
            {
                FontSize = (int)Application.Current.Resources["nav"],
                FontAttributes = FontAttributes.Bold,
                Text = quote.PlanName
            };

            wrapper.Children.Add(header);

            // With Wrap set, the logo block and the price block sit side by side when there is
            // room and stack when there is not.
            FlexLayout logoPlanAction = new FlexLayout
            {
                Wrap = FlexWrap.Wrap,
                Direction = FlexDirection.Row,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                JustifyContent = FlexJustify.SpaceEvenly,
                AlignItems = FlexAlignItems.Center,
                Padding = new Thickness(0)
            };

            logoPlanAction.Children.Add(this.LogoAndStars(quote));
            logoPlanAction.Children.Add(this.PriceAndButton(quote));

            wrapper.Children.Add(logoPlanAction);

            BoxView divider = new BoxView
            {
                Color = Color.Gray,
                HeightRequest = 1,
                Margin = new Thickness(0, 20)
            };

            wrapper.Children.Add(divider);

            FlexLayout planInfoAndDiscountFlexContainer = new FlexLayout
            {
                Wrap = FlexWrap.Wrap,
                Direction = FlexDirection.Row,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                JustifyContent = FlexJustify.SpaceEvenly,
                AlignItems = FlexAlignItems.Center,
                Padding = new Thickness(0)
            };

            StackLayout upperContainer = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 5, 0, 20),
                Padding = new Thickness(0)
            };

            StackLayout lowerContainer = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 5, 0, 20),
                Padding = new Thickness(0)
            };


            // Cost values are shown exactly as the quote strings hold them, with no formatting
            // here.
            upperContainer.Children.Add(GetSectionTypeOne("MOOP", quote.InNetworkMaxOutOfPocket));
            upperContainer.Children.Add(GetSectionTypeOne("PCP Copay", quote.PCPCopay));
            // Each coverage flag becomes a labelled check or cross icon. Dental, vision, hearing
            // and Rx appear in one horizontal row.
            lowerContainer.Children.Add(GetSectionTypeTwo("Dental", quote.IsDentalAvailable));
            lowerContainer.Children.Add(GetSectionTypeTwo("Vision", quote.IsVisionAvaiable));
            lowerContainer.Children.Add(GetSectionTypeTwo("Hearing", quote.IsHearingAvailable));
            lowerContainer.Children.Add(GetSectionTypeTwo("Rx", quote.IsRxAvailable));

            planInfoAndDiscountFlexContainer.Children.Add(upperContainer);
            planInfoAndDiscountFlexContainer.Children.Add(lowerContainer);

            wrapper.Children.Add(planInfoAndDiscountFlexContainer);


            // Reveals the list area once at least one card exists. For the null and empty outcomes
            // it stays in whatever state the XAML gives it.
            this.bigContainer.IsVisible = true;
        }

        /// <summary>
        /// Returns a centred column of three bold labels: the fixed "In Network" caption, the given
        /// title, and the amount in a larger font.
        /// </summary>
        public StackLayout GetSectionTypeOne(String text, String amount)
        {
            var wrapper = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Spacing = 0,
                Margin = (Thickness)Application.Current.Resources["plansSectionOneMargin"]
            };

            Label label = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                FontSize = (int)Application.Current.Resources["field"],
                FontAttributes = FontAttributes.Bold,
                Text = "In Network"
            };

            Label typeLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                FontSize = (int)Application.Current.Resources["field"],
                FontAttributes = FontAttributes.Bold,
                Text = text
            };

            // The margin resource is read as an int and converts implicitly to a uniform
            // Thickness, the same on all four sides.
            Label amountLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                FontSize = (int)Application.Current.Resources["midtitle"],
                FontAttributes = FontAttributes.Bold,
                Margin = (int)Application.Current.Resources["plansSectionOnePriceMargin"],
                Text = amount
            };

            wrapper.Children.Add(label);
            wrapper.Children.Add(typeLabel);
            wrapper.Children.Add(amountLabel);

            return wrapper;
        }

        /// <summary>
        /// Returns the title above a checkcircle.png icon when the flag is true, or above x.png
        /// when it is false.
        /// </summary>
        public StackLayout GetSectionTypeTwo(String title, Boolean has)
        {
            StackLayout wrapper = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Margin = (Thickness)Application.Current.Resources["plansIconSpacing"]
            };

            Label typeLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                FontSize = (int)Application.Current.Resources["field"],
                FontAttributes = FontAttributes.Bold,
                Text = title
            };

            // Width and height both come from the plansIcon resource, so the icon is square.
            Image check = new Image
            {
                WidthRequest = (int)Application.Current.Resources["plansIcon"],
                HeightRequest = (int)Application.Current.Resources["plansIcon"],
                Source = has ? "checkcircle.png" : "x.png"
            };

            wrapper.Children.Add(typeLabel);
            wrapper.Children.Add(check);

            return wrapper;
        }


        /// <summary>
        /// Stacks the quote's SVG logo, at a fixed 250 by 100 request, above the star row built by
        /// Stars.
        /// </summary>
        public StackLayout LogoAndStars(Quote quote)
        {

            StackLayout wrapper = new StackLayout
            {
                Padding = 0,
                Spacing = 0,
                VerticalOptions = LayoutOptions.Start
            };

            SVG svgIcon = new SVG
            {
                ResourceId = quote.Logo,
                WidthRequest = 250,
                HeightRequest = 100,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
            };

            wrapper.Children.Add(svgIcon);

            StackLayout starsContainer = Stars(quote);

            wrapper.Children.Add(starsContainer);

            return wrapper;
        }

        /// <summary>
        /// Shows the monthly rate text as supplied, followed by "/mo", above a button that requests
        /// more information for this quote.
        /// </summary>
        public StackLayout PriceAndButton(Quote quote)
        {

            // Wrapper Container
            StackLayout wrapper = new StackLayout
            {
                HorizontalOptions = LayoutOptions.EndAndExpand
            };

            StackLayout priceWrapper = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center
            };

            Label price = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = (int)Application.Current.Resources["price"],
                Text = quote.MonthlyRateValue,
                VerticalTextAlignment = TextAlignment.Center
            };

            Label month = new Label
            {
                FontSize = (int)Application.Current.Resources["midtitle"],
                Margin = new Thickness(0, 10, 0, 0),
                Text = "/mo"
            };

            priceWrapper.Children.Add(price);
            priceWrapper.Children.Add(month);

            var moreInfoButton = new Button
            {
                BackgroundColor = Color.FromHex((string)Application.Current.Resources["primaryColor"]),
                TextColor = Color.White,
                Text = "Request more info",
                CornerRadius = 30,
                Padding = new Thickness(40, 20),
                FontSize = (int)Application.Current.Resources["field"]

            };
            // The lambda captures this card's quote, so each button reports its own plan name.
            moreInfoButton.Clicked += (object sender, EventArgs e) => RequestMoreInformation(quote);

            wrapper.Children.Add(priceWrapper);
            wrapper.Children.Add(moreInfoButton);

            return wrapper;
        }

        async private void RequestMoreInformation(Quote quote)
        {
            // The plan name is the only quote detail sent.
            HubspotService.SendRequestInfo(quote.PlanName);
           
            // The popup is pushed without animation. The code then pauses five seconds before
            // navigating, so the popup stays visible for that time.
            await PopupNavigation.Instance.PushAsync(new SuccessPopup(), false);

            // Wait 5 seconds
            await System.Threading.Tasks.Task.Delay(5000);

            // redirect to the final page
            await NavigationService.NavigateToFinalPage();

            // remove quote page from navigation stack
            NavigationService.PopOne();
        }

        /// <summary>
        /// Adds one full star for each whole point of the rating, then one half star if any
        /// fraction remains. For example, 3.5 and 3.2 both give three full stars plus a half star.
        /// A rating of zero or below gives an empty row.
        /// </summary>
        public StackLayout Stars(Quote quote)
        {

            StackLayout stars = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Start,
                Spacing = 20
            };

            double rating = quote.Rating;

            // Counting down with subtraction leaves the fractional remainder in rating for the
            // half-star check below.
            while (rating >= 1)
            {
                stars.Children.Add(new Image
                {
                    Source = "fullstar.png",
                });

                rating--;
            }

            if (rating > 0)
            {
                stars.Children.Add(new Image
                {
                    Source = "halfstar.png",
                });
            }

            return stars;
        }


        /// <summary>
        /// Opens the expert popup with animation. The push is not awaited, so the handler returns
        /// at once.
        /// </summary>
        private void SpeakWithAnExpert_Tapped(object sender, EventArgs e)
        {
            PopupNavigation.Instance.PushAsync(new SpeakWithAnExpertPopup(), true);
        }

    }
}
