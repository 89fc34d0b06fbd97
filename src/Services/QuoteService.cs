/*
 * Narrows the repository's quotes to the organizations listed in the app configuration. It drops
 * plans whose in-network maximum out-of-pocket is blank or contains "N/A" or "$0", and orders the
 * rest by organization name. A null result means authentication failed, and an empty list means no
 * quotes came back.
 */
using System;
using System.Threading.Tasks;
using calrorix.Models;
using System.Linq;
using System.Collections.Generic;
using Xamarin.Forms;

namespace calrorix.Services
{
    public class QuoteService
    {
        private CSGAPIRepository repository;

        public QuoteService(CSGAPIRepository repository)
        {
            this.repository = repository;
        }   
        public async Task<List<Quote>> GetQuotes(string zipcode) {
            var result = await repository.GetQuotes(zipcode);
            // Passes null on so callers can tell an authentication failure from an empty result.
            if (result.Quotes == null) return null;
            if (result.Quotes.ToList().Count == 0) return new List<Quote>();

            List<string> organizations = ((App)Application.Current).Configuration.OrganizationNames;
            IEnumerable<Quote> restrictToConfiguration = result.Quotes
                .Where(q => organizations.Exists(o => o == q.OrganizationName));
            // Example: "$3,400" is kept, while "N/A" and "$0" are dropped.
            IEnumerable<Quote> withMax = restrictToConfiguration.Where(q => !String.IsNullOrWhiteSpace(q.InNetworkMaxOutOfPocket) && (!q.InNetworkMaxOutOfPocket.Contains("N/A") && !q.InNetworkMaxOutOfPocket.Contains("$0")));
            // OrderBy is stable, so quotes from the same organization keep the order the service
            // returned.
            return withMax.OrderBy(q => q.OrganizationName).ToList();
        }
        
    }
}
