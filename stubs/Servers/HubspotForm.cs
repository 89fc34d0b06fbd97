// Stand-in for the HubSpot form: takes x-www-form-urlencoded submissions, prints each on one line and keeps them,
// in order, for a test in the same process to read.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Servers
{
    public static class HubspotForm
    {
        public record Submission(string Portal, string Form, Dictionary<string, string> Fields);

        public static ConcurrentQueue<Submission> Submissions { get; } = new ConcurrentQueue<Submission>();

        public static void Map(WebApplication app)
        {
            app.MapPost("/uploads/form/v2/{portal}/{form}", async (HttpRequest request, string portal, string form) =>
            {
                var fields = (await request.ReadFormAsync()).ToDictionary(f => f.Key, f => f.Value.ToString());
                Submissions.Enqueue(new Submission(portal, form, fields));
                Console.WriteLine($"hubspot {portal} {form} " + string.Join(" ", fields.Select(f => $"{f.Key}={f.Value}")));
                return Results.NoContent();
            });
        }
    }
}
