/*
 * Checks signup form fields one at a time. Each method returns a ValidationResult with Success and
 * a message to show the user, and the message is empty on success. Blank input is rejected first
 * with a "please enter" message. A format check follows where one exists, with its own message.
 * First name and birth year are checked only for presence.
 */
using System;
using System.Net.Mail;
using System.Text.RegularExpressions;
using calrorix.Models;

namespace calrorix.Services
{
    public static class ValidationService
    {
        public static ValidationResult ValidatePhone(string phone) {
            if (String.IsNullOrWhiteSpace(phone)) return new ValidationResult()
            {
                Message  = "Please enter your phone number",
                Success = false
            };
            // Only the exact form "(123) 456-7890" passes, with one space after the parenthesis
            // and no extra characters. The regex is rebuilt on every call.
            Regex regex = new Regex(@"^\(\d{3}\) \d{3}-\d{4}$");
            if (!regex.IsMatch(phone)) return new ValidationResult()
            {
                Message = "Please enter a valid phone number",
                Success = false
            };
            return new ValidationResult()
            {
                Message = "",
                Success = true
            };
        }   

        public static ValidationResult ValidateEmail(string email) {
            if (String.IsNullOrWhiteSpace(email)) return new ValidationResult()
            {
                Message = "Please enter your email",
                Success = false
            };
            if (!IsValidEmail(email)) return new ValidationResult()
            {
                Message = "Please enter a valid email address",
                Success = false
            };
            return new ValidationResult()
            {
                Message = "",
                Success = true
            };
        }   

        public static ValidationResult ValidateFirstName(string name) {
            if (String.IsNullOrWhiteSpace(name)) return new ValidationResult()
            {
                Message = "Please enter your first name",
                Success = false
            };
            return new ValidationResult()
            {
                Message = "",
                Success = true
            };
        }   

        public static ValidationResult ValidateZipcode(string zipcode) {
            if (String.IsNullOrWhiteSpace(zipcode)) return new ValidationResult()
            {
                Message = "Please enter your zip code",
                Success = false
            };
            // Only the length is checked: "1234" fails, while "123456" or "12a45" passes.
            if (zipcode.Length < 5) return new ValidationResult()
            {
                Message = "Please enter a valid zip code",
                Success = false
            };
            return new ValidationResult()
            {
                Message = "",
                Success = true
            };
        }   

        /// <summary>
        /// Takes the picker's selected item, and any non-null value passes.
        /// </summary>
        public static ValidationResult ValidateBirthYear(object selectedItem) {
            if (selectedItem==null) return new ValidationResult()
            {
                Message = "Please enter your year of birth",
                Success = false
            };
            return new ValidationResult()
            {
                Message = "",
                Success = true
            };
        }  


        private static bool IsValidEmail(string email)
        {
             try {
                // Uses the data-annotations email check, and any exception it throws counts as
                // invalid.
                return new System.ComponentModel.DataAnnotations.EmailAddressAttribute().IsValid(email);
            }
            catch {
                return false;
            }
        }
    }
}
