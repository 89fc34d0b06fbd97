/*
 * Tests of DateService's call-hour arithmetic and of the schedule page's calendar, arrows and
 * AM/PM buttons, and of the contact page's phone mask. Each is driven through the kiosk by tapping
 * shown labels and reading the screen dump. Days parses the calendar from that dump: its day
 * numbers and their grey and highlighted marks. Chosen days come from NextMonthsFirstWeekday, so a
 * selectable day is always tapped.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using calrorix.Pages;
using calrorix.Services;
using Xunit;

namespace calrorix.Tests
{
    /// <summary>
    /// Call hours, the calendar and the time controls of the schedule page, and the phone mask of the contact page.
    /// </summary>
    public class ScheduleRulesTests : KioskTest
    {
        /// <summary>
        /// The cast throws if the taps ended on any other page.
        /// </summary>
        ScheduleCallPage OpenSchedule()
        {
            Tap("Tap to start", "Speak with an expert", "Request a Call");
            return (ScheduleCallPage)kiosk.TopPage;
        }

        /// <summary>
        /// The shown calendar's days, each with whether it is greyed out.
        /// </summary>
        (int Day, bool Grey, bool Highlighted)[] Days() =>
            Regex.Matches(kiosk.Screen, @"\] tap: (\d+)( \(grey\))?( \(highlighted\))?")
                .Select(m => (int.Parse(m.Groups[1].Value), m.Groups[2].Success, m.Groups[3].Success)).ToArray();

        [Fact]
        public void CallHoursAreNineToElevenEasternInLocalTime()
        {
            double difference = DateService.GetOffsetDifference();
            // The kiosk runs in Eastern time, so the call hours are its own clock's, with daylight saving or without.
            Assert.Equal(0, difference);
            // The hours are 9 + difference and 23 + difference, so with difference 0 they are (9,
            // 0) and (23, 0). Split turns 9.5 hours into (9, 30).
            Assert.Equal(((int)(9 + difference), 0), DateService.GetEarliestAM());
            Assert.Equal(((int)(23 + difference), 0), DateService.GetLatestPM());
            Assert.Equal((9, 30), DateService.Split(9.5));
        }

        [Fact]
        public void MinimumCallTimeIsAnHourAheadOnAWeekdayWithinCallHours()
        {
            // Reading the clock before and after the call brackets the moment DateService read it.
            var now = DateTime.Now;
            var minimum = DateService.GetMinimumCallTime();
            var after = DateTime.Now;
            var (latestHour, latestMinute) = DateService.GetLatestPM();
            var (earliestHour, earliestMinute) = DateService.GetEarliestAM();

            Assert.False(IsWeekend(minimum));
            // Past today's latest call time, the minimum moves to a later day at the earliest call
            // time.
            if (now > now.Date.AddHours(latestHour).AddMinutes(latestMinute))
            {
                Assert.True(minimum.Date > now.Date);
                Assert.Equal(new TimeSpan(earliestHour, earliestMinute, 0), minimum.TimeOfDay);
            }
            else if (IsWeekend(now))
            {
                Assert.Equal(DayOfWeek.Monday, minimum.DayOfWeek);
                // On a weekend the minimum is Monday at the current time of day, within a second.
                Assert.InRange(minimum.TimeOfDay - now.TimeOfDay, TimeSpan.Zero, TimeSpan.FromSeconds(1));
            }
            else
            {
                // DateService reads the clock between now and after.
                Assert.InRange(minimum, now.AddHours(1), after.AddMinutes(75));
                // The hour ahead is rounded up to a quarter hour, which is why the upper bound
                // allows 75 minutes; for example, 10:07 plus one hour is 11:07, which becomes
                // 11:15.
                Assert.Equal(0, minimum.Minute % 15);
            }
        }

        [Fact]
        public void ArrowsWrapInsideTheCallHoursAndAmPmClamps()
        {
            var page = OpenSchedule();
            // Next month is used so the day is never greyed out by the minimum call time.
            var day = NextMonthsFirstWeekday();
            Tap("svg: calrorix.SVG.chevronright.svg", day.Day.ToString());
            var (hour, minute) = DateService.GetEarliestAM();
            var earliest = day.AddHours(hour).AddMinutes(minute);
            var (pmHour, pmMinute) = DateService.GetLatestPM();
            // The last slot is 15 minutes before the latest call time: 23:00 gives 22:45.
            var latest = day.AddHours(pmHour - 1).AddMinutes(pmMinute + 45);
            Assert.Equal(earliest, page.Time);

            // Down from the earliest slot wraps to the latest slot, and up from the latest wraps
            // back.
            Tap("image: chevrondown.png");
            Assert.Equal(latest, page.Time);
            Tap("image: chevronup.png");
            Assert.Equal(earliest, page.Time);
            Tap("PM");
            Assert.Equal(earliest.AddHours(12), page.Time);
            Assert.Contains("button: PM (highlighted)", kiosk.Screen);
            Tap("AM");
            Assert.Equal(earliest, page.Time);
            // 11:00 AM plus twelve hours would be 23:00, past the last slot, so PM clamps it to
            // 22:45.
            page.Time = latest.AddHours(-12).AddMinutes(15);
            Tap("PM");
            Assert.Equal(latest, page.Time);
            // 20:00 minus twelve hours would be 8:00, before 9:00, so AM clamps it to the earliest
            // slot.
            page.Time = earliest.AddHours(11);
            Tap("AM");
            Assert.Equal(earliest, page.Time);
        }

        [Fact]
        public void CalendarDisablesWeekendsAndPastDaysAndMovesByMonths()
        {
            var page = OpenSchedule();
            // The calendar opens on the minimum call time's month, with a "MMMM yyyy" header.
            var minimum = DateService.GetMinimumCallTime();
            var month = new DateTime(minimum.Year, minimum.Month, 1);
            See($"{month:MMMM yyyy}");

            // A day is grey exactly when it falls on a weekend or before the minimum's day.
            foreach (var (day, grey, _) in Days())
                Assert.Equal(IsWeekend(month.AddDays(day - 1)) || day < minimum.Day, grey);
            var before = page.Time;
            // Tapping a grey day leaves the chosen time as it was.
            Tap($"{Days().First(d => d.Grey).Day} (grey)");
            Assert.Equal(before, page.Time);

            Tap("svg: calrorix.SVG.chevronright.svg");
            See($"{month.AddMonths(1):MMMM yyyy}");
            // The next month shows one entry for each of its days.
            Assert.Equal(DateTime.DaysInMonth(month.AddMonths(1).Year, month.AddMonths(1).Month), Days().Length);
            Tap("svg: calrorix.SVG.chevronleft.svg");
            See($"{month:MMMM yyyy}");
        }

        [Fact]
        public void CalendarMarksTheTappedDateOnly()
        {
            OpenSchedule();
            var day = NextMonthsFirstWeekday();
            // The chosen date is highlighted only in its own month, not in the month after it.
            Tap("svg: calrorix.SVG.chevronright.svg", day.Day.ToString(), "svg: calrorix.SVG.chevronright.svg");
            Assert.DoesNotContain(Days(), d => d.Highlighted);

            Tap("svg: calrorix.SVG.chevronleft.svg");
            Assert.Equal(new[] { day.Day }, Days().Where(d => d.Highlighted).Select(d => d.Day));
            Tap("svg: calrorix.SVG.chevronleft.svg");
            Assert.DoesNotContain(Days(), d => d.Highlighted);
        }

        [Fact]
        public void PhoneMaskFillsTheDigitsInAsTypedAndDeleted()
        {
            OpenSchedule();
            // Continue moves from the schedule page to the contact page, which has the phone
            // entry.
            Tap("Continue");
            // Pairs of typed and shown text. The mask adds "(" before the first digit, ") " after
            // the third and "-" after the sixth. It drops digits past ten and any non-digit, and
            // it trims a trailing "-" left by a deletion.
            var typed = new[]
            {
                ("5", "(5"), ("555", "(555"), ("(5551", "(555) 1"), ("(555) 123-45678901", "(555) 123-4567"),
                ("(555) 123-456", "(555) 123-456"), ("(555) 123-", "(555) 123"), ("(555) 12a", "(555) 12"), ("", "")
            };
            foreach (var (text, shown) in typed)
            {
                kiosk.Type("Phone Number", text);
                // The trailing newline keeps a shorter value such as "(555) 123" from matching a
                // longer one.
                See($"entry: Phone Number = {shown}\n");
            }
        }
    }
}
