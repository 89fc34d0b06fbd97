/*
 * Groups text-size settings under a single public field.
 */
namespace calrorix.Models
{
    public class SizeConfiguration
    {
        public TextSizeConfiguration TextSize;
    }
}
