// Stand-in for Forms.Init of the Xamarin.Forms Android platform, headless: installs the services
// Xamarin.Forms 5 needs to run without a renderer. Calls for the main thread go, in order, to the
// SynchronizationContext of the thread that calls Init (the device's main looper).
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init(Android.App.Activity activity, Android.OS.Bundle bundle)
        {
            Device.PlatformServices = new ServiciosHeadless(SynchronizationContext.Current, Thread.CurrentThread);
            Device.Info = new InfoHeadless();
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new RecursosSistema());
        }

        sealed class ServiciosHeadless : IPlatformServices
        {
            readonly SynchronizationContext _principal;
            readonly Thread _hiloPrincipal;

            public ServiciosHeadless(SynchronizationContext principal, Thread hiloPrincipal)
            {
                _principal = principal;
                _hiloPrincipal = hiloPrincipal;
            }

            public bool IsInvokeRequired => Thread.CurrentThread != _hiloPrincipal;
            public string RuntimePlatform => Device.Android;
            /// <summary>
            /// Always Light here, whereas Android's platform services follow the device's night
            /// mode.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public void BeginInvokeOnMainThread(Action action) => _principal.Post(_ => action(), null);

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(_ => _principal.Post(__ => { if (!callback()) timer.Dispose(); }, null), null, interval, interval);
            }

            public Ticker CreateTicker() => new TickerHeadless(this);
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input)
            {
                using (var md5 = MD5.Create())
                    return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "");
            }

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: return 12;
                    case NamedSize.Medium: return 16;
                    case NamedSize.Large: return 20;
                    default: return 14;
                }
            }

            public Color GetNamedColor(string name) => Color.Default;
            public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
            {
                using (var client = new HttpClient())
                    return new MemoryStream(await client.GetByteArrayAsync(uri));
            }
            public IIsolatedStorageFile GetUserStoreForApplication() => new AlmacenLocal();
            public void OpenUriAction(Uri uri) { }
            public void QuitApplication() { }
            /// <summary>
            /// Every view measures 0 by 0 here, where Android measures the native view through its
            /// renderer.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(0, 0));
        }

        sealed class TickerHeadless : Ticker
        {
            readonly IPlatformServices _servicios;
            Timer _timer;

            public TickerHeadless(IPlatformServices servicios) { _servicios = servicios; }

            protected override void EnableTimer() =>
                _timer = new Timer(_ => _servicios.BeginInvokeOnMainThread(() => SendSignals()), null, 16, 16);

            protected override void DisableTimer() => _timer?.Dispose();
        }

        /// <summary>The application's store (the image cache), in a folder of the temp directory.</summary>
        sealed class AlmacenLocal : IIsolatedStorageFile
        {
            static readonly string Raiz = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "catalogo-almacen")).FullName;

            static string Ruta(string ruta) => Path.Combine(Raiz, ruta);

            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Ruta(path)));
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Ruta(path)));
            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Ruta(path)));
            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Ruta(path))));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
                Task.FromResult<Stream>(new FileStream(Ruta(path), mode, access, share));
        }

        sealed class InfoHeadless : DeviceInfo
        {
            /// <summary>
            /// A fixed 1080 by 1920 pixel screen at scale 3, where Android reads the real display's
            /// metrics.
            /// </summary>
            public override Size PixelScreenSize => new Size(1080, 1920);
            public override Size ScaledScreenSize => new Size(360, 640);
            public override double ScalingFactor => 3;
        }

        sealed class RecursosSistema : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }
    }
}
