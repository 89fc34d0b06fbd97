/*
 * A video source that names a file on the device through a bindable File path.
 */
using Xamarin.Forms;

namespace calrorix
{
    /// <summary>
    /// A video file on the device.
    /// </summary>
    public class FileVideoSource : VideoSource
    {
        /// <summary>
        /// Bindable, so XAML or a binding can set the path; it is null until set.
        /// </summary>
        public static readonly BindableProperty FileProperty =
            BindableProperty.Create(nameof(File), typeof(string), typeof(FileVideoSource));

        public string File
        {
            get { return (string)GetValue(FileProperty); }
            set { SetValue(FileProperty, value); }
        }
    }
}
