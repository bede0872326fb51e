using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Android;
using Gallery1.Droid;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ObtaRel.Tests
{
    // The studio API stand-in as its own process on a free loopback port, started from the seed.
    public sealed class StudioApi : IDisposable
    {
        readonly Process process;
        readonly List<string> output = new List<string>();

        public StudioApi()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // tests/ObtaRel.Tests/bin/<Configuration>/net10.0/ -> stubs/StudioApi/bin/<Configuration>/net10.0/
            var bin = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd('/'));
            string dll = Path.Combine(bin.Parent.Parent.Parent.Parent.Parent.FullName, "stubs", "StudioApi", "bin", bin.Parent.Name, bin.Name, "StudioApi.dll");
            process = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --urls http://127.0.0.1:{port}") { RedirectStandardOutput = true });
            var listening = new ManualResetEventSlim();
            process.OutputDataReceived += (sender, e) =>
            {
                lock (output)
                    output.Add(e.Data);
                if (e.Data?.Contains("Now listening on") == true)
                    listening.Set();
            };
            process.BeginOutputReadLine();
            Assert.True(listening.Wait(TimeSpan.FromSeconds(30)), "the studio API stand-in did not start");
            Url = $"http://127.0.0.1:{port}/api/studio/";
        }

        public string Url { get; }

        // What the stand-in printed: one line for each stored row.
        public string Output
        {
            get
            {
                lock (output)
                    return string.Join("\n", output);
            }
        }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
        }
    }

    // Each test launches the app from its launcher activity on a new phone, against a fresh API.
    public abstract class PhoneTest : IDisposable
    {
        protected readonly StudioApi Api = new StudioApi();
        protected readonly Phone Phone = new Phone();

        protected PhoneTest()
        {
            Environment.SetEnvironmentVariable("STUDIO_API_URL", Api.Url);
            // The dates on screen are asserted as the invariant culture writes them.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        }

        protected string Launch() => Phone.Launch(typeof(SplashActivity).Assembly);

        // Runs the commands in turn and returns the last screen.
        protected string Run(params string[] commands)
        {
            string screen = null;
            foreach (string command in commands)
                screen = Phone.Run(command);
            return screen;
        }

        // The screen's lines without their indentation.
        protected static string[] Lines(string screen) => screen.Split('\n').Select(line => line.Trim()).ToArray();

        // Launches the app and logs the seed's active customer in: the appointments list.
        protected string LogIn()
        {
            Launch();
            return Run("tap login.png", "type 1 = ayse", "type 2 = 1234", "tap GİRİŞ YAP");
        }

        // Logs in and opens the first appointment's task list.
        protected string TaskList()
        {
            LogIn();
            return Run("tap Düğün Çekimi", "tap Fotoğraf Seç");
        }

        // As a slow network would: the response to each request of the app that slow picks out
        // when it is sent (in the order the app sends them) arrives 1.5 s late.
        protected static IDisposable SlowResponses(Func<Uri, bool> slow) => new SlowNetwork(slow);

        public void Dispose()
        {
            Phone.Dispose();
            Api.Dispose();
        }
    }

    // Listens to HttpClient's diagnostic events: a request is picked at its start, and its response is
    // held back at its stop, on the network thread, so the app's UI thread runs on meanwhile.
    sealed class SlowNetwork : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>, IDisposable
    {
        readonly Func<Uri, bool> slow;
        readonly HashSet<HttpRequestMessage> held = new HashSet<HttpRequestMessage>();
        readonly List<IDisposable> subscriptions = new List<IDisposable>();

        public SlowNetwork(Func<Uri, bool> slow)
        {
            this.slow = slow;
            lock (subscriptions)
                subscriptions.Add(DiagnosticListener.AllListeners.Subscribe(this));
        }

        public void OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
                lock (subscriptions)
                    subscriptions.Add(listener.Subscribe(this));
        }

        public void OnNext(KeyValuePair<string, object> e)
        {
            if (!(e.Value?.GetType().GetProperty("Request")?.GetValue(e.Value) is HttpRequestMessage request))
                return;
            bool hold = false;
            lock (held)
            {
                if (e.Key == "System.Net.Http.HttpRequestOut.Start" && slow(request.RequestUri))
                    held.Add(request);
                else if (e.Key == "System.Net.Http.HttpRequestOut.Stop")
                    hold = held.Remove(request);
            }
            if (hold)
                Thread.Sleep(1500);
        }

        public void OnCompleted()
        {
        }

        public void OnError(Exception error)
        {
        }

        public void Dispose()
        {
            lock (subscriptions)
                subscriptions.ForEach(s => s.Dispose());
        }
    }
}
