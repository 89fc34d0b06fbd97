/*
 * Writes user details and the scheduled call time onto the running App's shared state, and reads
 * the plan-visibility setting from its Configuration. Each member casts Application.Current to
 * App, so it works only when the current application is that type.
 */
using System;
using calrorix.Models;
using Xamarin.Forms;

namespace calrorix.Services
{
    public static class GlobalStateService
    {
        public static void SetName(string name) => ((App)Application.Current).User.FirstName = name;
        public static void SetZipCode(string zipcode) => ((App)Application.Current).User.ZipCode = zipcode;
        public static void SetBirthYear(string birthYear) => ((App)Application.Current).User.BirthYear = birthYear;
        public static void SetPhone(string phone) => ((App)Application.Current).User.Phone = phone;
        public static void SetEmail(string email) => ((App)Application.Current).User.Email = email;
        public static void SetScheduledTime(DateTime datetime) => ((App)Application.Current).ScheduledTime = datetime;
        /// <summary>
        /// Returns true when the configuration's ViewPlans is false.
        /// </summary>
        public static bool HidePlans() => !((App)Application.Current).Configuration.ViewPlans;
    }
}
