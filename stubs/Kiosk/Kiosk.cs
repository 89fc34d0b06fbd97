// Stand-in for the Android kiosk tablet: does what the platform's launcher does (starts App and shows its
// MainPage), tells pages when they appear and disappear, shows the top page as text and takes the visitor's taps
// and typing. It renders nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using calrorix;
using calrorix.Components;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Kiosk
{
    public class Kiosk : IDisposable
    {
        readonly UiLoop loop = new UiLoop();
        readonly TextWriter output;
        readonly Dictionary<VideoPlayer, string> videos = new Dictionary<VideoPlayer, string>();
        readonly List<(Element Element, string Text)> controls = new List<(Element, string)>();
        Page shown;

        public App App { get; private set; }

        /// <summary>
        /// The top page as last shown: one line per visible element.
        /// </summary>
        public string Screen { get; private set; } = "";

        public List<string> Alerts { get; } = new List<string>();

        public Page TopPage => App.MainPage.Navigation.ModalStack.LastOrDefault()
            ?? ((NavigationPage)App.MainPage).CurrentPage;

        Kiosk(TextWriter output) => this.output = output;

        /// <summary>
        /// Sets Xamarin.Forms going on this thread's UI loop, then starts App and shows its MainPage.
        /// </summary>
        public static Kiosk Start(TextWriter output)
        {
            // A US kiosk: prices in dollars and, unless TZ says otherwise, Eastern time.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("en-US");
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("TZ")))
            {
                Environment.SetEnvironmentVariable("TZ", "America/New_York");
                TimeZoneInfo.ClearCachedData();
            }
            var kiosk = new Kiosk(output);
            kiosk.loop.Enter();
            Device.PlatformServices = new PlatformServices(kiosk.loop);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            MessagingCenter.Subscribe<Page, AlertArguments>(kiosk, Page.AlertSignalName, kiosk.ShowAlert);

            kiosk.App = new App();
            // Enabled by hand here, because no platform renderer exists to enable the page when it
            // is displayed.
            kiosk.App.MainPage.IsPlatformEnabled = true;
            kiosk.App.SendStart();
            kiosk.Refresh();
            return kiosk;
        }

        public void Dispose() => MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);

        void ShowAlert(Page page, AlertArguments alert)
        {
            string line = $"! {alert.Title}: {alert.Message} [{alert.Accept ?? alert.Cancel}]";
            Alerts.Add(line);
            output.WriteLine(line);
            // Answers every alert at once, accepting it when it has an Accept button. A device
            // would instead wait for the visitor to press a button.
            alert.SetResult(alert.Accept != null);
        }

        /// <summary>
        /// Runs the UI loop until the condition holds or the time passes; tells whether it held.
        /// </summary>
        public bool RunUntil(Func<bool> condition, TimeSpan timeout) => loop.RunUntil(condition, timeout, Refresh);

        public bool WaitFor(string text, int seconds = 15) => RunUntil(() => Screen.Contains(text), TimeSpan.FromSeconds(seconds));

        /// <summary>
        /// Does what the visitor did on the UI thread, then runs what it set going until nothing is left.
        /// </summary>
        void Step(Action visitor)
        {
            loop.Enter();
            visitor();
            Refresh();
            loop.RunPending(Refresh);
        }

        void Refresh()
        {
            Page top = TopPage;
            if (top != shown)
            {
                Attach(top);
                top.IsPlatformEnabled = true;
                shown?.SendDisappearing();
                shown = top;
                top.SendAppearing();
            }
            controls.Clear();
            var screen = new StringBuilder($"== {top.GetType().Name}\n");
            Show(top, screen);
            if (screen.ToString() != Screen)
            {
                Screen = screen.ToString();
                output.Write(Screen);
            }
        }

        /// <summary>
        /// Listens to the page's video players, as their renderers would.
        /// </summary>
        void Attach(Element element)
        {
            // No video is decoded here. A player's requests only change the state word written
            // into the screen text, where a renderer would actually play, pause or stop the video.
            if (element is VideoPlayer player && !videos.ContainsKey(player))
            {
                videos[player] = "stopped";
                player.PlayRequested += (s, e) => videos[player] = "playing";
                player.PauseRequested += (s, e) => videos[player] = "paused";
                player.StopRequested += (s, e) => videos[player] = "stopped";
            }
            foreach (Element child in ((IElementController)element).LogicalChildren)
                Attach(child);
        }

        void Show(Element element, StringBuilder screen)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            switch (element)
            {
                case Button button:
                    Control(button, button.Text, "button", Highlight(button.BackgroundColor), screen);
                    return;
                case Entry entry:
                    Control(entry, entry.Placeholder, "entry", $" = {entry.Text}", screen);
                    return;
                case Picker picker:
                    Control(picker, picker.Title, "picker", $" = {picker.SelectedItem}", screen);
                    return;
                case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                    var inside = new StringBuilder();
                    foreach (Element child in ((IElementController)view).LogicalChildren)
                        Show(child, inside);
                    var lines = inside.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
                    var texts = lines.Where(l => !l.StartsWith("image: ") && !l.StartsWith("svg: ")).DefaultIfEmpty(lines.FirstOrDefault());
                    Control(view, string.Join(" / ", texts), "tap", Highlight(view.BackgroundColor), screen);
                    return;
                case Label label:
                    screen.Append(label.Text?.Replace("\n", " ")).Append(label.TextColor == Color.Gray ? " (grey)" : "").Append('\n');
                    return;
                case Image image:
                    screen.Append("image: ").Append((image.Source as FileImageSource)?.File).Append('\n');
                    return;
                case SVG svg:
                    screen.Append("svg: ").Append(svg.ResourceId).Append('\n');
                    return;
                case VideoPlayer player:
                    videos.TryGetValue(player, out string state);
                    screen.Append($"video: {(player.Source as ResourceVideoSource)?.Path} ({state})\n");
                    return;
            }
            foreach (Element child in ((IElementController)element).LogicalChildren)
                Show(child, screen);
        }

        string Highlight(Color color) =>
            color == Color.FromHex((string)App.Resources["primaryColor"]) ? " (highlighted)" : "";

        void Control(Element element, string text, string kind, string more, StringBuilder screen)
        {
            controls.Add((element, text));
            screen.Append($"[{controls.Count}] {kind}: {text}{more}\n");
        }

        Element Control(int number) => controls[number - 1].Element;

        /// <summary>
        /// The number of the shown control whose text is the one given.
        /// </summary>
        public int Find(string text)
        {
            int index = controls.FindIndex(c => c.Text == text);
            if (index < 0)
                throw new ArgumentException($"nothing to use reads \"{text}\" on:\n{Screen}");
            return index + 1;
        }

        public void Tap(string text) => Tap(Find(text));

        public void Tap(int number) => Step(() =>
        {
            Element element = Control(number);
            if (element is Button button)
                ((IButtonController)button).SendClicked();
            else
                foreach (var tap in ((View)element).GestureRecognizers.OfType<TapGestureRecognizer>())
                    tap.SendTapped((View)element);
        });

        public void Type(string placeholder, string text) => Type(Find(placeholder), text);

        public void Type(int number, string text) => Step(() => ((Entry)Control(number)).Text = text);

        public void Pick(string title, string value) => Pick(Find(title), value);

        public void Pick(int number, string value) => Step(() =>
        {
            var picker = (Picker)Control(number);
            picker.SelectedIndex = picker.Items.IndexOf(value);
        });

        /// <summary>
        /// A tap on the top popup's background.
        /// </summary>
        public void Outside() => Step(() =>
        {
            if (TopPage is PopupPage popup)
                _ = popup.SendBackgroundClicked();
        });

        /// <summary>
        /// Carries out one console command; false for quit.
        /// </summary>
        public bool Execute(string command)
        {
            string[] words = command.Trim().Split(' ', 3);
            try
            {
                switch (words[0])
                {
                    case "tap": Tap(int.Parse(words[1])); break;
                    case "type": Type(int.Parse(words[1]), words.Length > 2 ? words[2] : ""); break;
                    case "pick": Pick(int.Parse(words[1]), words[2]); break;
                    case "outside": Outside(); break;
                    case "quit": return false;
                    case "": break;
                    default: output.WriteLine("commands: tap N, type N TEXT, pick N VALUE, outside, quit"); break;
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentOutOfRangeException || e is InvalidCastException)
            {
                output.WriteLine($"no such control: {command}");
            }
            return true;
        }
    }
}
