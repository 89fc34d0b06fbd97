// Stand-in for the app's two outside services: starts the CSG quotes API and the HubSpot form stand-ins on one
// web server bound to 127.0.0.1.
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Servers
{
    public static class Servers
    {
        /// <summary>
        /// Starts both stand-ins on the port (0: a free one); app.Urls tells where.
        /// </summary>
        public static WebApplication Start(int port)
        {
            var builder = WebApplication.CreateBuilder();
            builder.Logging.ClearProviders();
            var app = builder.Build();
            app.Urls.Add($"http://127.0.0.1:{port}");
            QuotesApi.Map(app);
            HubspotForm.Map(app);
            app.Start();
            return app;
        }
    }
}
