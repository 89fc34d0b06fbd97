/*
 * A video view that holds its source and playback figures as bindable properties and plays nothing
 * itself. The three commands only raise events, so whatever subscribes to them does the work and
 * may write Duration and Position back.
 */
using System;
using Xamarin.Forms;

namespace calrorix
{
    /// <summary>
    /// Video view whose playing is the platform renderer's part: Play, Pause and Stop raise the
    /// events that the renderer acts on.
    /// </summary>
    public class VideoPlayer : View
    {
        /// <summary>
        /// Null by default, so a player whose source is never set has nothing to play.
        /// </summary>
        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(VideoSource), typeof(VideoPlayer), null);

        /// <summary>
        /// Duration and Position both start at zero and change only when something sets them.
        /// </summary>
        public static readonly BindableProperty DurationProperty =
            BindableProperty.Create(nameof(Duration), typeof(TimeSpan), typeof(VideoPlayer), new TimeSpan());

        public static readonly BindableProperty PositionProperty =
            BindableProperty.Create(nameof(Position), typeof(TimeSpan), typeof(VideoPlayer), new TimeSpan());

        public event EventHandler PlayRequested;
        public event EventHandler PauseRequested;
        public event EventHandler StopRequested;

        public VideoSource Source
        {
            get { return (VideoSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public TimeSpan Duration
        {
            get { return (TimeSpan)GetValue(DurationProperty); }
            set { SetValue(DurationProperty, value); }
        }

        public TimeSpan Position
        {
            get { return (TimeSpan)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }

        /// <summary>
        /// The null-conditional call means Play, Pause and Stop do nothing while no handler is
        /// subscribed.
        /// </summary>
        public void Play() => PlayRequested?.Invoke(this, EventArgs.Empty);

        public void Pause() => PauseRequested?.Invoke(this, EventArgs.Empty);

        public void Stop() => StopRequested?.Invoke(this, EventArgs.Empty);
    }
}
