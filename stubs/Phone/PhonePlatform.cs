// Stand-in for the phone (platform): what the Xamarin.Forms Android platform gives Forms on a phone, on one main-loop
// thread: Device.PlatformServices (main thread, timers, animation ticker, named sizes, assemblies), Device.Info, the
// idiom, system resources and the store behind Application.Properties.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    public static class PhonePlatform
    {
        static bool initialized;
        static PhoneTicker ticker;

        public static MainLoop Loop { get; private set; }

        // Set by Application.Quit(); ends PhoneScreen.Run.
        public static bool QuitRequested { get; set; }

        // Call on the thread that will run the loop, before new App(). Calling it again on another thread (a new test)
        // gives that thread a fresh loop; work queued on the old loop is dropped.
        public static void Init()
        {
            if (Loop != null && Loop.OnLoopThread && SynchronizationContext.Current == Loop)
            {
                return;
            }
            Loop = new MainLoop();
            SynchronizationContext.SetSynchronizationContext(Loop);
            QuitRequested = false;
            PhoneConsole.Install();
            if (!initialized)
            {
                initialized = true;
                Device.PlatformServices = new PlatformServices();
                Device.Info = new PhoneDeviceInfo();
                Device.SetIdiom(TargetIdiom.Phone);
                Device.SetFlowDirection(FlowDirection.LeftToRight);
                DependencyService.Register<ISystemResourcesProvider, SystemResources>();
                DependencyService.Register<IDeserializer, MemoryDeserializer>();
                Log.Listeners.Add(new DelegateLogListener((category, message) => Console.WriteLine("[forms] " + category + ": " + message)));
            }
            ticker?.Restart();
        }

        // Shows an exception on the screen (as a notice) and its details in the log.
        public static void Report(Exception ex)
        {
            while ((ex is TargetInvocationException || ex is AggregateException) && ex.InnerException != null)
            {
                ex = ex.InnerException;
            }
            Console.WriteLine("!!! error: " + ex.GetType().Name + ": " + ex.Message);
            Console.WriteLine(ex.ToString());
        }

        class PlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => !Loop.OnLoopThread;

            public string RuntimePlatform => Device.Android;

            /// <summary>
            /// Always Light here, whereas the Android platform reports the phone's own theme
            /// setting.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public void BeginInvokeOnMainThread(Action action)
            {
                Loop.Enqueue(action);
            }

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Loop.AddTimer(interval, callback);
            }

            public Ticker CreateTicker()
            {
                ticker = new PhoneTicker();
                return ticker;
            }

            // The assemblies that can hold Forms registrations ([assembly: Dependency] ...): every loaded assembly that
            // references Xamarin.Forms.Core, and the ones they reference that do too, loaded now so none is missed.
            public Assembly[] GetAssemblies()
            {
                var core = typeof(Device).Assembly;
                var found = new List<Assembly> { core };
                var pending = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
                var seen = new HashSet<string>(pending.Select(a => a.FullName));
                while (pending.Count > 0)
                {
                    var assembly = pending.Dequeue();
                    var references = assembly.GetReferencedAssemblies();
                    if (assembly == core || !references.Any(r => r.Name == core.GetName().Name))
                    {
                        continue;
                    }
                    found.Add(assembly);
                    foreach (var name in references)
                    {
                        if (seen.Add(name.FullName))
                        {
                            try
                            {
                                pending.Enqueue(Assembly.Load(name));
                            }
                            catch (Exception)
                            {
                                // Not deployed with the app: it cannot hold registrations either.
                            }
                        }
                    }
                }
                return found.ToArray();
            }

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: return 12;
                    case NamedSize.Medium: return 17;
                    case NamedSize.Large: return 22;
                    case NamedSize.Body: return 16;
                    case NamedSize.Header: return 19;
                    case NamedSize.Title: return 24;
                    case NamedSize.Subtitle: return 18;
                    case NamedSize.Caption: return 12;
                    default: return 14;
                }
            }

            /// <summary>
            /// Android measures the native control; this stub estimates the width as 8 per
            /// character plus 16, capped at 360, with the height fixed at 24, so a five-letter
            /// label asks for 56 by 24.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
            {
                string text = (view as Label)?.Text ?? (view as Button)?.Text ?? (view as Entry)?.Text ?? "";
                return new SizeRequest(new Size(Math.Min(text.Length * 8 + 16, 360), 24));
            }

            /// <summary>
            /// Android resolves named colours from the system; here every name gives Color.Default.
            /// </summary>
            public Color GetNamedColor(string name) => Color.Default;

            /// <summary>
            /// Unlike Android, which downloads the URI, this gives an empty stream at once, so
            /// remote images load nothing.
            /// </summary>
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
            {
                return Task.FromResult<Stream>(new MemoryStream());
            }

            /// <summary>
            /// Android returns the app's isolated storage; this stub always throws
            /// NotSupportedException.
            /// </summary>
            public IIsolatedStorageFile GetUserStoreForApplication()
            {
                throw new NotSupportedException("No isolated storage on the stand-in phone.");
            }

            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input)
            {
                var hash = MD5.HashData(Encoding.UTF8.GetBytes(input));
                return string.Concat(hash.Select(b => b.ToString("x2")));
            }

            /// <summary>
            /// Android starts an activity to open the link; here it only becomes a screen notice.
            /// </summary>
            public void OpenUriAction(Uri uri)
            {
                Console.WriteLine("!!! open: " + uri);
            }

            /// <summary>
            /// Android finishes the activity; this stub only raises the flag.
            /// </summary>
            public void QuitApplication()
            {
                QuitRequested = true;
            }
        }

        // Finishes running animations on the next loop turn (they jump to their end values).
        class PhoneTicker : Ticker
        {
            bool on;

            public void Restart()
            {
                if (on)
                {
                    Loop.Enqueue(Tick);
                }
            }

            protected override void EnableTimer()
            {
                on = true;
                Loop.Enqueue(Tick);
            }

            protected override void DisableTimer()
            {
                on = false;
            }

            void Tick()
            {
                if (!on)
                {
                    return;
                }
                SendFinish();
                if (on)
                {
                    Loop.Enqueue(Tick);
                }
            }
        }

        class PhoneDeviceInfo : DeviceInfo
        {
            /// <summary>
            /// A fixed 1080 by 1920 screen at scale 3, while Android reads the real display.
            /// </summary>
            public override Size PixelScreenSize => new Size(1080, 1920);

            public override Size ScaledScreenSize => new Size(360, 640);

            public override double ScalingFactor => 3;
        }

        class SystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        // Application.Properties, kept in memory for as long as the process runs.
        class MemoryDeserializer : IDeserializer
        {
            static readonly Dictionary<string, object> store = new Dictionary<string, object>();

            public Task<IDictionary<string, object>> DeserializePropertiesAsync()
            {
                lock (store)
                {
                    return Task.FromResult<IDictionary<string, object>>(new Dictionary<string, object>(store));
                }
            }

            public Task SerializePropertiesAsync(IDictionary<string, object> properties)
            {
                lock (store)
                {
                    store.Clear();
                    foreach (var pair in properties)
                    {
                        store[pair.Key] = pair.Value;
                    }
                }
                return Task.CompletedTask;
            }
        }
    }
}
