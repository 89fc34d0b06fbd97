/*
 * Shows one month as a tappable grid and reports the chosen day. The constructor sets the shared
 * static month to the minimum call time's month, then builds the chevrons and the grid. Each
 * forward or back tap moves that month and rebuilds the whole grid. Every day cell comes from
 * CreateDayLabel, whose tap handler stores the date, restyles through MarkActive and calls
 * OnChange. MarkActive keeps the one highlighted frame, its label and the label's former color in
 * fields, so the previous mark can be undone.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using calrorix.Services;

namespace calrorix.Components
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Calendar : ContentView
    {        
        /// <summary>
        /// The highlighted cell and its label are null until the first mark. After a month change
        /// they can still point at cells that are no longer shown.
        /// </summary>
        Frame ActiveFrame;
        Label ActiveLabel;
        /// <summary>
        /// Holds the text color the active label had before it turned white, so it can be restored
        /// when another cell is marked.
        /// </summary>
        Color ActiveLabelColor;
        /// <summary>
        /// The chosen day, at first the minimum call time's; a tap on a day sets it, and only its own
        /// cell is marked, in whichever month it falls.
        /// </summary>
        DateTime ActiveDate = DateService.GetMinimumCallTime().Date;
        /// <summary>
        /// Called with the tapped date. It must be set before any enabled day is tapped, since it
        /// is invoked with no null check.
        /// </summary>
        public Action<DateTime> OnChange;
        /// <summary>
        /// Holds a day in the month being shown. It is static, so all instances share it, and each
        /// constructor resets it.
        /// </summary>
        static DateTime ReferenceDateTime = DateService.GetMinimumCallTime();

        public Calendar()
        {
            ReferenceDateTime = DateService.GetMinimumCallTime();
            InitializeComponent();
            InitializeForwardBackwardIcons();
            InitializeDaysOfWeek();
        }
        private void InitializeForwardBackwardIcons()
        {
            left.ResourceId = "calrorix.SVG.chevronleft.svg";
            left.SetColor((string)Application.Current.Resources["primaryColor"]);
            right.ResourceId = "calrorix.SVG.chevronright.svg";
            right.SetColor((string)Application.Current.Resources["primaryColor"]);
        }
        Label CreateHeadingLabel(string text)
        {
            var label = new Label{
                Text = text,
            };
            label.HorizontalOptions = LayoutOptions.Center;
            label.HorizontalTextAlignment = TextAlignment.Center;
            label.FontAttributes = FontAttributes.Bold;

            return label;
        }
        Frame CreateDayLabel(DateTime date)
        {
            // ActiveDate holds only a date part and every cell date is built at midnight, so plain
            // equality matches the chosen day.
            bool isActiveDay = date == ActiveDate;
            bool isPassed = date.Date < DateService.GetMinimumCallTime().Date;
            // Weekends and days before the minimum call time's date are drawn gray and ignore
            // taps.
            bool isDisabled = date.DayOfWeek == DayOfWeek.Sunday || date.DayOfWeek == DayOfWeek.Saturday || isPassed;
            Color labelColor = isDisabled ? Color.Gray: Color.Black;

            var label = new Label{
                Text = date.Day.ToString(),
            };
            label.HorizontalOptions = LayoutOptions.Center;
            label.HorizontalTextAlignment = TextAlignment.Center;
            label.TextColor = labelColor;
            label.VerticalOptions = LayoutOptions.Center;
            label.VerticalTextAlignment = TextAlignment.Center;

            var labelWrapper = new StackLayout{
                Orientation = StackOrientation.Horizontal,
                Margin = 0,
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };

            labelWrapper.Children.Add(label);

            var frame = new Frame {
                CornerRadius = (int)Application.Current.Resources["calendarCornerRadius"],
                WidthRequest = 40,
                HeightRequest = 40,
                BackgroundColor = Color.Transparent,
                HasShadow = false,
                Content = labelWrapper,
                Padding = 3,
                HorizontalOptions = LayoutOptions.Center
            };

            var labelGestureRecognizer = new TapGestureRecognizer();
            // The handler captures this cell's date, frame and label, so each cell marks itself.
            labelGestureRecognizer.Tapped += (s,e) => {
                if (!isDisabled)
                {
                    ActiveDate = date;
                    MarkActive(frame, label);
                    OnChange(date);
                }
            };
            frame.GestureRecognizers.Add(labelGestureRecognizer);
            // When a month is redrawn, the chosen day is marked again if it falls in that month.
            if (isActiveDay) MarkActive(frame, label);

            return frame;
        }
        void MarkActive(Frame frame, Label label)
        {
            // The previous mark is undone first, and only then is this label's color saved before
            // it turns white. Reversing these steps would store white as the color to restore.
            if (ActiveFrame != null)
            {
                ActiveFrame.BackgroundColor = Color.Transparent;
            }
            if (ActiveLabel != null)
            {
                ActiveLabel.TextColor = ActiveLabelColor;
            }

            frame.BackgroundColor = Color.FromHex((string)Application.Current.Resources["primaryColor"]);
            ActiveLabelColor = label.TextColor;
            label.TextColor = Color.White;
            ActiveFrame = frame;
            ActiveLabel = label;
        }
        void InitializeDaysOfWeek()
        {
            // Clearing first lets a month change rebuild the grid without stacking new cells over
            // old ones.
            grid.Children.Clear();
            var days = new List<string> { "S", "M", "T", "W", "T", "F", "S" };
            for (int i = 0; i < days.Count; i++)
            {
                var dayHeader = CreateHeadingLabel(days[i]);
                grid.Children.Add(dayHeader, i, 0);

            }
            var totalDays = DateTime.DaysInMonth(ReferenceDateTime.Year, ReferenceDateTime.Month);
            int weekN = 1;
            for (int i = 1; i <= totalDays; i++)
            {
                var date = new DateTime(ReferenceDateTime.Year, ReferenceDateTime.Month, i);
                // DayOfWeek gives 0 for Sunday through 6 for Saturday, matching the header
                // columns. Row 0 holds the headers, weeks start at row 1, and each Saturday moves
                // the next day down a row. For a 31-day month starting on Saturday, day 1 sits at
                // column 6 row 1, day 2 at column 0 row 2, and day 31 at column 1 row 6.
                var offset = (int)date.DayOfWeek;
                var label = CreateDayLabel(date);
                grid.Children.Add(label, offset, weekN);
                if (date.DayOfWeek == DayOfWeek.Saturday) weekN++;
            }
            // The "MMMM" format gives the full month name in the current culture.
            monthAndYear.Text = ReferenceDateTime.ToString("MMMM") + " " + ReferenceDateTime.Year.ToString();
        }

        void Left_Tapped(object sender, System.EventArgs e)
        {
            // Going back is allowed only while the shown month begins later than now. AddMonths clamps
            // the day, for example 31 March becomes 28 or 29 February.
            if (new DateTime(ReferenceDateTime.Year, ReferenceDateTime.Month, 1) > DateTime.Now)
            {
                ReferenceDateTime = ReferenceDateTime.AddMonths(-1);
                InitializeDaysOfWeek();
            }
        }

        void Right_Tapped(object sender, System.EventArgs e)
        {
            // Moving forward has no limit, unlike moving back.
            ReferenceDateTime = ReferenceDateTime.AddMonths(1);
            InitializeDaysOfWeek();
        }
    }
}
