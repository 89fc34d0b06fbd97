/*
 * Starts the app: reads the branding and feature settings from the JSON file embedded in the
 * assembly, copies its two colours into the application resources, and opens on the screen-saver
 * page inside a navigation stack.
 */
using System;
using System.IO;
using calrorix.Models;
using calrorix.Pages;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace calrorix
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        /// <summary>
        /// The visitor's details, kept while the kiosk session lasts.
        /// </summary>
        public User User { get; set; } = new User();
        public Configuration Configuration { get; set; }
        public DateTime ScheduledTime { get; set; }

        public App()
        {
            InitializeComponent();

            // Configuration must be loaded here, before the resource lines below read its colours.
            using (Stream stream = GetType().Assembly.GetManifestResourceStream("calrorix.configuration.json"))
            using (StreamReader reader = new StreamReader(stream))
            {
                Configuration = JsonConvert.DeserializeObject<Configuration>(reader.ReadToEnd());
            }
            // The pages read the branding colours as hex strings.
            Resources["primaryColor"] = Configuration.PrimaryColor;
            Resources["secondaryColor"] = Configuration.SecondaryColor;

            // A NavigationPage root lets the pages push onto the screen saver and pop back to it.
            MainPage = new NavigationPage(new ScreenSaverPage());
        }
    }
}
