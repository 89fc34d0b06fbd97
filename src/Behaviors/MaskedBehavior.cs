using System.Linq;
using System.Text;
using Xamarin.Forms;

namespace calrorix.Behaviors
{
    /// <summary>
    /// Keeps an entry's text in the form of Mask: the typed digits fill its X places in order and
    /// its other characters stand between them, up to the last digit.
    /// </summary>
    public class MaskedBehavior : Behavior<Entry>
    {
        public string Mask { get; set; }

        protected override void OnAttachedTo(Entry entry)
        {
            entry.TextChanged += OnEntryTextChanged;
            base.OnAttachedTo(entry);
        }

        protected override void OnDetachingFrom(Entry entry)
        {
            entry.TextChanged -= OnEntryTextChanged;
            base.OnDetachingFrom(entry);
        }

        void OnEntryTextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = (Entry)sender;
            string digits = new string((e.NewTextValue ?? "").Where(char.IsDigit).ToArray());
            var masked = new StringBuilder();
            int next = 0;
            foreach (char place in Mask)
            {
                if (next == digits.Length)
                    break;
                masked.Append(place == 'X' ? digits[next++] : place);
            }
            entry.Text = masked.ToString();
        }
    }
}
