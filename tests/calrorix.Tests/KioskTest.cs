using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using calrorix.Services;
using Servers;
using Xunit;

// Xamarin.Forms state is static: one app at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace calrorix.Tests
{
    /// <summary>
    /// Each test drives a new App on the kiosk stand-in, against the server stand-ins started once in-process.
    /// </summary>
    public abstract class KioskTest : IDisposable
    {
        protected static readonly string Server = Servers.Servers.Start(0).Urls.First();
        protected readonly Kiosk.Kiosk kiosk;
        readonly int leadsBefore = HubspotForm.Submissions.Count;

        protected KioskTest()
        {
            // The call hours are Eastern: the tests run as the kiosk does in a US store.
            Environment.SetEnvironmentVariable("TZ", null);
            Environment.SetEnvironmentVariable("CSG_API_URL", Server + "/v1/");
            Environment.SetEnvironmentVariable("HUBSPOT_URL", Server);
            kiosk = Kiosk.Kiosk.Start(TextWriter.Null);
        }

        public void Dispose() => kiosk.Dispose();

        protected void Tap(params string[] texts)
        {
            foreach (string text in texts)
                kiosk.Tap(text);
        }

        protected void See(string text, int seconds = 15) =>
            Assert.True(kiosk.WaitFor(text, seconds), $"\"{text}\" is not shown on:\n{kiosk.Screen}");

        protected T Await<T>(Task<T> task)
        {
            Assert.True(kiosk.RunUntil(() => task.IsCompleted, TimeSpan.FromSeconds(15)));
            return task.Result;
        }

        /// <summary>
        /// The fields of the lead of this kind that this test's app sent.
        /// </summary>
        protected Dictionary<string, string> Lead(string kind)
        {
            Func<HubspotForm.Submission> lead = () =>
                HubspotForm.Submissions.Skip(leadsBefore).FirstOrDefault(s => s.Fields[kind] == "1");
            Assert.True(kiosk.RunUntil(() => lead() != null, TimeSpan.FromSeconds(15)), $"no {kind} lead");
            return lead().Fields;
        }

        protected static bool IsWeekend(DateTime day) => day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday;

        /// <summary>
        /// The first weekday of the month after the minimum call time's: a day the calendar lets a visitor choose.
        /// </summary>
        protected static DateTime NextMonthsFirstWeekday()
        {
            var minimum = DateService.GetMinimumCallTime();
            var day = new DateTime(minimum.Year, minimum.Month, 1).AddMonths(1);
            while (IsWeekend(day))
                day = day.AddDays(1);
            return day;
        }

        protected void SearchPlans(string zipcode)
        {
            Tap("Tap to start", "Find plans in your area");
            kiosk.Type("First Name", "Ann");
            kiosk.Type("Zip Code", zipcode);
            kiosk.Pick("Year of Birth", "1950");
            Tap("Continue");
            kiosk.Type("Phone", "5551234567");
            kiosk.Type("Email", "ann@example.com");
            Tap("See Plans");
        }
    }
}
