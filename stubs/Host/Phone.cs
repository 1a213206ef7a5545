// Stand-in for the app's Android head (its MainActivity): starts the app on the headless platform, prints the page, takes typed commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using TeachersApp;
using TeachersApp.Models;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Host
{
    public class Phone
    {
        static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(250);
        static readonly TimeSpan Limit = TimeSpan.FromSeconds(60);

        readonly MainLoop loop;
        readonly TextWriter output;
        readonly Queue<string> answers = new Queue<string>();
        static Phone started;
        Page shown;

        public Phone(string dataFolder, TextWriter output)
        {
            this.output = output;
            loop = HeadlessDevice.Start(dataFolder, output);
            DependencyService.RegisterSingleton<ISQLite>(new SQLiteFile(dataFolder));
            DependencyService.RegisterSingleton<IDisplaySettings>(new PhoneDisplaySettings());
            DependencyService.RegisterSingleton<INotification>(new PushToken(dataFolder));
            DependencyService.RegisterSingleton<IPaymentService>(new PaymentApps(output));
            DependencyService.RegisterSingleton<IPicture_Details>(new PhoneFiles(dataFolder));
            DependencyService.RegisterSingleton<INativePages>(new PhoneViewers(output));
            DependencyService.RegisterSingleton<IDocumentView>(new PhoneViewers(output));
            DependencyService.RegisterSingleton<IMediaService>(new PhoneGallery());
            UserDialogs.Instance = new ConsoleDialogs(output);
            if (started != null)
            {
                MessagingCenter.Unsubscribe<Page, AlertArguments>(started, "Xamarin.SendAlert");
                MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(started, "Xamarin.ShowActionSheet");
            }
            started = this;
            MessagingCenter.Subscribe<Page, AlertArguments>(this, "Xamarin.SendAlert", OnAlert);
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, "Xamarin.ShowActionSheet", OnActionSheet);
            DevExpress.Mobile.Forms.Init();
            Run(() => new App());
            RichTextEditor.Platform.RichTextEditorPlatform.Init();
        }

        public Page CurrentPage => Application.Current?.MainPage == null ? null : Current(Application.Current.MainPage);

        public void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                output.WriteLine("[error] " + e.GetBaseException().Message);
            }
            Settle();
        }

        void Settle()
        {
            for (int i = 0; i < 10; i++)
            {
                // No renderers run here, so Settle works out the top page itself and raises its
                // appearing and disappearing events. A real platform does this as pages come on
                // screen.
                loop.RunUntilIdle(Quiet, Limit);
                EnablePages(Application.Current.MainPage);
                var page = CurrentPage;
                if (page == null || page == shown)
                {
                    return;
                }
                shown?.SendDisappearing();
                shown = page;
                page.SendAppearing();
            }
        }

        static void EnablePages(Page page, bool withModals = true)
        {
            if (page == null)
            {
                return;
            }
            // A platform sets IsPlatformEnabled when it attaches a renderer to a page. With no
            // renderers here, it is set by hand on the page, its child pages and its modals.
            page.IsPlatformEnabled = true;
            if (page is NavigationPage navigation)
            {
                ((INavigationPageController)navigation).PopRequested -= PopAfterThisTurn;
                ((INavigationPageController)navigation).PopRequested += PopAfterThisTurn;
            }
            foreach (var child in ((IElementController)page).LogicalChildren.OfType<Page>())
            {
                EnablePages(child, false);
            }
            foreach (var modal in withModals ? page.Navigation.ModalStack : new Page[0])
            {
                EnablePages(modal, false);
            }
        }

        static void PopAfterThisTurn(object sender, NavigationRequestedEventArgs e)
        {
            var done = new TaskCompletionSource<bool>();
            // On Android the navigation renderer sets e.Task to finish after the pop animation.
            // Here the task finishes on the loop's next turn instead.
            SynchronizationContext.Current.Post(_ => done.SetResult(true), null);
            e.Task = done.Task;
        }

        static Page Current(Page page)
        {
            var modal = page.Navigation.ModalStack.LastOrDefault();
            if (modal != null && modal != page)
            {
                return Current(modal);
            }
            switch (page)
            {
                case MasterDetailPage flyout:
                    return flyout.IsPresented ? flyout.Master : Current(flyout.Detail);
                case NavigationPage navigation:
                    return Current(navigation.CurrentPage);
                case TabbedPage tabs:
                    return tabs.CurrentPage == null ? tabs : Current(tabs.CurrentPage);
                default:
                    return page;
            }
        }

        void OnAlert(Page sender, AlertArguments args)
        {
            var answer = answers.Count > 0 ? answers.Dequeue() : null;
            var accepted = args.Accept != null && string.Equals(answer, args.Accept, StringComparison.OrdinalIgnoreCase);
            var buttons = args.Accept == null ? $"[{args.Cancel}]" : $"[{args.Accept}] [{args.Cancel}]";
            output.WriteLine($"[alert] {args.Title} | {args.Message} | {buttons} -> {(accepted ? args.Accept : args.Cancel)}");
            // On a device, DisplayAlert waits for the user's tap. Here the next queued answer
            // decides it, and a missing or non-matching answer picks Cancel.
            args.SetResult(accepted);
        }

        void OnActionSheet(Page sender, ActionSheetArguments args)
        {
            var answer = answers.Count > 0 ? answers.Dequeue() : null;
            var choices = (args.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { args.Destruction, args.Cancel }).Where(b => b != null).ToList();
            var chosen = choices.FirstOrDefault(b => string.Equals(b, answer, StringComparison.OrdinalIgnoreCase)) ?? args.Cancel;
            output.WriteLine($"[sheet] {args.Title} | {string.Join(" ", choices.Select(b => "[" + b + "]"))} -> {chosen}");
            // A missing or unknown answer picks Cancel, which may be null, where a device waits
            // for the user's choice.
            args.SetResult(chosen);
        }

        public void Show() => output.Write(CurrentPage == null ? "== (no page)\n" : Screen.Describe(CurrentPage, Menu()));

        public bool Execute(string line)
        {
            var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return true;
            }
            output.WriteLine("> " + line.Trim());
            var command = words[0].ToLowerInvariant();
            switch (command)
            {
                case "quit":
                    return false;
                case "show":
                    Run(() => { });
                    break;
                case "answer":
                    answers.Enqueue(line.Trim().Substring(6).Trim());
                    return true;
                case "back":
                    Run(Back);
                    break;
                case "open":
                    Run(() => Open(words.ElementAtOrDefault(1), words.ElementAtOrDefault(2)));
                    break;
                case "menu":
                    Run(() => ChooseMenu(Number(words, 1)));
                    break;
                case "file":
                    Environment.SetEnvironmentVariable("TEACHERSAPP_PICK_FILE", line.Trim().Substring(4).Trim());
                    return true;
                case "notify":
                    Run(() => MessagingCenter.Send((App)Application.Current, "NotificationClicked", new NotificationInfo { message_id = words.ElementAtOrDefault(1) }));
                    break;
                default:
                    if (words.Length < 2)
                    {
                        output.WriteLine("[?] " + command + " needs a view name");
                        return true;
                    }
                    Run(() => Act(command, words[1], words.Length > 2 ? words[2] : null));
                    break;
            }
            Show();
            return true;
        }

        static int Number(string[] words, int index) => int.TryParse(words.ElementAtOrDefault(index), out var n) ? n : -1;

        void Act(string command, string name, string argument)
        {
            if (command == "tap" && int.TryParse(argument, out var row))
            {
                var inItem = Screen.Lists(CurrentPage).Select(l => Screen.FindInRow(l, row, name)).FirstOrDefault(v => v != null);
                Tap(inItem, name);
                return;
            }
            if (command == "tap" && argument != null)
            {
                name += " " + argument;
            }
            var element = Screen.Find(CurrentPage, name);
            var inRow = argument?.Split(' ', 2);
            if (element == null && (command == "toggle" || command == "type") && int.TryParse(inRow?[0], out var index))
            {
                element = Screen.Lists(CurrentPage).Select(l => Screen.FindInRow(l, index, name)).FirstOrDefault(v => v != null);
                argument = inRow.ElementAtOrDefault(1);
            }
            if (element == null)
            {
                output.WriteLine("[?] no view named " + name);
                return;
            }
            if (element is VisualElement visual && !Screen.IsShown(visual))
            {
                output.WriteLine("[?] " + name + " is not visible");
                return;
            }
            switch (command)
            {
                case "tap":
                    Tap(element, name);
                    break;
                case "type":
                    Screen.SetProperty(element, "Text", argument ?? "");
                    break;
                case "pick":
                    if (element is DatePicker date && DateTime.TryParse(argument, out var day))
                    {
                        date.Date = day;
                    }
                    else if (element is TimePicker time && TimeSpan.TryParse(argument, out var clock))
                    {
                        time.Time = clock;
                    }
                    else
                    {
                        Screen.SetProperty(element, "SelectedIndex", int.Parse(argument ?? "0"));
                    }
                    break;
                case "toggle":
                    Toggle(element, name);
                    break;
                case "select":
                    Screen.SelectRow(element, int.Parse(argument ?? "0"));
                    break;
                default:
                    output.WriteLine("[?] unknown command " + command);
                    break;
            }
        }

        void Tap(Element element, string name)
        {
            switch (element)
            {
                case null:
                    output.WriteLine("[?] no view named " + name);
                    break;
                case VisualElement visual when !visual.IsEnabled:
                    output.WriteLine("[?] " + name + " is disabled");
                    break;
                case Button button:
                    button.SendClicked();
                    break;
                case ImageButton image:
                    image.SendClicked();
                    break;
                case MenuItem item:
                    ((IMenuItemController)item).Activate();
                    break;
                case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                    foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                    {
                        tap.SendTapped(view);
                    }
                    break;
                default:
                    output.WriteLine("[?] " + name + " does not respond to a tap");
                    break;
            }
        }

        void Toggle(Element element, string name)
        {
            foreach (var property in new[] { "IsToggled", "IsChecked", "IsOn" })
            {
                var info = element.GetType().GetProperty(property);
                if (info != null)
                {
                    info.SetValue(element, !(info.GetValue(element) as bool? ?? false));
                    return;
                }
            }
            output.WriteLine("[?] " + name + " cannot be toggled");
        }

        void Back()
        {
            var root = Application.Current.MainPage;
            var modal = root.Navigation.ModalStack.LastOrDefault();
            if (modal != null)
            {
                if (!modal.SendBackButtonPressed())
                {
                    root.Navigation.PopModalAsync();
                }
                return;
            }
            if (!root.SendBackButtonPressed())
            {
                // On Android, unhandled back falls to the activity's default handling, which
                // closes it. Here only a line is printed and the pages stay.
                output.WriteLine("[app] the app is closed by back");
            }
        }

        void Open(string typeName, string arguments)
        {
            var type = typeof(App).Assembly.GetTypes().FirstOrDefault(t => t.Name == typeName || t.FullName == typeName);
            var values = (arguments ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var constructor = type?.GetConstructors().FirstOrDefault(c => c.GetParameters().Length == values.Length);
            if (constructor == null || !typeof(Page).IsAssignableFrom(type))
            {
                output.WriteLine("[?] no page " + typeName + " taking " + values.Length + " arguments");
                return;
            }
            var page = (Page)constructor.Invoke(constructor.GetParameters().Select((p, i) => Convert.ChangeType(values[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
            var current = CurrentPage;
            if (current.Parent is NavigationPage)
            {
                current.Navigation.PushAsync(page);
            }
            else
            {
                Application.Current.MainPage.Navigation.PushModalAsync(page);
            }
        }

        View MenuList()
        {
            var page = CurrentPage;
            var drawer = Screen.Descendants(page).FirstOrDefault(d => d.GetType().GetProperty("DrawerContentView") != null);
            var drawerOpen = drawer != null && drawer.GetType().GetProperty("IsOpen")?.GetValue(drawer) is true;
            for (Element e = page; e != null && !drawerOpen; e = e.Parent)
            {
                if (e is MasterDetailPage flyout)
                {
                    return Screen.Lists(flyout.Master).FirstOrDefault();
                }
            }
            var content = drawer?.GetType().GetProperty("DrawerContentView").GetValue(drawer) as Element;
            return content == null ? null : Screen.Lists(content).FirstOrDefault();
        }

        string Menu()
        {
            var list = MenuList();
            return list == null ? null : string.Join("  ", Screen.Rows(list).Select((r, i) => $"[{i}] {r.Text}"));
        }

        void ChooseMenu(int index)
        {
            var list = MenuList();
            if (list == null)
            {
                output.WriteLine("[?] this page has no menu");
                return;
            }
            Screen.SelectRow(list, index);
        }
    }
}
