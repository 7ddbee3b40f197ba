// Stands in for the Android phone itself (its screen, touch, keyboard and back key) and for the
// Platform class of Xamarin.Forms.Platform.Android that shows an Application's pages: the app is
// shown as text and driven by text commands, one a line.
//
// API (a typed session and a test take the same path):
//     var device = new TextDevice();         // calls Forms.Init()
//     string screen = device.Start(app);     // SendStart, runs until idle, prints the top page
//     screen = device.Do("tap 3");           // one command, runs until idle, prints again
//     device.Screen / device.Items           // the last screen and its numbered elements
//     device.Run(Console.In, Console.Out);   // the console loop: prints the screen, then reads
//                                            // commands until "quit" or end of input
// The head does the same through FormsAppCompatActivity (activity.Create() runs OnCreate, whose
// LoadApplication starts the app on activity.TextDevice; activity.Run(Console.In, Console.Out)).
//
// Commands: show | tap N|NAME|TEXT | type N|NAME TEXT | pick N|NAME ITEM | date N|NAME yyyy-MM-dd |
//     time N|NAME HH:mm | check N|NAME | row N|NAME INDEX | back | answer TEXT | quit
// N is the number of a line on the last screen, NAME an element's x:Name, TEXT what it shows.
//
// After start and after each command the device runs the queued UI work and waits until the app
// is idle: no posted work, async void handler, timer or HTTP request pending (an async void handler
// that awaits an open alert does not count), for at most IdleCap (10 s). Then it prints the top
// page (popup over navigation), then what came up since the last print: toasts,
// loading dialogs, alerts, action sheets, the dialer, the photo picker, and exceptions thrown by
// the app's work ("! exception: ..."). Xamarin.Forms keeps its state in statics, so one
// device runs at a time in a process (tests that use it must not run in parallel).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Internals;
using CheckableView = Plugin.InputKit.Shared.Controls.CheckableView;

namespace Xamarin.Forms.Platform.Android
{
    public class TextDevice
    {
        readonly MainLoop loop;
        readonly WebText web = new WebText();
        readonly List<string> notices = new List<string>();
        readonly Dictionary<object, string> loading = new Dictionary<object, string>();
        readonly List<Dialog> dialogs = new List<Dialog>();
        List<Page> shownPages = new List<Page>();
        List<ScreenItem> items = new List<ScreenItem>();

        public TextDevice()
        {
            Forms.Init();
            loop = MainLoop.Instance;
            if (Current != null)
            {
                // A device made after another (the next test) starts with no popups left over.
                Current.Detach();
                loop.Invoke(() =>
                {
                    if (PopupNavigation.Instance.PopupStack.Count > 0)
                    {
                        PopupNavigation.Instance.PopAllAsync(false);
                    }
                });
            }
            Current = this;
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, OnAlert);
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, OnActionSheet);
            Plugins.Init();
        }

        /// <summary>The device that shows the app now (the last one made).</summary>
        public static TextDevice Current { get; private set; }

        public Application App { get; private set; }

        /// <summary>How long a command may keep the app busy before the screen is printed anyway.</summary>
        public TimeSpan IdleCap { get; set; } = TimeSpan.FromSeconds(10);

        /// <summary>The last printed screen.</summary>
        public string Screen { get; private set; }

        /// <summary>The numbered elements of the last screen (Items[N - 1] is number N).</summary>
        public IReadOnlyList<ScreenItem> Items => items;

        /// <summary>True after "quit".</summary>
        public bool HasQuit { get; private set; }

        /// <summary>The page on top: the top popup, else the main page down to the current page of
        /// a NavigationPage.</summary>
        public Page TopPage
        {
            get
            {
                var popups = PopupNavigation.Instance.PopupStack;
                if (popups.Count > 0)
                {
                    return popups[popups.Count - 1];
                }
                return Leaf(App?.MainPage);
            }
        }

        /// <summary>Shows app on the device (as LoadApplication and OnStart do) and prints the screen.</summary>
        public string Start(Application app)
        {
            App = app;
            loop.Invoke(() =>
            {
                Application.SetCurrentApplication(app);
                app.SendStart();
            });
            return Settle();
        }

        /// <summary>Runs one command, waits until the app is idle and prints the screen.</summary>
        public string Do(string command)
        {
            loop.Invoke(() =>
            {
                try
                {
                    Execute((command ?? "").Trim());
                }
                catch (CommandException e)
                {
                    notices.Add("! " + e.Message);
                }
            });
            return Settle();
        }

        /// <summary>The console loop: prints the screen, then runs each line of input as a command
        /// ("> command" echoed before its screen) until quit or the end of input (which, like quit,
        /// sends the app OnSleep).</summary>
        public void Run(TextReader input, TextWriter output)
        {
            // What the app writes to the console goes where Android sends it (logcat): here to
            // standard error, so that standard output holds the screens alone.
            var console = Console.Out;
            if (output == console)
            {
                Console.SetOut(Console.Error);
            }
            try
            {
                RunCommands(input, output);
            }
            finally
            {
                if (output == console)
                {
                    Console.SetOut(console);
                }
            }
        }

        void RunCommands(TextReader input, TextWriter output)
        {
            output.Write(Screen ?? Settle());
            output.Flush();
            string line;
            while (!HasQuit && (line = input.ReadLine()) != null)
            {
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                output.WriteLine("> " + line.Trim());
                output.Write(Do(line));
                output.Flush();
            }
            if (!HasQuit && App != null)
            {
                // The end of input sends the app to the background, as leaving it does on Android.
                loop.Invoke(App.SendSleep);
            }
        }

        /// <summary>A toast, dialer call or similar for the next screen (plug-in stand-ins call it).</summary>
        public void Notice(string text)
        {
            lock (notices)
            {
                notices.Add(text);
            }
        }

        /// <summary>Opens a dialog that "answer TEXT" closes: answer gets TEXT and returns false when
        /// TEXT is not one of buttons; cancel runs on "back". Returns a handle for CloseDialog.</summary>
        public object OpenDialog(string shown, IList<string> buttons, Func<string, bool> answer, Action cancel)
        {
            var dialog = new Dialog { Shown = shown, Buttons = buttons, Answer = answer, Cancel = cancel };
            lock (dialogs)
            {
                dialogs.Add(dialog);
            }
            return dialog;
        }

        /// <summary>Closes a dialog that the app dismisses itself.</summary>
        public void CloseDialog(object handle)
        {
            lock (dialogs)
            {
                dialogs.Remove(handle as Dialog);
            }
        }

        /// <summary>Shows (text) or hides (null) a loading dialog, shown on every screen meanwhile.</summary>
        public void SetLoading(object dialog, string text)
        {
            lock (notices)
            {
                loading.Remove(dialog);
                if (text != null)
                {
                    loading.Add(dialog, text);
                }
            }
        }

        string Settle()
        {
            bool idle = loop.RunUntilIdle(IdleCap, () => { lock (dialogs) { return dialogs.Count > 0; } }, AfterRound);
            Screen = Print(idle);
            return Screen;
        }

        // What the platform does between rounds of work: pages that came up get Appearing (and
        // those that went get Disappearing) and have their pending alerts sent; web views load.
        void AfterRound()
        {
            if (App == null)
            {
                return;
            }
            var now = new List<Page>();
            foreach (var popup in PopupNavigation.Instance.PopupStack)
            {
                now.Add(popup);
            }
            for (var page = App.MainPage; page != null; page = Child(page))
            {
                now.Add(page);
            }
            foreach (var page in AllPages())
            {
                page.IsPlatformEnabled = true;
            }
            foreach (var page in Enumerable.Reverse(shownPages).Where(p => !now.Contains(p)).ToList())
            {
                page.SendDisappearing();
            }
            var before = shownPages;
            shownPages = now;
            foreach (var page in now.Where(p => !before.Contains(p)))
            {
                page.SendAppearing();
            }
            if (!loop.IsBusy(true))
            {
                var top = TopPage;
                if (top != null)
                {
                    foreach (var view in Descendants(top).OfType<WebView>())
                    {
                        web.Update(view);
                    }
                }
            }
        }

        IEnumerable<Page> AllPages()
        {
            var roots = new List<Page>(PopupNavigation.Instance.PopupStack);
            if (App.MainPage != null)
            {
                roots.Add(App.MainPage);
            }
            var seen = new HashSet<Page>();
            var todo = new Stack<Page>(roots);
            while (todo.Count > 0)
            {
                var page = todo.Pop();
                if (page == null || !seen.Add(page))
                {
                    continue;
                }
                yield return page;
                foreach (var child in ((IElementController)page).LogicalChildren.OfType<Page>())
                {
                    todo.Push(child);
                }
            }
        }

        static Page Child(Page page)
        {
            switch (page)
            {
                case NavigationPage navigation: return navigation.CurrentPage;
                default: return null;
            }
        }

        static Page Leaf(Page page)
        {
            while (page != null && Child(page) != null)
            {
                page = Child(page);
            }
            return page;
        }

        static IEnumerable<Element> Descendants(Element element)
        {
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                if (child is VisualElement visual && !visual.IsVisible)
                {
                    continue;
                }
                yield return child;
                foreach (var below in Descendants(child))
                {
                    yield return below;
                }
            }
        }

        string Print(bool idle)
        {
            var writer = new ScreenWriter(web.TextOf);
            var top = TopPage;
            if (top == null)
            {
                writer.Note("== (no page)");
            }
            else
            {
                writer.Page(top, top is PopupPage ? "popup" : null);
            }
            lock (notices)
            {
                foreach (var line in loading.Values)
                {
                    writer.Note("-- loading: " + line);
                }
                foreach (var notice in notices)
                {
                    writer.Note(notice);
                }
                notices.Clear();
            }
            while (loop.Errors.TryDequeue(out var error))
            {
                writer.Note("! exception: " + Describe(error));
            }
            lock (dialogs)
            {
                foreach (var dialog in dialogs)
                {
                    writer.Note(dialog.Shown);
                }
            }
            if (!idle)
            {
                writer.Note("! still busy after " + IdleCap.TotalSeconds + " s");
            }
            items = writer.Items;
            return writer.Text;
        }

        static string Describe(Exception error)
        {
            while ((error is TargetInvocationException || error is AggregateException) && error.InnerException != null)
            {
                error = error.InnerException;
            }
            var frame = error.StackTrace?.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Length > 0);
            return error.GetType().Name + ": " + error.Message + (frame == null ? "" : " (" + frame + ")");
        }

        void Execute(string command)
        {
            int space = command.IndexOf(' ');
            string verb = (space < 0 ? command : command.Substring(0, space)).ToLowerInvariant();
            string rest = space < 0 ? "" : command.Substring(space + 1).Trim();
            bool dialogOpen;
            lock (dialogs)
            {
                dialogOpen = dialogs.Count > 0;
            }
            if (dialogOpen && verb != "answer" && verb != "back" && verb != "show" && verb != "quit")
            {
                throw new CommandException("a dialog is open: answer it (answer TEXT) or press back");
            }
            switch (verb)
            {
                case "":
                case "show":
                    return;
                case "tap":
                    Tap(Find(rest, true));
                    return;
                case "type":
                    Type(Split(rest, out var text), text);
                    return;
                case "pick":
                    Pick(Split(rest, out var choice), choice);
                    return;
                case "date":
                    SetDate(Split(rest, out var date), date);
                    return;
                case "time":
                    SetTime(Split(rest, out var time), time);
                    return;
                case "check":
                    Check(Find(rest, false));
                    return;
                case "row":
                    Row(Split(rest, out var index), index);
                    return;
                case "back":
                    Back();
                    return;
                case "answer":
                    Answer(rest);
                    return;
                case "quit":
                    HasQuit = true;
                    App?.SendSleep();
                    notices.Add("-- quit");
                    return;
                default:
                    throw new CommandException("unknown command: " + verb
                        + " (show, tap, type, pick, date, time, check, row, back, answer, quit)");
            }
        }

        ScreenItem Split(string rest, out string argument)
        {
            int space = rest.IndexOf(' ');
            argument = space < 0 ? "" : rest.Substring(space + 1);
            return Find(space < 0 ? rest : rest.Substring(0, space), false);
        }

        // N, else an x:Name, else (for tap) a shown text: exact, then a unique part of one.
        ScreenItem Find(string target, bool byText)
        {
            if (target.Length == 0)
            {
                throw new CommandException("which element? give its number or name");
            }
            if (int.TryParse(target, out var number))
            {
                if (number < 1 || number > items.Count)
                {
                    throw new CommandException("no element " + number + " on the screen");
                }
                return items[number - 1];
            }
            var named = items.FirstOrDefault(i => i.Name == target)
                ?? items.FirstOrDefault(i => string.Equals(i.Name, target, StringComparison.OrdinalIgnoreCase));
            if (named != null)
            {
                return named;
            }
            if (byText)
            {
                var tappable = items.Where(i => i.Tappable && i.Text != null).ToList();
                var exact = tappable.FirstOrDefault(i => string.Equals(i.Text.Trim(), target, StringComparison.OrdinalIgnoreCase));
                if (exact != null)
                {
                    return exact;
                }
                var partial = tappable.Where(i => i.Text.IndexOf(target, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
                if (partial.Count == 1)
                {
                    return partial[0];
                }
                if (partial.Count > 1)
                {
                    throw new CommandException("\"" + target + "\" matches " + string.Join(", ", partial.Select(i => i.Number)));
                }
            }
            throw new CommandException("no element \"" + target + "\" on the screen");
        }

        void Tap(ScreenItem item)
        {
            switch (item.Element)
            {
                case Button button:
                    ((IButtonController)button).SendClicked();
                    return;
                case CheckBox _:
                case CheckableView _:
                    Check(item);
                    return;
                case ListView _:
                    throw new CommandException("tap a row with: row " + item.Number + " INDEX");
            }
            // The element, or the nearest ancestor, that has a TapGestureRecognizer gets the tap.
            for (var element = item.Element as Element; element != null; element = element.Parent)
            {
                if (element is View view && ScreenWriter.HasTap(view))
                {
                    foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                    {
                        tap.SendTapped(view);
                    }
                    return;
                }
            }
            throw new CommandException(item.Number + " (" + item.Kind + ") does not respond to a tap"
                + (item.Kind == "entry" || item.Kind == "editor" ? ": use type" : ""));
        }

        void Type(ScreenItem item, string text)
        {
            if (!(item.Element is InputView input))
            {
                throw new CommandException(item.Number + " (" + item.Kind + ") is not a text field");
            }
            input.Text = text;
        }

        void Pick(ScreenItem item, string choice)
        {
            if (!(item.Element is Picker picker))
            {
                throw new CommandException(item.Number + " (" + item.Kind + ") is not a picker");
            }
            var options = picker.Items.ToList();
            int index = options.FindIndex(o => string.Equals(o?.Trim(), choice.Trim(), StringComparison.OrdinalIgnoreCase));
            if (index < 0)
            {
                var partial = options.Select((o, i) => new { o, i }).Where(x => x.o != null && x.o.IndexOf(choice.Trim(), StringComparison.OrdinalIgnoreCase) >= 0).ToList();
                index = partial.Count == 1 ? partial[0].i : -1;
            }
            if (index < 0)
            {
                throw new CommandException("\"" + choice + "\" is not one item of " + item.Number + ": " + string.Join(" | ", options));
            }
            picker.SelectedIndex = index;
        }

        void SetDate(ScreenItem item, string text)
        {
            if (!DateTime.TryParseExact(text.Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
            {
                throw new CommandException("a date is written yyyy-MM-dd");
            }
            switch (item.Element)
            {
                case DatePicker picker:
                    if (date < picker.MinimumDate || date > picker.MaximumDate)
                    {
                        throw new CommandException("the date picker only offers " + picker.MinimumDate.ToString("yyyy-MM-dd")
                            + " to " + picker.MaximumDate.ToString("yyyy-MM-dd"));
                    }
                    picker.Date = date;
                    return;
                case XamForms.Controls.Calendar calendar:
                    calendar.SelectDate(date);
                    return;
                default:
                    throw new CommandException(item.Number + " (" + item.Kind + ") is not a date picker or calendar");
            }
        }

        void SetTime(ScreenItem item, string text)
        {
            if (!(item.Element is TimePicker picker))
            {
                throw new CommandException(item.Number + " (" + item.Kind + ") is not a time picker");
            }
            if (!TimeSpan.TryParseExact(text.Trim(), @"h\:mm", CultureInfo.InvariantCulture, out var time))
            {
                throw new CommandException("a time is written HH:mm");
            }
            picker.Time = time;
        }

        void Check(ScreenItem item)
        {
            switch (item.Element)
            {
                case CheckBox check:
                    check.IsChecked = !check.IsChecked;
                    return;
                case CheckableView kit:
                    kit.Tap();
                    return;
                default:
                    throw new CommandException(item.Number + " (" + item.Kind + ") is not a check box or radio button");
            }
        }

        void Row(ScreenItem item, string text)
        {
            if (!(item.Element is ListView list))
            {
                throw new CommandException(item.Number + " (" + item.Kind + ") is not a list");
            }
            if (!int.TryParse(text.Trim(), out var index))
            {
                throw new CommandException("which row? row " + item.Number + " INDEX (0 is the first)");
            }
            var templated = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            if (index >= 0 && index < templated.Count)
            {
                list.NotifyRowTapped(0, index, templated[index]);
                return;
            }
            throw new CommandException("list " + item.Number + " has no row " + text.Trim());
        }

        // The device's back key: closes a dialog, else the top popup (unless it handles the key),
        // else goes to the page's OnBackButtonPressed and the NavigationPage.
        void Back()
        {
            Dialog dialog = null;
            lock (dialogs)
            {
                if (dialogs.Count > 0)
                {
                    dialog = dialogs[dialogs.Count - 1];
                    dialogs.RemoveAt(dialogs.Count - 1);
                }
            }
            if (dialog != null)
            {
                dialog.Cancel?.Invoke();
                return;
            }
            var popups = PopupNavigation.Instance.PopupStack;
            if (popups.Count > 0)
            {
                if (!popups[popups.Count - 1].SendBackButtonPressed())
                {
                    PopupNavigation.Instance.PopAsync();
                }
                return;
            }
            var root = App?.MainPage;
            if (root != null && !root.SendBackButtonPressed())
            {
                notices.Add("-- back: nothing left to go back to (Android would close the app)");
            }
        }

        void Answer(string text)
        {
            Dialog dialog;
            lock (dialogs)
            {
                dialog = dialogs.LastOrDefault();
            }
            if (dialog == null)
            {
                throw new CommandException("no dialog is open");
            }
            if (!dialog.Answer(text.Trim()))
            {
                throw new CommandException("the dialog's buttons are: " + string.Join(" | ", dialog.Buttons));
            }
            lock (dialogs)
            {
                dialogs.Remove(dialog);
            }
        }

        void OnAlert(Page sender, AlertArguments args)
        {
            var buttons = new List<string>();
            if (args.Accept != null)
            {
                buttons.Add(args.Accept);
            }
            buttons.Add(args.Cancel);
            OpenDialog(AlertText(args.Title, args.Message, buttons), buttons,
                answer =>
                {
                    if (args.Accept != null && string.Equals(answer, args.Accept, StringComparison.OrdinalIgnoreCase))
                    {
                        args.SetResult(true);
                        return true;
                    }
                    if (string.Equals(answer, args.Cancel, StringComparison.OrdinalIgnoreCase))
                    {
                        args.SetResult(false);
                        return true;
                    }
                    return false;
                },
                () => args.SetResult(false));
        }

        void OnActionSheet(Page sender, ActionSheetArguments args)
        {
            var buttons = args.Buttons.ToList();
            OpenDialog("-- action sheet " + ScreenWriter.Quote(args.Title) + ": [" + string.Join("] [", buttons) + "]", buttons,
                answer =>
                {
                    var chosen = buttons.FirstOrDefault(b => string.Equals(b, answer, StringComparison.OrdinalIgnoreCase));
                    if (chosen == null)
                    {
                        return false;
                    }
                    args.SetResult(chosen);
                    return true;
                },
                () => args.SetResult(args.Cancel));
        }

        void Detach()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
        }

        /// <summary>How an alert shows: -- alert "TITLE": "MESSAGE" [BUTTON] [BUTTON].</summary>
        internal static string AlertText(string title, string message, IEnumerable<string> buttons)
        {
            return "-- alert " + ScreenWriter.Quote(title) + ": " + ScreenWriter.Quote(message) + " [" + string.Join("] [", buttons) + "]";
        }

        class Dialog
        {
            public string Shown;
            public IList<string> Buttons;
            public Func<string, bool> Answer;
            public Action Cancel;
        }
    }

    /// <summary>A command that cannot be carried out (shown as "! message").</summary>
    public class CommandException : Exception
    {
        public CommandException(string message) : base(message)
        {
        }
    }
}
