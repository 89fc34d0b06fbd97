/*
 * Fetches Medicare Advantage quotes for a ZIP code from a REST service, which requires a token
 * obtained by posting an API key. GetQuotes first calls Authenticate, which reuses the cached
 * Token and TokenExpiration fields when possible and otherwise calls MakeAuthenticationRequest and
 * stores the new values. The token then goes in a header on the quotes request, and each returned
 * JSON row is mapped to a Quote by the factory. Non-OK status codes are reported through the
 * Success flag of QuoteResult.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using RestSharp;
using System.Linq;
using System.Collections.Generic;
using calrorix.Models;

namespace calrorix.Services
{
    public class CSGAPIRepository
    {
        /// <summary>
        /// Quotes is null when authentication failed and an empty list when the quote request
        /// itself returned a non-OK status; QuoteService relies on this difference.
        /// </summary>
        public class QuoteResult {
            public IEnumerable<Quote> Quotes { get; set; }
            public bool Success { get; set; }
        }

        private readonly string BaseUrl = Environment.GetEnvironmentVariable("CSG_API_URL") ?? "https://csgapi.appspot.com/v1/";

        private readonly string Key = "YOUR_CSG_API_KEY";

        private string Token = "";

        /// <summary>
        /// Starts at the current time and Token starts blank, so the first call to Authenticate
        /// always requests a new token.
        /// </summary>
        private DateTime TokenExpiration = DateTime.UtcNow;
        private async Task<bool> Authenticate() {
            // The cached token is reused only if its expiry is more than five minutes away; for
            // example, a token expiring at 12:04 and checked at 12:00 is replaced.
            if (!String.IsNullOrWhiteSpace(Token) && TokenExpiration > DateTime.UtcNow.AddMinutes(5)) return true;
            IRestResponse<AuthenticationResponse> result = await MakeAuthenticationRequest();
            // On failure the cached Token and TokenExpiration are left as they were.
            if (result.StatusCode != HttpStatusCode.OK) return false;
            Token = result.Data.token;
            TokenExpiration = result.Data.expires_date;
            return true;
        }   

        public async Task<QuoteResult> GetQuotes(string zipcode) {
            bool authenticationResult = await Authenticate();
            if (!authenticationResult) {
                return new QuoteResult() {
                    Success = false
                };
            }
            string endpoint = "medicare_advantage/quotes.json?zip5=" + zipcode;
            RestClient client = new RestClient(BaseUrl);
            RestRequest request = new RestRequest(endpoint, Method.GET);
            request.AddHeader("x-api-token", Token);

            IRestResponse<List<QuoteJSON>> result = await client.ExecuteTaskAsync<List<QuoteJSON>>(request);
            if (result.StatusCode != HttpStatusCode.OK) {
                return new QuoteResult()
                {
                    Success = false,
                    Quotes = new List<Quote>()
                };
            }
            return new QuoteResult() {
                Success = true,
                Quotes = result.Data.Select(q => Factories.QuoteFactory.CreateQuote(q))
            };
        }

        /// <summary>
        /// Property names match the service's snake_case JSON fields so RestSharp can deserialize
        /// them by name; the numeric fields are nullable so that missing values deserialize as
        /// null.
        /// </summary>
        public class QuoteJSON
        {
            public string key { get; set; }
            public string organization_name { get; set; }
            public string contract_id { get; set; }
            public string plan_id { get; set; }
            public string plan_name { get; set; }
            public string in_network_moop { get; set; }
            public int? part_b_reduction { get; set; }
            public double? month_rate { get; set; }
            public double? overall_star_rating { get; set; }
            public List<Benefit> benefits { get; set; }

        }

        public class Benefit
        {
            public string full_description { get; set; }
            public bool? pd_view_display { get; set; }
            public string benefit_type { get; set; }
        }

        /// <summary>
        /// Posts a JSON body of the form {"key": Key} to auth.json and returns the raw response;
        /// Authenticate checks the status code.
        /// </summary>
        private async Task<IRestResponse<AuthenticationResponse>> MakeAuthenticationRequest() {
            RestClient client = new RestClient(BaseUrl);
            string endpoint = "auth.json";
            RestRequest request = new RestRequest(endpoint, Method.POST);
            request.AddJsonBody(new
            {
                key = Key
            });
            // The 5000 ms timeout applies only to authentication; the quotes request uses the
            // client's default.
            request.Timeout = 5000;

            IRestResponse<AuthenticationResponse> result = await client.ExecuteTaskAsync<AuthenticationResponse>(request);
            return result;
        }

        private class AuthenticationResponse {
            public string token { get; set; }
            public DateTime expires_date { get; set; }
        }
    }
}
