using Xamarin.Forms;

namespace calrorix.Components
{
    /// <summary>
    /// Draws the SVG embedded in this assembly under ResourceId, in the colour set by SetColor;
    /// the drawing is the platform renderer's part.
    /// </summary>
    public class SVG : View
    {
        public static readonly BindableProperty ResourceIdProperty =
            BindableProperty.Create(nameof(ResourceId), typeof(string), typeof(SVG));

        public string ResourceId
        {
            get { return (string)GetValue(ResourceIdProperty); }
            set { SetValue(ResourceIdProperty, value); }
        }

        public Color Color { get; private set; }

        public void SetColor(string hex)
        {
            Color = Color.FromHex(hex);
        }
    }
}
