/*
 * Describes where a video comes from. The abstract VideoSource has factory methods that create
 * URI, file or resource subclasses. Its type converter lets a plain string in XAML become a
 * VideoSource: absolute non-file URIs go to FromUri, and all other non-blank strings go to
 * FromResource. FromFile is reached only by calling it directly.
 */
using System;
using Xamarin.Forms;

namespace calrorix
{
    [TypeConverter(typeof(VideoSourceConverter))]
    public abstract class VideoSource : Element {
        
        public static VideoSource FromUri(string uri)
        {
            return new UriVideoSource()
            {
                Uri = uri
            };
        }

        public static VideoSource FromFile(string file)
        {
            return new FileVideoSource()
            {
                File = file
            };
        }

        public static VideoSource FromResource(string path)
        {
            return new ResourceVideoSource()
            {
                Path = path
            };
        }
    }
    
    
    public class VideoSourceConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                // Example: an http address becomes a UriVideoSource, while "videos/intro.mp4" or a
                // file: URI becomes a ResourceVideoSource.
                if (Uri.TryCreate(value, UriKind.Absolute, out Uri imageUri) && imageUri.Scheme != "file")
                    return VideoSource.FromUri(value);
                else
                    return VideoSource.FromResource(value);
            }

            // Null, empty or whitespace values cannot be converted and throw.
            throw new InvalidOperationException("Cannot convert null or whitespace to ImageSource");
        }
    }
}
