/*
 * Unit tests of QuoteFactory's static helpers, which turn the quotes API's JSON into display
 * values: the monthly rate, the insurer logo, the primary care copay, benefit availability and the
 * plan name. They need no kiosk, so they don't derive from KioskTest.
 */
using System.Collections.Generic;
using System.Globalization;
using calrorix.Factories;
using Xunit;
using static calrorix.Services.CSGAPIRepository;

namespace calrorix.Tests
{
    public class QuoteFactoryTests
    {
        /// <summary>
        /// Builds a benefit entry with only its type and full description set.
        /// </summary>
        static Benefit Benefit(string type, string description) =>
            new Benefit { benefit_type = type, full_description = description };

        [Fact]
        public void MonthlyRateIsGivenInCents()
        {
            // Currency formatting follows the current culture, so it is fixed to en-US to make the
            // expected strings hold; 4550 cents gives $45.50.
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            Assert.Equal("$45.50", QuoteFactory.GetMonthlyRate(4550));
            Assert.Equal("$0.00", QuoteFactory.GetMonthlyRate(0));
            Assert.Equal("$ --", QuoteFactory.GetMonthlyRate(null));
        }

        /// <summary>
        /// Coventry gets the Aetna logo, "Humana Blue" names Humana first and gets Humana's logo,
        /// and unknown or blank names get an empty name.
        /// </summary>
        [Theory]
        [InlineData("Aetna Medicare", "calrorix.SVG.aetna-logo.svg")]
        [InlineData("Coventry Health Care", "calrorix.SVG.aetna-logo.svg")]
        [InlineData("UnitedHealthcare", "calrorix.SVG.UHC-logo.svg")]
        [InlineData("Humana", "calrorix.SVG.humana-logo.svg")]
        [InlineData("Cigna", "calrorix.SVG.cigna-logo.svg")]
        [InlineData("Blue Cross", "calrorix.SVG.bcbs-logo.svg")]
        [InlineData("Humana Blue", "calrorix.SVG.humana-logo.svg")]
        [InlineData("WellCare", "")]
        [InlineData(" ", "")]
        public void LogoIsChosenByTheFirstInsurerNamed(string organization, string logo)
        {
            Assert.Equal(logo, QuoteFactory.GetLogoName(organization));
        }

        [Fact]
        public void PCPCopayNeedsAnOfficeVisitEntryWithAnAmount()
        {
            // No office-visit entry gives an empty string, and an entry without a dollar amount
            // gives "--". The amount is taken with or without a space after the colon, cents
            // included.
            Assert.Equal("", QuoteFactory.GetPCPCopay(new List<Benefit> { Benefit("Dental services", "$0 copay") }));
            Assert.Equal("--", QuoteFactory.GetPCPCopay(new List<Benefit> { Benefit("Doctor's office visits", "Not covered") }));
            Assert.Equal("$20", QuoteFactory.GetPCPCopay(new List<Benefit> { Benefit("Doctor's office visits", "Primary Physician: $20 copay") }));
            Assert.Equal("$5.50", QuoteFactory.GetPCPCopay(new List<Benefit> { Benefit("Doctor's office visits", "Primary Physician:$5.50 copay") }));
        }

        [Fact]
        public void BenefitIsAvailableOnlyWithADescription()
        {
            // An empty description counts as unavailable, the same as a missing benefit type.
            var benefits = new List<Benefit> { Benefit("Dental services", "Cleanings"), Benefit("Vision services", "") };
            Assert.True(QuoteFactory.CheckAvailability(benefits, "Dental services"));
            Assert.False(QuoteFactory.CheckAvailability(benefits, "Vision services"));
            Assert.False(QuoteFactory.CheckAvailability(benefits, "Hearing services"));
        }

        [Fact]
        public void PlanNameJoinsTheGivenParts()
        {
            // With plan_id null, only the plan name and contract id are joined; no rating is
            // given, and Rating comes out 0.
            var quote = QuoteFactory.CreateQuote(new QuoteJSON
            {
                plan_name = "Value Plan",
                contract_id = "H1234",
                plan_id = null,
                organization_name = "Humana",
                benefits = new List<Benefit>()
            });
            Assert.Equal("Value Plan - H1234", quote.PlanName);
            Assert.Equal(0, quote.Rating);
        }
    }
}
