/*
 * Pairs a success flag with a message to show.
 */
namespace calrorix.Models
{
    public class ValidationResult
    {
        public string Message { get; set; }
        public bool Success { get; set; }
    }
}
