/*
 * Turns one raw quote record into a display-ready Quote, where every text field is already
 * formatted for the screen. CreateQuote copies the plain fields and then hands each derived value
 * to a static helper: the monthly rate to GetMonthlyRate, the organization name to GetLogoName
 * (which uses Has), and the benefit list to GetPCPCopay and CheckAvailability. No state is shared
 * between calls. The benefits list must be non-null, because both benefit helpers query it
 * directly.
 */
using calrorix.Models;
using static calrorix.Services.CSGAPIRepository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace calrorix.Factories
{
    public static class QuoteFactory
    {
        public static Quote CreateQuote(QuoteJSON quote)
        {
            Quote result = new Quote
            {
                OrganizationName = quote.organization_name,
                InNetworkMaxOutOfPocket = quote.in_network_moop,
            };
            // Blank parts are dropped before joining. For example, "Plan X", "H1234" and an empty
            // plan id give "Plan X - H1234".
            result.PlanName = String.Join(" - ", new List<string> { quote.plan_name, quote.contract_id, quote.plan_id }.Where(s => !string.IsNullOrEmpty(s)));

            // A missing reduction yields an empty string rather than a sentence. A value of 15
            // gives "Get 15/mo back on Part B Premium".
            result.PartBPremium = !quote.part_b_reduction.HasValue ? "" : $"Get {quote.part_b_reduction}/mo back on Part B Premium";
            // A missing star rating is stored as 0.
            result.Rating = quote.overall_star_rating ?? 0;
            result.PCPCopay = GetPCPCopay(quote.benefits);
            result.IsDentalAvailable = CheckAvailability(quote.benefits, "Dental services");
            result.IsVisionAvaiable = CheckAvailability(quote.benefits, "Vision services");
            result.IsHearingAvailable = CheckAvailability(quote.benefits, "Hearing services");
            result.IsRxAvailable = CheckAvailability(quote.benefits, "Outpatient prescription drugs");
            result.Logo = GetLogoName(quote.organization_name);
            result.MonthlyRateValue = GetMonthlyRate(quote.month_rate);
            return result;
        }

        /// <summary>
        /// The input is in cents. Null gives the placeholder "$ --".
        /// </summary>
        public static string GetMonthlyRate(double? monthlyRate)
        {
            if (!monthlyRate.HasValue)
                return "$ --";
            // Dividing by 100 converts cents to dollars. For example, 2550 becomes 25.5, which
            // "C2" renders as "$25.50" under a US culture. The symbol and separators follow the
            // current culture.
            double modifiedMonthlyRate = monthlyRate.Value
                / 100;
            return modifiedMonthlyRate.ToString("C2");
        }

        /// <summary>
        /// Checks run in order and the first hit wins, so "Humana Blue" maps to the Humana name.
        /// Blank or whitespace-only input, and names that match nothing, give an empty string.
        /// </summary>
        public static string GetLogoName(string organizationName)
        {
            if (string.IsNullOrWhiteSpace(organizationName))
                return "";
            if (Has(organizationName, "Aetna", "Coventry"))
                return "calrorix.SVG.aetna-logo.svg";
            if (Has(organizationName, "UnitedHealthCare"))
                return "calrorix.SVG.UHC-logo.svg";
            if (Has(organizationName, "Humana"))
                return "calrorix.SVG.humana-logo.svg";
            if (Has(organizationName, "Cigna"))
                return "calrorix.SVG.cigna-logo.svg";
            if (Has(organizationName, "Blue", "Shield", "BCBS"))
                return "calrorix.SVG.bcbs-logo.svg";
            else
                return "";
        }

        /// <summary>
        /// Returns true if any word appears anywhere in the text as a substring, ignoring case.
        /// With no words it returns false.
        /// </summary>
        public static bool Has(string text, params string[] words)
        {
            return words.Any(w => text.IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        public static string GetPCPCopay(List<Benefit> benefits)
        {
            // Only an exact, case-sensitive type match counts. Only the first such benefit is
            // used.
            Benefit benefit = benefits.Where(v => v.benefit_type == "Doctor's office visits").FirstOrDefault();
            if (benefit == null)
                return "";
            string full_description = benefit.full_description;
            // The leading brackets form a character class, so this matches one character from that
            // set followed by a "$" amount; only the captured amount is returned.
            Regex pattern = new Regex(@"[Primary Physician:](\$\w[^\s]*)");
            Match match = pattern.Match(full_description);
            // With a description such as "Primary Physician: $20 copay", group 1 is "$20". A
            // description with no match gives "--".
            return match.Success ? match.Groups[1].Value : "--";
        }

        public static bool CheckAvailability(List<Benefit> benefits, string benefitType)
        {
            // True only when a benefit has exactly this type and a non-empty description. An empty
            // list gives false.
            return benefits.Exists(b => b.benefit_type == benefitType && !string.IsNullOrEmpty(b.full_description));
        }
    }
}
