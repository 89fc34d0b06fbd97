// Stand-in for the app's two outside services, the CSG quotes API and the HubSpot form: serves both on
// 127.0.0.1, on the port given as the argument (5080 unless given).
using System.Linq;
using Microsoft.Extensions.Hosting;

namespace Servers
{
    static class Program
    {
        static void Main(string[] args)
        {
            var app = Servers.Start(args.Length > 0 ? int.Parse(args[0]) : 5080);
            System.Console.WriteLine($"quotes API and HubSpot form stand-ins on {app.Urls.First()}");
            app.WaitForShutdown();
        }
    }
}
