// Stand-in for the Android kiosk tablet's Xamarin.Forms platform: one UI loop that runs main-thread work, timers
// and async continuations, and plain fixed figures where a platform would measure. It draws nothing.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Kiosk
{
    /// <summary>
    /// The tablet's UI thread: work posted from any thread runs, in order, on the thread that pumps it.
    /// </summary>
    public class UiLoop : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        Thread owner;

        public bool IsOwner => Thread.CurrentThread == owner;

        /// <summary>
        /// Makes the calling thread the UI thread, where awaits resume.
        /// </summary>
        public void Enter()
        {
            owner = Thread.CurrentThread;
            SetSynchronizationContext(this);
        }

        public override void Post(SendOrPostCallback callback, object state) => queue.Add(() => callback(state));

        /// <summary>
        /// Runs posted work until done() holds or the timeout passes; after each piece of work, and at least every
        /// 20 ms, calls afterEach. Tells whether done() held.
        /// </summary>
        public bool RunUntil(Func<bool> done, TimeSpan timeout, Action afterEach)
        {
            Enter();
            var deadline = timeout == Timeout.InfiniteTimeSpan ? DateTime.MaxValue : DateTime.UtcNow + timeout;
            while (!done())
            {
                var left = deadline - DateTime.UtcNow;
                if (left <= TimeSpan.Zero)
                    return false;
                if (queue.TryTake(out Action work, left < TimeSpan.FromMilliseconds(20) ? left : TimeSpan.FromMilliseconds(20)))
                    work();
                afterEach();
            }
            return true;
        }

        /// <summary>
        /// Runs the work already posted, and what it posts in turn, until none is left.
        /// </summary>
        public void RunPending(Action afterEach)
        {
            while (queue.TryTake(out Action work))
            {
                work();
                afterEach();
            }
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Post(__ =>
            {
                if (!callback())
                    timer.Dispose();
            }, null), null, interval, interval);
        }
    }

    class LoopTicker : Ticker
    {
        readonly UiLoop loop;
        Timer timer;

        public LoopTicker(UiLoop loop) => this.loop = loop;

        protected override void EnableTimer() =>
            timer = new Timer(_ => loop.Post(__ => SendSignals(16), null), null, 16, 16);

        protected override void DisableTimer() => timer?.Dispose();
    }

    class PlatformServices : IPlatformServices
    {
        readonly UiLoop loop;

        public PlatformServices(UiLoop loop) => this.loop = loop;

        public bool IsInvokeRequired => !loop.IsOwner;

        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => loop.Post(_ => action(), null);

        public void StartTimer(TimeSpan interval, Func<bool> callback) => loop.StartTimer(interval, callback);

        public Ticker CreateTicker() => new LoopTicker(loop);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;

        public Color GetNamedColor(string name) => Color.Default;

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
            new SizeRequest(new Size(100, 40));

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) =>
            new HttpClient().GetStreamAsync(uri, cancellationToken);

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        public void OpenUriAction(Uri uri)
        {
        }

        public void QuitApplication()
        {
        }
    }

    class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
