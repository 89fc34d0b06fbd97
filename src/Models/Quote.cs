/*
 * A view model filled by QuoteFactory.CreateQuote, where most values are strings already formatted
 * for display.
 */
namespace calrorix.Models
{
    public class Quote
    {
        /// <summary>
        /// Empty when no known organization name matches.
        /// </summary>
        public string Logo { get; set; }
        public string InNetworkMaxOutOfPocket { get; set; }
        public string PlanName { get; set; }
        public string PartBPremium { get; set; }
        public string MonthlyRateValue { get; set; }
        /// <summary>
        /// 0 stands for a missing star rating.
        /// </summary>
        public double Rating { get; set; }
        public string PCPCopay { get; set; }
        public bool IsDentalAvailable { get; set; }
        public bool IsVisionAvaiable { get; set; }
        public bool IsHearingAvailable { get; set; }
        public bool IsRxAvailable { get; set; }
        public string OrganizationName { get; set; }
    }
}
