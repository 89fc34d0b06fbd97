/*
 * Lets the user pick a call time in 15-minute steps between a daily first morning slot and last
 * evening slot, never before DateService's minimum call time. The page is its own binding context,
 * so each assignment to Time refreshes the bound strings and recolors the AM and PM buttons. The
 * calendar, the arrows and the AM/PM buttons each compute a new Time and then clamp or wrap it
 * into that window. The schedule button shifts the result by DateService's hour offset, stores it
 * globally and navigates on.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using calrorix.Services;

namespace calrorix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScheduleCallPage : BasePage
    {
        /// <summary>
        /// Hour 12 or later counts as PM, and this decides which toggle button is highlighted.
        /// </summary>
        public bool IsAM { get { return Time.Hour < 12; } }
        public DateTime _Time = DateService.GetMinimumCallTime();
        public DateTime Time
        {
            get { return _Time; }
            // Every assignment raises the derived-string notifications and then calls SetAMPM, so
            // bindings and button colors follow each change, wrap-arounds included.
            set {
                _Time = value;
                OnPropertyChanged("TimeString");
                OnPropertyChanged("Schedule");
                OnPropertyChanged("TimeStringWithoutAMPM");
                SetAMPM();
            }
        }
        public string TimeString
        {
            get {
                // The fixed en-US culture keeps the AM/PM designator the same whatever the device
                // locale is.
                return Time.ToString("hh : mm tt", new System.Globalization.CultureInfo("en-US"));
            }
        }
        public string TimeStringWithoutAMPM
        {
            get {
                return Time.ToString("h : mm", new System.Globalization.CultureInfo("en-US"));
            }
        }

        public string Schedule
        {
            get {
                return $"{Time.DayOfWeek.ToString()}, {Time.ToString("MMMM")} {Time.Day} @ {TimeString}";
            }
        }

        public ScheduleCallPage()
        {
            _Time = DateService.GetMinimumCallTime();
            InitializeComponent();

            // The buttons must be colored before any toggle handler runs, because IsActive reads
            // their text color.
            SetAMPM();

            this.BindingContext = this;

            calendar.OnChange = UpdateTime;
        }

        /// <summary>
        /// A picked date moves Time to that day's first morning slot, or to the minimum call time
        /// if the picked value is earlier than it.
        /// </summary>
        void UpdateTime(DateTime date)
        {
            var (amHour, amMinute) = DateService.GetEarliestAM();
            var minimumCallTime = DateService.GetMinimumCallTime();

            if (date < minimumCallTime)
            {
                Time = minimumCallTime; return;
            }

            Time = new DateTime(
                date.Year, date.Month, date.Day,
                amHour, amMinute, 0
            );
        }

        void Up_Tapped(object sender, EventArgs e)
        {
            var (pmHour, pmMinute) = DateService.GetLatestPM();

            Time = Time.AddMinutes(15);
            // The last slot is 15 minutes before the latest PM boundary, so a latest of 17:00
            // gives 16:45; stepping past it wraps to the first valid slot of the day.
            var latestTime = new DateTime(
                    Time.Year, Time.Month, Time.Day,
                    pmHour - 1, pmMinute + 45, 0
                );
            
            if (Time > latestTime) {
                Time = GetEarliestValid();
            }
        }

        void Down_Tapped(object sender, EventArgs e)
        {
            var (amHour, amMinute) = DateService.GetEarliestAM();
            var (pmHour, pmMinute) = DateService.GetLatestPM();
            
            Time = Time.AddMinutes(-15);
            var earliestTime = new DateTime(
                    Time.Year, Time.Month, Time.Day,
                    amHour, amMinute, 0
                );

            var latestTime = new DateTime(
                    Time.Year, Time.Month, Time.Day,
                    pmHour - 1, pmMinute + 45, 0
                );
            
            // Stepping below the first morning slot or the minimum call time wraps to the last
            // slot of the same day.
            if (Time < earliestTime || Time < DateService.GetMinimumCallTime())
            {
                Time = latestTime;
            }
        }

        void SetAMPM()
        {
            if (IsAM)
            {
                SetActive(am);
                SetInactive(pm);
            }
            else {
                SetActive(pm);
                SetInactive(am);
            }
        }

        void AM_Clicked(object sender, EventArgs e)
        {
            // The active state is read back from the colors that SetAMPM applied.
            if (IsActive(am)) return;
            var valid = GetEarliestValid();
            // Going back 12 hours is clamped to the earliest valid slot: 7:00 PM becomes 7:00 AM,
            // but with a 9:00 start it becomes 9:00.
            var newTime = Time.AddHours(-12);
            Time = newTime > valid ? newTime : valid;
            if (newTime > valid) Time = newTime; else Time = valid;
        }

        DateTime GetEarliestValid()
        {
            var (amHour, amMinute) = DateService.GetEarliestAM();
            var minimumCallTime = DateService.GetMinimumCallTime();

            var earliest = new DateTime(
                    Time.Year, Time.Month, Time.Day,
                    amHour, amMinute, 0
                );

            // Steps forward 15 minutes at a time from the morning start; with a 9:00 start and a
            // 10:20 minimum, the result is 10:30.
            while (earliest < minimumCallTime) {
                earliest = earliest.AddMinutes(15);
            }

            return earliest;
        }

        void PM_Clicked(object sender, EventArgs e)
        {
            var (pmHour, pmMinute) = DateService.GetLatestPM();

            // The switch happens only while AM is highlighted.
            if (!IsActive(am)) return;

            var latestTime = new DateTime(
                    Time.Year, Time.Month, Time.Day,
                    pmHour - 1, pmMinute + 45, 0
                );
            
            var newTime = Time.AddHours(12);
            // Adding 12 hours is capped at the last slot, so 6:00 AM becomes 6:00 PM only if that
            // is not later than the last slot.
            Time = newTime > latestTime ? latestTime : newTime;
        }

        bool IsActive(Button button)
        {
            // White text marks the active button, which matches SetActive.
            return button.TextColor == Xamarin.Forms.Color.White;
        }

        void SetActive(Button button)
        {
            button.BackgroundColor = Xamarin.Forms.Color.FromHex((string)Xamarin.Forms.Application.Current.Resources["primaryColor"]);
            button.TextColor = Xamarin.Forms.Color.White;
        }

        void SetInactive(Button button)
        {
            button.BackgroundColor = Xamarin.Forms.Color.White;
            button.TextColor = Xamarin.Forms.Color.Black;
        }

        async void ScheduleCall_Clicked(object sender, EventArgs e)
        {
            // Subtracts the hour offset that DateService reports before the time is stored
            // globally.
            var timeInEDT = Time.AddHours(-DateService.GetOffsetDifference());
            GlobalStateService.SetScheduledTime(timeInEDT);
            await NavigationService.NavigateToContactPage();
        }
    }
}
