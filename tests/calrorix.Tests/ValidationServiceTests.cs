/*
 * Table tests of ValidationService's field checks, each giving a result with Success and a Message
 * that is empty on success. A null, blank or whitespace value gets the "Please enter your …"
 * message, and a wrong format gets the "valid" message.
 */
using calrorix.Services;
using Xunit;

namespace calrorix.Tests
{
    public class ValidationServiceTests
    {
        /// <summary>
        /// Only the masked form passes; ten bare digits are rejected.
        /// </summary>
        [Theory]
        [InlineData(null, false, "Please enter your phone number")]
        [InlineData("5551234567", false, "Please enter a valid phone number")]
        [InlineData("(555) 123-456", false, "Please enter a valid phone number")]
        [InlineData("(555) 123-4567", true, "")]
        public void PhoneMustHaveTheMaskedForm(string phone, bool success, string message)
        {
            var result = ValidationService.ValidatePhone(phone);
            Assert.Equal(success, result.Success);
            Assert.Equal(message, result.Message);
        }

        /// <summary>
        /// An address without "@" is rejected.
        /// </summary>
        [Theory]
        [InlineData(" ", false, "Please enter your email")]
        [InlineData("ann.example.com", false, "Please enter a valid email address")]
        [InlineData("ann@example.com", true, "")]
        public void EmailMustBeAnAddress(string email, bool success, string message)
        {
            var result = ValidationService.ValidateEmail(email);
            Assert.Equal(success, result.Success);
            Assert.Equal(message, result.Message);
        }

        /// <summary>
        /// Four characters fail and five pass.
        /// </summary>
        [Theory]
        [InlineData("", false, "Please enter your zip code")]
        [InlineData("1234", false, "Please enter a valid zip code")]
        [InlineData("12345", true, "")]
        public void ZipCodeNeedsFiveCharacters(string zipcode, bool success, string message)
        {
            var result = ValidationService.ValidateZipcode(zipcode);
            Assert.Equal(success, result.Success);
            Assert.Equal(message, result.Message);
        }

        /// <summary>
        /// A whitespace-only first name counts as missing, and the birth year is a nullable number.
        /// </summary>
        [Fact]
        public void FirstNameAndBirthYearMustBeGiven()
        {
            Assert.Equal("Please enter your first name", ValidationService.ValidateFirstName("  ").Message);
            Assert.True(ValidationService.ValidateFirstName("Ann").Success);
            Assert.Equal("Please enter your year of birth", ValidationService.ValidateBirthYear(null).Message);
            Assert.True(ValidationService.ValidateBirthYear(1950).Success);
        }
    }
}
