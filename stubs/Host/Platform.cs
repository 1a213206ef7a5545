// Stand-in for the Xamarin.Forms platform of the app's Android head: services, main loop, timers and device metrics, headless.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Host
{
    /// <summary>
    /// Runs Xamarin.Forms headless on one thread. Start creates the data folder and a MainLoop that
    /// becomes the calling thread's synchronization context, then installs PlatformServices, fixed
    /// phone metrics and system resources. Main-thread invokes, timers and the ticker all post
    /// callbacks to the loop's queue. Nothing runs until RunUntilIdle drains that queue on the
    /// starting thread, stopping once no callback has run and no HTTP request, counted from
    /// diagnostic events, has been open for the quiet span, or once the limit passes.
    /// </summary>
    public static class HeadlessDevice
    {
        public static MainLoop Start(string dataFolder, TextWriter output)
        {
            Directory.CreateDirectory(dataFolder);
            var loop = new MainLoop(output);
            Device.PlatformServices = new PlatformServices(loop, output, dataFolder);
            Device.Info = new PhoneDisplay();
            Xamarin.Essentials.DeviceDisplay.MainDisplayInfo = new Xamarin.Essentials.DisplayInfo(1080, 1920);
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Get<ISystemResourcesProvider>();
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            return loop;
        }
    }

    public class MainLoop : SynchronizationContext, IObserver<DiagnosticListener>, IObserver<System.Collections.Generic.KeyValuePair<string, object>>
    {
        readonly BlockingCollection<(SendOrPostCallback Callback, object State)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
        readonly Thread thread = Thread.CurrentThread;
        readonly TextWriter output;
        int requestsInFlight;

        public MainLoop(TextWriter output)
        {
            this.output = output;
            SetSynchronizationContext(this);
            DiagnosticListener.AllListeners.Subscribe(this);
        }

        public bool IsMainThread => Thread.CurrentThread == thread;

        public override void Post(SendOrPostCallback d, object state) => queue.Add((d, state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsMainThread)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                Post(s => { try { d(s); } finally { done.Set(); } }, state);
                done.Wait();
            }
        }

        public void RunUntilIdle(TimeSpan quiet, TimeSpan limit)
        {
            var watch = Stopwatch.StartNew();
            var idleSince = Stopwatch.StartNew();
            while (watch.Elapsed < limit)
            {
                if (queue.TryTake(out var item, 20))
                {
                    try
                    {
                        item.Callback(item.State);
                    }
                    catch (Exception e)
                    {
                        output.WriteLine("[crash] " + e.GetBaseException().Message);
                    }
                    idleSince.Restart();
                }
                else if (Volatile.Read(ref requestsInFlight) > 0)
                {
                    idleSince.Restart();
                }
                else if (idleSince.Elapsed >= quiet)
                {
                    return;
                }
            }
        }

        void IObserver<DiagnosticListener>.OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
            {
                listener.Subscribe(this);
            }
        }

        void IObserver<System.Collections.Generic.KeyValuePair<string, object>>.OnNext(System.Collections.Generic.KeyValuePair<string, object> value)
        {
            if (value.Key == "System.Net.Http.HttpRequestOut.Start")
            {
                Interlocked.Increment(ref requestsInFlight);
            }
            else if (value.Key == "System.Net.Http.HttpRequestOut.Stop")
            {
                Interlocked.Decrement(ref requestsInFlight);
            }
        }

        void IObserver<DiagnosticListener>.OnCompleted() { }
        void IObserver<DiagnosticListener>.OnError(Exception error) { }
        void IObserver<System.Collections.Generic.KeyValuePair<string, object>>.OnCompleted() { }
        void IObserver<System.Collections.Generic.KeyValuePair<string, object>>.OnError(Exception error) { }
    }

    class PlatformServices : IPlatformServices
    {
        readonly MainLoop loop;
        readonly TextWriter output;
        readonly string folder;

        public PlatformServices(MainLoop loop, TextWriter output, string folder)
        {
            this.loop = loop;
            this.output = output;
            this.folder = folder;
        }

        public bool IsInvokeRequired => !loop.IsMainThread;

        /// <summary>
        /// Always Light here, whereas Android follows the system night-mode setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => loop.Post(_ => action(), null);

        public Ticker CreateTicker() => new LoopTicker(loop);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies().Union(new[] { typeof(Xamarin.Forms.Xaml.Extensions).Assembly }).ToArray();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "").ToLowerInvariant();
            }
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: case NamedSize.Caption: return 12;
                case NamedSize.Medium: case NamedSize.Subtitle: return 16;
                case NamedSize.Large: case NamedSize.Title: return 20;
                case NamedSize.Header: return 22;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using (var client = new HttpClient())
            {
                return new MemoryStream(await client.GetByteArrayAsync(uri, cancellationToken));
            }
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => new AppStorage(Path.Combine(folder, "storage"));

        /// <summary>
        /// Only writes the URI to the output; Android opens it in a browser.
        /// </summary>
        public void OpenUriAction(Uri uri) => output.WriteLine("[browser] " + uri);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => loop.Post(__ =>
            {
                if (callback())
                {
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                }
                else
                {
                    timer.Dispose();
                }
            }, null), null, interval, Timeout.InfiniteTimeSpan);
        }

        public void QuitApplication() => output.WriteLine("[app] quit");

        /// <summary>
        /// Every view measures zero by zero here; Android measures the native view against the
        /// constraints.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(0, 0));
    }

    class AppStorage : IIsolatedStorageFile
    {
        readonly string root;

        public AppStorage(string root)
        {
            this.root = root;
            Directory.CreateDirectory(root);
        }

        string Full(string path) => Path.Combine(root, path);

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
    }

    class LoopTicker : Ticker
    {
        readonly MainLoop loop;
        Timer timer;

        public LoopTicker(MainLoop loop)
        {
            this.loop = loop;
        }

        protected override void EnableTimer()
        {
            timer = new Timer(_ => loop.Post(__ => SendSignals(), null), null, 16, 16);
        }

        protected override void DisableTimer()
        {
            timer?.Dispose();
            timer = null;
        }
    }

    class PhoneDisplay : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 1920);

        public override Size ScaledScreenSize => new Size(360, 640);

        public override double ScalingFactor => 3;
    }

    class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
