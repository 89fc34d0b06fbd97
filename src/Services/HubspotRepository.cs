/*
 * Submits form data to the HubSpot forms upload endpoint, whose path is built from the portal and
 * form ids. Send turns a JSON object into a string dictionary, URL-encodes it as form data and
 * posts it as the raw request body. The response is not examined.
 */
using System;
using System.Threading.Tasks;
using RestSharp;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;

namespace calrorix.Services
{
    public class HubspotRepository
    {
        private readonly string PortalId = "YOUR_HUBSPOT_PORTAL_ID";
        private readonly string FormId = "YOUR_HUBSPOT_FORM_ID";

        private readonly string BaseUrl = Environment.GetEnvironmentVariable("HUBSPOT_URL") ?? "https://forms.hubspot.com";
        private string Endpoint
        {
            get { return "uploads/form/v2/" + PortalId + "/" + FormId; }
        }

        public async Task Send(string body) {
            RestClient client = new RestClient(BaseUrl);
            RestRequest request = new RestRequest(Endpoint, Method.POST);
            
            // The body must be a JSON object of name/value pairs; each pair becomes one form
            // field.
            Dictionary<string, string> requestParams = JsonConvert.DeserializeObject<Dictionary<string, string>>(body);
            using (FormUrlEncodedContent urlEncoded = new FormUrlEncodedContent(requestParams))
            {
                string payload = await urlEncoded.ReadAsStringAsync();
                // With ParameterType.RequestBody, RestSharp uses the parameter name as the content
                // type and sends the payload unchanged.
                request.AddParameter("application/x-www-form-urlencoded", payload, ParameterType.RequestBody);
                await client.ExecuteTaskAsync(request);
            }
        }
    }
}
