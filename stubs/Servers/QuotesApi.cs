// Stand-in for the CSG quotes API: issues tokens for a key, and answers Medicare Advantage quotes for a zip code
// from plans.json, each plan listing the zip codes of its service area.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Servers
{
    public static class QuotesApi
    {
        static readonly ConcurrentDictionary<string, DateTime> tokens = new ConcurrentDictionary<string, DateTime>();

        public static void Map(WebApplication app)
        {
            app.MapPost("/v1/auth.json", (AuthRequest request) =>
            {
                // Any non-empty key gets a token here, with no check of the key against an account
                // as the real quotes API makes.
                if (string.IsNullOrEmpty(request?.key))
                    return Results.Unauthorized();
                string token = Guid.NewGuid().ToString("N");
                DateTime expires = DateTime.UtcNow.AddHours(1);
                tokens[token] = expires;
                return Results.Json(new { token, expires_date = expires });
            });

            app.MapGet("/v1/medicare_advantage/quotes.json", (HttpRequest request, string zip5) =>
            {
                string token = request.Headers["x-api-token"];
                if (token == null || !tokens.TryGetValue(token, out DateTime expires) || expires < DateTime.UtcNow)
                    return Results.Unauthorized();
                var plans = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "plans.json"))).AsArray();
                var inArea = plans.Where(p => p["zip5"].AsArray().Any(z => (string)z == zip5));
                return Results.Text(new JsonArray(inArea.Select(p => p.DeepClone()).ToArray()).ToJsonString(), "application/json");
            });
        }

        public class AuthRequest
        {
            public string key { get; set; }
        }
    }
}
