/*
 * Tests of the quote service's filtering and ordering, and of what the plans page shows, each run
 * on a fresh kiosk app against the in-process servers. Some tests point the quotes API at a local
 * port with no listener, so the failure path can be checked apart from the empty one.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using calrorix.Services;
using Xunit;

namespace calrorix.Tests
{
    /// <summary>
    /// The quotes' filters and order, and what the plans page shows of them.
    /// </summary>
    public class PlanRulesTests : KioskTest
    {
        /// <summary>
        /// Lets the OS pick a free loopback port, reads it, then stops listening, so connections to
        /// the returned URL are refused; the URL keeps the same /v1/ shape the base constructor
        /// gives.
        /// </summary>
        static string NowhereUrl()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return $"http://127.0.0.1:{port}/v1/";
        }

        [Fact]
        public void QuoteServiceKeepsConfiguredInsurersPlansWithAMaximumByInsurer()
        {
            var quotes = Await(new QuoteService(new CSGAPIRepository()).GetQuotes("10001"));

            // For 10001 the service keeps eleven quotes, each from a configured insurer, each with
            // a maximum that starts with a nonzero digit, all sorted by insurer name.
            Assert.Equal(11, quotes.Count);
            Assert.All(quotes, q => Assert.Contains(q.OrganizationName, kiosk.App.Configuration.OrganizationNames));
            Assert.All(quotes, q => Assert.Matches(@"^\$[1-9][\d,]*$", q.InNetworkMaxOutOfPocket));
            Assert.Equal(quotes.Select(q => q.OrganizationName).OrderBy(o => o), quotes.Select(q => q.OrganizationName));
            // No quotes gives an empty list, while an unreachable API gives null, so callers can
            // tell the two apart.
            Assert.Empty(Await(new QuoteService(new CSGAPIRepository()).GetQuotes("60601")));
            Environment.SetEnvironmentVariable("CSG_API_URL", NowhereUrl());
            Assert.Null(Await(new QuoteService(new CSGAPIRepository()).GetQuotes("10001")));
        }

        [Fact]
        public void PlansPageShowsTenCardsAtMost()
        {
            SearchPlans("10001");
            See("Here are some plans in your area");

            // The service returned eleven quotes for this zip, but the page shows only ten cards.
            Assert.Equal(10, Regex.Matches(kiosk.Screen, "button: Request more info").Count);
            Assert.DoesNotContain("WellCare", kiosk.Screen, StringComparison.OrdinalIgnoreCase);
        }

        [Fact]
        public void PlansPageGivesTheExpertsNumberWhenNoPlanIsLeft()
        {
            SearchPlans("90210");

            // The apostrophe is typographic and must match exactly.
            See("We may have plans available that aren’t displayed. Please call (800) 555-0123 to learn more.");
            Assert.DoesNotContain("Here are some plans in your area", kiosk.Screen);
        }

        [Fact]
        public void PlansPageTellsWhenTheQuotesApiIsUnreachable()
        {
            // Set after the base constructor wrote its own URL and before the search, so the app's
            // request goes to the closed port.
            Environment.SetEnvironmentVariable("CSG_API_URL", NowhereUrl());
            SearchPlans("33101");

            See("Internet access couldn't be found on this device.");
        }
    }
}
