/*
 * An empty class that holds no settings yet.
 */
using Xamarin.Forms;

namespace calrorix.Models
{
    public class TextSizeConfiguration
    {
    }
}
