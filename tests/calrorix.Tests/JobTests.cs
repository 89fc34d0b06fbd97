/*
 * xUnit tests that drive the whole app through the console kiosk, tapping, typing and picking as a
 * visitor would. After each step they check the page on top, the screen text, the alerts recorded
 * and the lead each flow sends. The first test pins down the starting state: the shipped colours
 * and settings, and the screen saver with its video playing. Some tests change
 * Configuration.ViewPlans to reach the pages that depend on it.
 */
using System;
using System.Linq;
using calrorix.Components;
using calrorix.Models;
using calrorix.Pages;
using calrorix.Services;
using Xamarin.Forms;
using Xunit;

namespace calrorix.Tests
{
    /// <summary>
    /// One test a job of ../shared/JOBS.md, as a visitor does it.
    /// </summary>
    public class JobTests : KioskTest
    {
        /// <summary>
        /// Builds the line Kiosk.ShowAlert records for an Information Required alert with an OK
        /// button. For example, Alert("x") gives "! Information Required: x [OK]".
        /// </summary>
        static string Alert(string message) => $"! Information Required: {message} [OK]";

        [Fact]
        public void StartOpensOnTheScreenSaver()
        {
            Assert.Equal("#005DAA", kiosk.App.Resources["primaryColor"]);
            Assert.Equal("#E0457B", kiosk.App.Resources["secondaryColor"]);
            Assert.True(kiosk.App.Configuration.ViewPlans);
            Assert.Contains("Humana", kiosk.App.Configuration.OrganizationNames);
            Assert.Equal("8005550123", kiosk.App.Configuration.ExpertPhoneNumber);
            // "playing" means the page raised PlayRequested, which is how the kiosk tracks each
            // player.
            See("video: Looper_43ratioOPT.mp4 (playing)");

            Tap("Tap to start");
            Assert.IsType<WelcomePage>(kiosk.TopPage);
        }

        [Fact]
        public void IntroCardsPlayTheirVideos()
        {
            // A card's text joins its labels with " / ", the way Kiosk.Show names a tappable view
            // from the texts inside it.
            var cards = new[]
            {
                ("I'm New to / Medicare", IntroVideos.New),
                ("I Have / Medicare Advantage", IntroVideos.MedicareAdvantage),
                ("I Have / Medicare Supplement", IntroVideos.MedicareSupplement),
                ("I Have / Original Medicare / (Parts A & B)", IntroVideos.OriginalMedicare)
            };
            foreach (var (card, video) in cards)
            {
                // Each round starts again at the screen saver, because the Home tap at the end of
                // the round returns there.
                Tap("Tap to start", "Learn more about Medicare", card);
                Assert.IsType<PlanIntroPage>(kiosk.TopPage);
                See($"video: {video} (playing)");
                Tap("Home");
            }
        }

        [Fact]
        public void TopicCardsPlayTheirVideosAndEarlierVideoPagesLeave()
        {
            var topics = new[]
            {
                ("Prescription drug coverage", AboutMedicareVideos.PrescriptionCoverage),
                ("Dental and vision coverage", AboutMedicareVideos.DentalVision),
                ("Enrolling in Medigap", AboutMedicareVideos.EnrollMedigap),
                ("Enrolling in Medicare Advantage", AboutMedicareVideos.EnrollMedicareAdvantage),
                ("Changing plans", AboutMedicareVideos.ChangingPlans),
                ("Types of Medicare Advantage plans", AboutMedicareVideos.TypesOfMedicareAdvantage),
                ("Costs of Medicare Advantage", AboutMedicareVideos.CostsOfMedicareAdvantage),
                ("Medigap and Medicare Advantage", AboutMedicareVideos.MedigapAndMedicareAdvantage)
            };
            Tap("Tap to start", "Learn more about Medicare", "I'm New to / Medicare", "Learn more");
            foreach (var (card, video) in topics)
            {
                Assert.IsType<AboutMedicarePage>(kiosk.TopPage);
                Tap(card);
                See($"video: {video} (playing)");
                // This holds only if each newly opened topic page replaces the earlier video page
                // rather than stacking on top of it, so the stack does not grow with every round.
                Assert.Single(kiosk.App.MainPage.Navigation.NavigationStack, p => p is PlanIntroPage || p is AboutMedicareMorePage);
                Tap("Learn more");
            }
        }

        [Fact]
        public void FindPlansChecksTheDetailsAndSendsTheSearchLead()
        {
            Tap("Tap to start", "Find plans in your area", "Continue");
            kiosk.Type("First Name", "Ann");
            Tap("Continue");
            kiosk.Type("Zip Code", "33101");
            Tap("Continue");
            // The year picker runs from the current year minus 40 down to 1910, one item per year
            // inclusive. That makes (now − 40) − 1910 + 1 items in all.
            var years = kiosk.TopPage.FindByName<Picker>("year").Items;
            Assert.Equal((DateTime.Now.Year - 40).ToString(), years.First());
            Assert.Equal("1910", years.Last());
            Assert.Equal(DateTime.Now.Year - 40 - 1910 + 1, years.Count);
            kiosk.Pick("Year of Birth", "1950");
            Tap("Continue");

            See("Hi Ann,");
            Tap("See Plans");
            kiosk.Type("Phone", "5551234567");
            // The phone entry's mask reformats the ten typed digits, and the lead later carries
            // this formatted text.
            See("entry: Phone = (555) 123-4567");
            kiosk.Type("Email", "ann@");
            // "ann@" is refused and raises the fifth alert; only the second attempt submits.
            Tap("See Plans");
            kiosk.Type("Email", "ann@example.com");
            Tap("See Plans");

            // On the details page, each Continue raises the alert for the first field still empty:
            // first name, then zip, then year. Later, each See Plans refuses the missing phone and
            // then the bad email.
            Assert.Equal(new[]
            {
                Alert("Please enter your first name"), Alert("Please enter your zip code"),
                Alert("Please enter your year of birth"), Alert("Please enter your phone number"),
                Alert("Please enter a valid email address")
            }, kiosk.Alerts);
            // Zip and birth year arrive as the typed and picked text.
            var lead = Lead("search_for_plans");
            Assert.Equal(("Ann", "ann@example.com", "(555) 123-4567", "33101", "1950"),
                (lead["firstname"], lead["email"], lead["phone"], lead["zip"], lead["birth_year"]));
            Assert.IsType<PlansPage>(kiosk.TopPage);
            See("Here are some plans in your area");
        }

        [Fact]
        public void PlansPageShowsTheConfiguredInsurersPlansForTheZip()
        {
            SearchPlans("33101");

            // Expects the Humana card's lines in exactly this order: name, logo, four stars,
            // premium, the request button as control [3], then the benefit rows.
            See(string.Join("\n",
                "Humana Gold Plus H5216-190 (HMO) - H5216 - 190",
                "svg: calrorix.SVG.humana-logo.svg",
                "image: fullstar.png", "image: fullstar.png", "image: fullstar.png", "image: fullstar.png",
                "$0.00", "/mo", "[3] button: Request more info (highlighted)",
                "In Network", "MOOP", "$3,900", "In Network", "PCP Copay", "$0",
                "Dental", "image: checkcircle.png", "Vision", "image: checkcircle.png",
                "Hearing", "image: checkcircle.png", "Rx", "image: checkcircle.png"));
            string screen = kiosk.Screen;
            // The plans must appear in the order Aetna, Humana, Wellcare, and the UHC plan must
            // not appear at all.
            Assert.True(screen.IndexOf("Aetna Medicare Eagle") < screen.IndexOf("Humana Gold Plus"));
            Assert.True(screen.IndexOf("Humana Gold Plus") < screen.IndexOf("Wellcare Giveback"));
            Assert.DoesNotContain("UHC Dual Complete", screen);
        }

        [Fact]
        public void RequestMoreInfoSendsThePlanThenThanksAndReturns()
        {
            SearchPlans("33101");
            See("Request more info");
            // Tapping by text takes the first control with that text, here the Aetna card's
            // button, so the lead names the Aetna plan.
            Tap("Request more info");

            var lead = Lead("request_info");
            Assert.Equal(("Aetna Medicare Eagle Plan (PPO) - H3312", "Ann", "1950"),
                (lead["plan_name"], lead["firstname"], lead["birth_year"]));
            Assert.IsType<SuccessPopup>(kiosk.TopPage);
            // The popup is expected to close on its own within the wait, leaving no modal page.
            // After that, the app should be back at the screen saver alone on the stack.
            See("Thank you!", 7);
            Assert.Empty(kiosk.App.MainPage.Navigation.ModalStack);
            See("Tap to start", 7);
            Assert.Single(kiosk.App.MainPage.Navigation.NavigationStack);
        }

        [Fact]
        public void ScheduleACallSendsTheChosenTimeInEasternTime()
        {
            // The chevron is a tappable SVG, so Kiosk.Show names it by its svg line.
            Tap("Tap to start", "Speak with an expert", "Request a Call", "svg: calrorix.SVG.chevronright.svg");
            var page = (ScheduleCallPage)kiosk.TopPage;
            var day = NextMonthsFirstWeekday();
            // The expected time is the earliest morning slot plus 12 hours and 15 minutes, so one
            // up-chevron tap adds 15 minutes. For example, if the earliest slot were 9:00, the
            // chosen time would be 21:15.
            Tap(day.Day.ToString(), "image: chevronup.png", "PM");
            var (hour, minute) = DateService.GetEarliestAM();
            var chosen = day.AddHours(hour + 12).AddMinutes(minute + 15);
            Assert.Equal(chosen, page.Time);
            // The "hh : mm tt" format keeps its spaces, so 21:15 shows as "09 : 15 PM".
            See($"{chosen:dddd}, {chosen:MMMM} {chosen.Day} @ {chosen:hh : mm tt}");

            Tap("Continue", "Submit");
            kiosk.Type("First Name", "Bob");
            Tap("Submit");
            kiosk.Type("Phone Number", "5559876543");
            Tap("Submit");
            kiosk.Type("Email", "bob@example.com");
            Tap("Submit");

            Assert.Equal(new[]
            {
                Alert("Please enter your first name"), Alert("Please enter your phone number"),
                Alert("Please enter your email")
            }, kiosk.Alerts);
            // The lead holds the time shifted by DateService's offset difference. For example,
            // with a difference of 1, a chosen 21:15 is sent as "8:15 PM, EST".
            var eastern = chosen.AddHours(-DateService.GetOffsetDifference());
            var lead = Lead("speak_with_expert");
            Assert.Equal((eastern.ToString("MM/dd/yyyy"), eastern.ToString("h:mm tt") + ", EST", "Bob", "(555) 987-6543", "bob@example.com"),
                (lead["five9_call_day"], lead["five9_call_time"], lead["firstname"], lead["phone"], lead["email"]));
            Assert.IsType<SuccessPopup>(kiosk.TopPage);
            See("Thank you!", 7);
            See("Tap to start", 7);
        }

        [Theory]
        [InlineData(true, "Find plans in your area", "Find a plan", typeof(FindPlansPage))]
        [InlineData(false, "Request a consultation", "Request a consultation", typeof(ScheduleCallPage))]
        public void SecondChoicesFindPlansOrOfferACallWhenPlansAreHidden(bool viewPlans, string card, string button, Type opened)
        {
            // Set before the first tap; the four paths must then all open FindPlansPage when plans
            // are shown, and ScheduleCallPage when they are hidden.
            kiosk.App.Configuration.ViewPlans = viewPlans;
            var paths = new[]
            {
                new[] { "Find plans in your area" },
                new[] { "Learn more about Medicare", "I'm New to / Medicare", button },
                new[] { "Learn more about Medicare", "I'm New to / Medicare", "Learn more", card },
                new[] { "Learn more about Medicare", "I'm New to / Medicare", "Learn more", "Changing plans", button }
            };
            foreach (var path in paths)
            {
                Tap("Tap to start");
                Tap(path);
                Assert.IsType(opened, kiosk.TopPage);
                Tap("Home");
            }
        }

        [Fact]
        public void HomeReturnsToTheScreenSaver()
        {
            Tap("Tap to start", "Speak with an expert", "Request a Call", "Continue");
            Assert.IsType<ContactPage>(kiosk.TopPage);
            Tap("Home");

            Assert.IsType<ScreenSaverPage>(kiosk.TopPage);
            // Home must pop back to the root, leaving only the screen saver on the navigation
            // stack.
            Assert.Single(kiosk.App.MainPage.Navigation.NavigationStack);
            See("video: Looper_43ratioOPT.mp4 (playing)");
        }

        [Fact]
        public void PopupsCloseOnATapOutsideButThePlanPopup()
        {
            Tap("Tap to start", "Speak with an expert");
            Assert.IsType<SpeakWithAnExpertPopup>(kiosk.TopPage);
            kiosk.Outside();
            Assert.IsType<WelcomePage>(kiosk.TopPage);

            // ContinueWith gives a task that completes once ShowLocationFailure finishes, whether
            // it succeeded or failed.
            Await(NavigationService.ShowLocationFailure().ContinueWith(t => true));
            Assert.IsType<LocationPopup>(kiosk.TopPage);
            kiosk.Outside();
            Assert.IsType<WelcomePage>(kiosk.TopPage);
            Await(NavigationService.ShowLocationFailure().ContinueWith(t => true));
            // The OK button also closes the location popup.
            Tap("OK");
            Assert.IsType<WelcomePage>(kiosk.TopPage);

            Tap("Find plans in your area");
            kiosk.Type("First Name", "Ann");
            kiosk.Type("Zip Code", "33101");
            kiosk.Pick("Year of Birth", "1950");
            Tap("Continue");
            // Unlike the expert and location popups, the plan popup opened by Continue stays open
            // when its background is tapped.
            kiosk.Outside();
            Assert.IsType<PlanPopup>(kiosk.TopPage);
        }

        [Fact]
        public void CornerButtonsOpenTheExpertPopup()
        {
            var paths = new[]
            {
                new[] { "Tap to start" },
                new[] { "Tap to start", "Find plans in your area" },
                new[] { "Tap to start", "Learn more about Medicare", "I'm New to / Medicare", "Learn more" }
            };
            foreach (var path in paths)
            {
                Tap(path);
                Tap("Speak with an expert");
                Assert.IsType<SpeakWithAnExpertPopup>(kiosk.TopPage);
                Tap("Request a Call");
                Assert.IsType<ScheduleCallPage>(kiosk.TopPage);
                Tap("Home");
            }
            // The plans page is checked on its own because reaching it needs the search details,
            // not just a tap path.
            SearchPlans("33101");
            Tap("Speak with an expert");
            Assert.IsType<SpeakWithAnExpertPopup>(kiosk.TopPage);
        }
    }
}
