/*
 * Turns fixed Eastern-time calling hours into local clock times. GetOffsetDifference subtracts
 * Eastern's current UTC offset from the local one, each bound adds that difference to an Eastern
 * hour, and Split breaks the fractional result into hour and minute. GetMinimumCallTime uses the
 * latest PM and earliest AM bounds to pick the first allowed call time.
 */
using System;

namespace calrorix.Services
{
    public static class DateService
    {
        public static double GetOffsetOfLocalTimeZone() {
            return TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).TotalHours;
        }
        private static bool IsDuringDaylightSavingsTime() {
            return DateTime.Now.IsDaylightSavingTime();
        }
        public static double GetESTOffset() {
            // Eastern time's offset at the current instant: -4 while it observes daylight saving, else -5.
            return TimeZoneInfo.FindSystemTimeZoneById("America/New_York").GetUtcOffset(DateTime.UtcNow).TotalHours;
        }
        /// <summary>
        /// Example: local Pacific daylight time (-7) minus Eastern daylight time (-4) gives -3, so
        /// 9 Eastern becomes 6 local.
        /// </summary>
        public static double GetOffsetDifference() {
            return GetOffsetOfLocalTimeZone() - GetESTOffset();
        }
        /// <summary>
        /// Example: 9.5 gives H = 9 and 9.5 % 9 = 0.5, which is 30 minutes, so the result is (9,
        /// 30).
        /// </summary>
        public static (int, int) Split(double hours) {
            int H = (int)hours;
            double S = (hours % H) * 60;
            return (H, (int)S);
        }
        public static (int,int) GetEarliestAM() {
            double earliest = 9 + GetOffsetDifference();
            return Split(earliest);
        }
        public static (int,int) GetLatestAM() {
            double latest = 11 + GetOffsetDifference();
            return Split(latest);
        }
        public static (int,int) GetEarliestPM() {
            double earliest = 12 + GetOffsetDifference();
            return Split(earliest);
        }
        public static (int,int) GetLatestPM() {
            double latest = 23 + GetOffsetDifference();
            return Split(latest);
        }
        public static DateTime GetMinimumCallTime() {
            //Start with current day.
            DateTime now = DateTime.Now;
            
            (int hour, int minutes) = GetLatestPM();
            (int earliestHour, int earliestMinutes) = GetEarliestAM();
            // After the latest PM bound of today, the time moves to tomorrow at the earliest AM
            // bound.
            if (now > now.Date.AddHours(hour).AddMinutes(minutes)) 
                now = now.Date.AddDays(1).AddHours(earliestHour).AddMinutes(earliestMinutes);
            
            //Continue in 1 day increments until we're on a valid day.
            while (!isWeekday(now)) {
                // Each step adds a whole day and keeps the time of day, so a weekend start lands
                // on Monday at the same clock time.
                now = now.AddDays(1);
            }
            
            //Add one hour to current date.
            if (now.Date == DateTime.Now.Date) {
                // Only when the result is still today is one hour added and the minutes rounded up
                // to the next quarter hour. For example, 14:07 becomes 15:07, and 15 - 7 % 15 = 8
                // gives 15:15. An exact quarter such as 15:00 still moves on to 15:15.
                now = now.AddHours(1);
                int spareMinutes = now.Minute;
                int newMinutes = 15 - spareMinutes % 15;
                now = now.AddMinutes(newMinutes);
            }
            
            return now;
        }

        private static bool isWeekday(DateTime date)
        {
            return (date.DayOfWeek != DayOfWeek.Saturday && date.DayOfWeek != DayOfWeek.Sunday);
        }
    }
}
