// Stand-in for the phone itself: one UI thread, the Forms platform services, the screen (printed as
// text, nothing is drawn), the modal stack, alerts, the status bar, and the commands that a person's
// fingers give. Driven in process (Launch, then Run one command at a time) or by stubs/Phone.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Android
{
    public sealed class Phone : INavigation, IDisposable
    {
        public const double Width = 360, Height = 640, Density = 3;

        public static Phone Current { get; private set; }

        // Airplane mode: CrossConnectivity answers false. It cuts nothing.
        public bool Offline { get; set; }

        public bool Crashed => Looper.Crash != null;

        internal Looper Looper { get; }
        internal string StatusBar;
        readonly List<Page> modals = new List<Page>();
        readonly List<AlertArguments> alerts = new List<AlertArguments>();
        readonly StringBuilder events = new StringBuilder();
        Application app;

        public Phone()
        {
            Current = this;
            Looper = new Looper(e => Event($"CRASH: {e.GetType().FullName}: {e.Message}"));
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) => alerts.Add(alert));
        }

        // Starts the head's launcher activity, as the phone's launcher does, and returns the screen.
        public string Launch(Assembly head)
        {
            Type launcher = head.GetTypes().First(t => t.GetCustomAttribute<App.ActivityAttribute>()?.MainLauncher == true);
            Looper.Post(_ => App.Activity.Start(launcher), null);
            return Screen();
        }

        // Runs one command, waits until the app is idle and returns what happened and the screen.
        public string Run(string command)
        {
            string result = "";
            Looper.Send(_ => result = Do(command.Trim()), null);
            return result + Screen();
        }

        public void Dispose()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            Looper.Stop();
        }

        internal void Event(string line)
        {
            lock (events)
                events.AppendLine(line);
        }

        internal void InitForms()
        {
            Device.PlatformServices = new PlatformServices(this);
            Device.Info = new PhoneDeviceInfo();
            Ticker.SetDefault(Device.PlatformServices.CreateTicker());
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
        }

        internal void Load(Application application)
        {
            app = application;
            app.NavigationProxy.Inner = this;
            app.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName != nameof(Application.MainPage))
                    return;
                modals.Clear();
                Show(app.MainPage);
            };
            Show(app.MainPage);
        }

        Page Top => modals.Count > 0 ? modals[modals.Count - 1] : app?.MainPage;

        static void Show(Page page)
        {
            foreach (Element element in new[] { page }.Concat(page.Descendants()))
                Enable(element);
            page.DescendantAdded += (sender, e) => Enable(e.Element);
            page.Layout(new Rectangle(0, 0, Width, Height));
            ((IPageController)page).SendAppearing();
        }

        static void Enable(Element element)
        {
            // No renderers exist in this stub, so marking each element platform-enabled is all
            // that stands in for a native view; nothing is drawn or measured natively.
            if (element is VisualElement visual)
                visual.IsPlatformEnabled = true;
            if (element is ListView list && !rowsKnown.TryGetValue(list, out _))
            {
                ITemplatedItemsList<Cell> cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                var known = new StrongBox<int>(cells.Count);
                rowsKnown.Add(list, known);
                cells.CollectionChanged += (sender, e) => known.Value = cells.Count;
            }
        }

        // As the platform's native list: it learns of its rows from the change notices of its items
        // (a new source, or a row added to an observable one), so a row added later to a plain list
        // is not shown.
        static readonly ConditionalWeakTable<ListView, StrongBox<int>> rowsKnown = new ConditionalWeakTable<ListView, StrongBox<int>>();

        string Screen()
        {
            var watch = Stopwatch.StartNew();
            for (int calm = 0; !Crashed && calm < 3 && watch.ElapsedMilliseconds < 20000; Thread.Sleep(10))
                calm = Looper.Idle(alerts.Count) ? calm + 1 : 0;
            string screen = "";
            if (!Crashed)
                Looper.Send(_ => screen = Render(), null);
            lock (events)
            {
                screen = events + screen;
                events.Clear();
            }
            return screen;
        }

        string Render()
        {
            var text = new StringBuilder();
            if (StatusBar != null)
                text.AppendLine("status bar: " + StatusBar);
            if (alerts.Count > 0)
            {
                AlertArguments alert = alerts[alerts.Count - 1];
                text.AppendLine($"ALERT {alert.Title}: {Flat(alert.Message)}" + (alert.Accept != null ? $" [{alert.Accept}]" : "") + (alert.Cancel != null ? $" [{alert.Cancel}]" : ""));
            }
            foreach (Item item in Items().Where(i => i.Line != null))
                text.AppendLine(new string(' ', 2 * item.Depth) + item.Line);
            return text.ToString();
        }

        string Do(string command)
        {
            Match match;
            if (command == "screen" || command == "quit")
                return "";
            if ((match = Regex.Match(command, @"^tap (.+?)(?: #(\d+))?$")).Success)
                return Tap(match.Groups[1].Value, match.Groups[2].Success ? int.Parse(match.Groups[2].Value) : 1);
            if ((match = Regex.Match(command, @"^type (\d+) = ?(.*)$")).Success)
                return Input<InputView>(int.Parse(match.Groups[1].Value), input => input.SetValue(input is Entry ? Entry.TextProperty : Editor.TextProperty, match.Groups[2].Value));
            if ((match = Regex.Match(command, @"^pick (\d+) = (.*)$")).Success)
                return Input<Picker>(int.Parse(match.Groups[1].Value), picker => picker.SelectedIndex = picker.Items.IndexOf(match.Groups[2].Value));
            if ((match = Regex.Match(command, @"^swipe (left|right)$")).Success && Top is CarouselPage carousel)
            {
                int index = carousel.Children.IndexOf(carousel.CurrentPage) + (match.Groups[1].Value == "left" ? 1 : -1);
                if (index >= 0 && index < carousel.Children.Count)
                    carousel.CurrentPage = carousel.Children[index];
                return "";
            }
            if (command == "back")
            {
                if (alerts.Count > 0)
                    Answer(alerts[alerts.Count - 1], false);
                else if (!Top.SendBackButtonPressed() && modals.Count > 0)
                    ((INavigation)this).PopModalAsync();
                return "";
            }
            if ((match = Regex.Match(command, @"^pinch ([\d.]+)$")).Success)
                return Gesture<PinchGestureRecognizer>((pinch, view) =>
                {
                    var origin = new Point(0.5, 0.5);
                    pinch.SendPinchStarted(view, origin);
                    pinch.SendPinch(view, double.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture), origin);
                    pinch.SendPinchEnded(view);
                });
            if ((match = Regex.Match(command, @"^pan (-?[\d.]+) (-?[\d.]+)$")).Success)
                return Gesture<PanGestureRecognizer>((pan, view) =>
                {
                    pan.SendPanStarted(view, 1);
                    pan.SendPan(view, double.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture), double.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture), 1);
                    pan.SendPanCompleted(view, 1);
                });
            return "UNKNOWN COMMAND: " + command + "\n";
        }

        string Tap(string text, int nth)
        {
            if (alerts.Count > 0)
            {
                AlertArguments alert = alerts[alerts.Count - 1];
                if (text != alert.Accept && text != alert.Cancel)
                    return "NOT FOUND: " + text + "\n";
                Answer(alert, text == alert.Accept);
                return "";
            }
            Item item = Items().Where(i => i.Texts.Contains(text)).Skip(nth - 1).FirstOrDefault();
            if (item == null)
                return "NOT FOUND: " + text + "\n";
            item.Tap();
            return "";
        }

        void Answer(AlertArguments alert, bool accepted)
        {
            alerts.Remove(alert);
            alert.SetResult(accepted);
        }

        string Input<T>(int number, Action<T> set) where T : View
        {
            T input = Items().Select(i => i.Element).OfType<T>().Skip(number - 1).FirstOrDefault();
            if (input == null)
                return $"NOT FOUND: {typeof(T).Name} {number}\n";
            set(input);
            return "";
        }

        string Gesture<T>(Action<T, View> send) where T : GestureRecognizer
        {
            View view = Items().Select(i => i.Element).OfType<View>().FirstOrDefault(v => v.GestureRecognizers.OfType<T>().Any());
            if (view == null)
                return $"NOT FOUND: {typeof(T).Name}\n";
            send(view.GestureRecognizers.OfType<T>().First(), view);
            return "";
        }

        // What is on screen, in reading order: every visible element, with the line it shows (if any),
        // the texts a tap can name it by, and what a tap on it does.
        List<Item> Items()
        {
            var items = new List<Item>();
            int inputs = 0, pickers = 0;

            void Add(Element element, int depth, string line, IEnumerable<string> texts = null, Action tap = null) =>
                items.Add(new Item { Element = element, Depth = depth, Line = line, Texts = (texts ?? Enumerable.Empty<string>()).ToList(), Tap = tap });

            void Collect(Element element, int depth)
            {
                if (element == null || element is VisualElement hidden && !hidden.IsVisible)
                    return;
                string zoom = element is VisualElement v && (v.Scale != 1 || v.TranslationX != 0 || v.TranslationY != 0)
                    ? FormattableString.Invariant($" (zoom {v.Scale:0.##}, {v.TranslationX:0.##}, {v.TranslationY:0.##})") : "";
                switch (element)
                {
                    case CarouselPage carousel:
                        Collect(carousel.CurrentPage, depth);
                        break;
                    case ContentPage page:
                        Collect(page.Content, depth);
                        break;
                    case Label label:
                        string text = Flat(label.FormattedText?.ToString() ?? label.Text);
                        Add(label, depth, string.IsNullOrEmpty(text) && zoom == "" ? null : text + zoom, new[] { text }, () => TapGesture(label));
                        break;
                    case Button button:
                        string name = string.IsNullOrEmpty(button.Text) ? $"({FileName(button.ImageSource)})" : button.Text;
                        Add(button, depth, $"[{name}]{zoom}", new[] { name, FileName(button.ImageSource) }, () =>
                        {
                            if (button.IsEnabled)
                                ((IButtonController)button).SendClicked();
                        });
                        break;
                    case Image image:
                        string file = FileName(image.Source);
                        Add(image, depth, file == null ? null : $"({file}){zoom}", new[] { file }, () => TapGesture(image));
                        break;
                    case Entry entry:
                        Add(entry, depth, $"{{{++inputs}: {entry.Placeholder} = {(entry.IsPassword && !string.IsNullOrEmpty(entry.Text) ? "***" : entry.Text)}}}{zoom}");
                        break;
                    case Editor editor:
                        Add(editor, depth, $"{{{++inputs}: {editor.Placeholder} = {Flat(editor.Text)}}}{zoom}");
                        break;
                    case Picker picker:
                        Add(picker, depth, $"{{{++pickers}: {picker.Title} = {(picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : "")}}}{zoom}");
                        break;
                    case WebView web:
                        Add(web, depth, "(web)" + zoom);
                        break;
                    case ListView list:
                        Add(list, depth, zoom == "" ? null : zoom.Trim());
                        ITemplatedItemsList<Cell> cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                        int rows = rowsKnown.TryGetValue(list, out StrongBox<int> known) ? Math.Min(known.Value, cells.Count) : cells.Count;
                        for (int row = 0; row < rows; row++)
                        {
                            Cell cell = cells[row];
                            int index = row;
                            List<string> texts = cell is TextCell textCell ? new List<string> { textCell.Text, textCell.Detail }
                                : new List<string>();
                            if (cell is ViewCell viewCell)
                            {
                                int start = items.Count;
                                Collect(viewCell.View, 0);
                                texts = items.Skip(start).Where(i => i.Element is Label || i.Element is Button).Select(i => i.Texts[0]).ToList();
                                items.RemoveRange(start, items.Count - start);
                            }
                            texts = texts.Where(t => !string.IsNullOrEmpty(t)).ToList();
                            string joined = string.Join(" | ", texts);
                            Add(cell, depth + 1, "- " + joined, texts.Append(joined), () => list.NotifyRowTapped(index, cell));
                        }
                        break;
                    case Layout layout:
                        Add(layout, depth, zoom == "" ? null : zoom.Trim());
                        IEnumerable<Element> children = ((IElementController)layout).LogicalChildren;
                        if (layout is Grid)
                            children = children.OrderBy(Grid.GetRow).ThenBy(Grid.GetColumn);
                        foreach (Element child in children.ToList())
                            Collect(child, depth + 1);
                        break;
                    default:
                        Add(element, depth, zoom == "" ? null : zoom.Trim());
                        break;
                }
            }

            Collect(Top, 0);
            return items;
        }

        // A tap goes to the element's own single-tap recognizers, else to its nearest ancestor's.
        static void TapGesture(Element element)
        {
            for (; element != null; element = element.Parent)
            {
                if (!(element is View view))
                    continue;
                List<TapGestureRecognizer> taps = view.GestureRecognizers.OfType<TapGestureRecognizer>().Where(g => g.NumberOfTapsRequired == 1).ToList();
                taps.ForEach(tap => tap.SendTapped(view));
                if (taps.Count > 0)
                    return;
            }
        }

        static string FileName(ImageSource source) => source switch
        {
            UriImageSource uri when uri.Uri != null => Uri.UnescapeDataString(uri.Uri.Segments.Last()),
            FileImageSource file => Path.GetFileName(file.File),
            null => null,
            _ => source.GetType().Name
        };

        static string Flat(string text) => text == null ? null : Regex.Replace(text.Trim(), @"\s*\r?\n\s*", " / ");

        sealed class Item
        {
            public Element Element;
            public int Depth;
            public string Line;
            public List<string> Texts;
            public Action Tap;
        }

        // The Forms Android platform's navigation: a modal stack (push/pop as the real platform does).
        IReadOnlyList<Page> INavigation.ModalStack => modals;
        IReadOnlyList<Page> INavigation.NavigationStack => new List<Page>();

        Task INavigation.PushModalAsync(Page modal) => ((INavigation)this).PushModalAsync(modal, true);

        /// <summary>
        /// The animated flag is ignored. The modal shows at once and the returned task is already
        /// complete, unlike Forms on Android, which animates the modal in when asked to.
        /// </summary>
        Task INavigation.PushModalAsync(Page modal, bool animated)
        {
            ((IPageController)Top)?.SendDisappearing();
            modals.Add(modal);
            Show(modal);
            return Task.CompletedTask;
        }

        Task<Page> INavigation.PopModalAsync() => ((INavigation)this).PopModalAsync(true);

        Task<Page> INavigation.PopModalAsync(bool animated)
        {
            if (modals.Count == 0)
                throw new InvalidOperationException("PopModal must not be called if no modals are on the modal stack.");
            Page modal = modals[modals.Count - 1];
            modals.Remove(modal);
            ((IPageController)modal).SendDisappearing();
            ((IPageController)Top).SendAppearing();
            return Task.FromResult(modal);
        }

        void INavigation.InsertPageBefore(Page page, Page before) => throw Global();
        Task<Page> INavigation.PopAsync() => throw Global();
        Task<Page> INavigation.PopAsync(bool animated) => throw Global();
        Task INavigation.PopToRootAsync() => throw Global();
        Task INavigation.PopToRootAsync(bool animated) => throw Global();
        Task INavigation.PushAsync(Page page) => throw Global();
        Task INavigation.PushAsync(Page page, bool animated) => throw Global();
        void INavigation.RemovePage(Page page) => throw Global();

        static Exception Global() => new InvalidOperationException("Not supported globally on Android, please use a NavigationPage.");
    }

    // The one UI thread, as Android's main looper: posted work runs in order. It counts the app's running
    // async void methods, and an exception that escapes to it ends the app.
    sealed class Looper : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly Thread thread;
        readonly Action<Exception> crashed;
        int pending, running;
        internal volatile bool Animating;
        internal volatile Exception Crash;

        public Looper(Action<Exception> crashed)
        {
            this.crashed = crashed;
            thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        public bool OnThread => Thread.CurrentThread == thread;

        public bool Idle(int awaitedAlerts) => pending == 0 && running <= awaitedAlerts && !Animating;

        void Loop()
        {
            SetSynchronizationContext(this);
            foreach (Action action in queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                    crashed(e);
                    Crash = e;
                    queue.CompleteAdding();
                }
                Interlocked.Decrement(ref pending);
            }
        }

        public override void Post(SendOrPostCallback callback, object state)
        {
            Interlocked.Increment(ref pending);
            try
            {
                queue.Add(() => callback(state));
            }
            catch (InvalidOperationException)
            {
                // The app has ended (crashed or quit): its late work is dropped.
                Interlocked.Decrement(ref pending);
            }
        }

        public override void Send(SendOrPostCallback callback, object state)
        {
            if (OnThread)
            {
                callback(state);
                return;
            }
            var done = new ManualResetEventSlim();
            Post(s =>
            {
                try
                {
                    callback(s);
                }
                finally
                {
                    done.Set();
                }
            }, state);
            while (!done.Wait(50) && Crash == null && !queue.IsAddingCompleted)
            {
            }
        }

        public override void OperationStarted() => Interlocked.Increment(ref running);

        public override void OperationCompleted() => Interlocked.Decrement(ref running);

        public override SynchronizationContext CreateCopy() => this;

        public void Stop() => queue.CompleteAdding();
    }

    sealed class PlatformServices : IPlatformServices
    {
        readonly Phone phone;

        public PlatformServices(Phone phone) => this.phone = phone;

        public bool IsInvokeRequired => !phone.Looper.OnThread;
        /// <summary>
        /// Always Light, unlike Forms on Android, which follows the device's dark-mode setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public string RuntimePlatform => "Android";

        public void BeginInvokeOnMainThread(Action action) => phone.Looper.Post(_ => action(), null);
        public Ticker CreateTicker() => new PhoneTicker(phone.Looper);
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);
        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
        public Color GetNamedColor(string name) => Color.Default;
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new HttpClient().GetStreamAsync(uri, cancellationToken);
        public IIsolatedStorageFile GetUserStoreForApplication() => new FileStore();
        /// <summary>
        /// Only records an OPEN line in the phone's events, unlike Forms on Android, which starts
        /// an activity to view the address. Tel, sms, mailto and web addresses all end here the
        /// same way.
        /// </summary>
        public void OpenUriAction(Uri uri) => phone.Event("OPEN " + uri);
        public void QuitApplication() => phone.Looper.Stop();

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10,
            NamedSize.Small => 14,
            NamedSize.Medium => 17,
            NamedSize.Large => 22,
            NamedSize.Title => 24,
            NamedSize.Caption => 12,
            _ => 14
        };

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => phone.Looper.Post(__ =>
            {
                if (!callback())
                    timer.Dispose();
            }, null), null, interval, interval);
        }

        // Nothing is drawn, so a view's own size is that of its text (or a small square).
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            string text = (view as Label)?.Text ?? (view as Button)?.Text ?? (view as Entry)?.Text;
            double width = text == null ? 40 : 8 * text.Length + 16;
            return new SizeRequest(new Size(Math.Min(width, widthConstraint), text == null ? 40 : 24 * Math.Ceiling(width / Math.Max(widthConstraint, 1))));
        }
    }

    // Animations tick on the UI thread every 16 ms; the phone is not idle while they run.
    sealed class PhoneTicker : Ticker
    {
        readonly Looper looper;
        Timer timer;

        public PhoneTicker(Looper looper) => this.looper = looper;

        protected override void EnableTimer()
        {
            looper.Animating = true;
            timer = new Timer(_ => looper.Post(__ => SendSignals(), null), null, 16, 16);
        }

        protected override void DisableTimer()
        {
            timer?.Dispose();
            looper.Animating = false;
        }
    }

    sealed class PhoneDeviceInfo : DeviceInfo
    {
        /// <summary>
        /// A fixed 360 by 640 screen at density 3, unlike a real device, which reports its own size
        /// and density.
        /// </summary>
        public override Size PixelScreenSize => new Size(Phone.Width * Phone.Density, Phone.Height * Phone.Density);
        public override Size ScaledScreenSize => new Size(Phone.Width, Phone.Height);
        public override double ScalingFactor => Phone.Density;
    }

    sealed class SystemResources : ISystemResourcesProvider
    {
        /// <summary>
        /// An empty dictionary, so system style keys give nothing here, unlike Forms on Android,
        /// which supplies its Device.Styles entries.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    // The app's file store (the image cache of UriImageSource), in a folder of the machine's temp folder.
    sealed class FileStore : IIsolatedStorageFile
    {
        /// <summary>
        /// One folder in the machine's temp path, shared by every Phone in the process and by every
        /// run, unlike Android, where each app has its own private storage.
        /// </summary>
        static readonly string Root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "phone-store")).FullName;

        static string At(string path) => Path.Combine(Root, path);

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(At(path)));
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(At(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(At(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult<DateTimeOffset>(File.GetLastWriteTimeUtc(At(path)));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(At(path), mode, access, share));
    }
}
