/*
 * Plain holder for a person's contact details, all stored as strings without validation.
 */
namespace calrorix.Models
{
    public class User
    {
        public string FirstName { get; set; }
        public string ZipCode { get; set; }
        public string BirthYear { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
    }
}
