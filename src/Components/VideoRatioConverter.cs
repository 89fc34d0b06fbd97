using System;
using System.Globalization;
using Xamarin.Forms;

namespace calrorix.Components
{
    /// <summary>
    /// Multiplies the bound value by the ConverterParameter, e.g. a width by .5625 for a 16:9
    /// height.
    /// </summary>
    public class VideoRatioConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ToDouble(value, CultureInfo.InvariantCulture)
                * System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
