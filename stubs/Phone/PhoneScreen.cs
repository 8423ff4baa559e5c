// Stand-in for the phone (screen): shows the app's current page as numbered text lines and works it from typed
// commands, as a user would with the touch screen: taps, typing, check boxes, pickers, list items, dialogs, back.
// It also plays the platform's part in the page lifecycle: start, Appearing/Disappearing, IsPlatformEnabled.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    /// <summary>
    /// Drives a Xamarin.Forms Application without a native screen. Commands such as tap, type or
    /// pick act on an element by its number in the last rendered text. Settle then runs the main
    /// loop's posted work, while SyncPage marks pages platform-enabled and sends Appearing and
    /// Disappearing. Render writes the shown page as numbered lines and rebuilds the target list,
    /// so a number always refers to the latest Render; Execute and Run call Start first if it has
    /// not run. Alerts, action sheets and prompts come in through MessagingCenter and queue up, and
    /// answer and back resolve them from the front. A new screen becomes the static current one and
    /// sends Disappearing to the previous screen's page.
    /// </summary>
    public class PhoneScreen
    {
        const string Commands = "tap N, type N text, submit N, check N, pick N i, answer text, back, wait MS, quit";

        static readonly object dialogOwner = new object();

        // The screen that shows an app now; one app is on the phone at a time.
        static PhoneScreen current;

        readonly Application app;
        readonly TextWriter output;
        readonly List<object> dialogs = new List<object>();
        readonly List<Target> targets = new List<Target>();
        readonly ConditionalWeakTable<ScrollView, object> hookedScrollViews = new ConditionalWeakTable<ScrollView, object>();
        readonly ConditionalWeakTable<ItemsView, Dictionary<object, View>> itemViews = new ConditionalWeakTable<ItemsView, Dictionary<object, View>>();
        Page shownPage;
        MainLoop.Operations operations;
        bool started;
        bool quit;

        // A numbered line of the last render: an element, or a list item (Select).
        class Target
        {
            public Element Element;
            public Action Select;
        }

        // A mistake in a command: shown to the user, nothing else happens.
        class CommandException : Exception
        {
            public CommandException(string message)
                : base(message)
            {
            }
        }

        public PhoneScreen(Application app, TextWriter output)
        {
            this.app = app;
            this.output = PhoneConsole.Unwrap(output);
            // A new app takes the phone: the page that the last one left on screen disappears,
            // so its polling stops and shows nothing over this one.
            current?.shownPage?.SendDisappearing();
            current = this;
            MessagingCenter.Unsubscribe<Page, AlertArguments>(dialogOwner, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(dialogOwner, Page.ActionSheetSignalName);
            MessagingCenter.Unsubscribe<Page, PromptArguments>(dialogOwner, Page.PromptSignalName);
            MessagingCenter.Subscribe<Page, AlertArguments>(dialogOwner, Page.AlertSignalName, (page, args) => AddDialog(args));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(dialogOwner, Page.ActionSheetSignalName, (page, args) => AddDialog(args));
            MessagingCenter.Subscribe<Page, PromptArguments>(dialogOwner, Page.PromptSignalName, (page, args) => AddDialog(args));
            app.DescendantAdded += (sender, e) => HookScrollView(e.Element);
        }

        static MainLoop Loop => PhonePlatform.Loop;

        // Dialogs open on the main thread, whichever thread asked for them.
        void AddDialog(object args)
        {
            if (Loop.OnLoopThread)
            {
                dialogs.Add(args);
            }
            else
            {
                Loop.Enqueue(() => dialogs.Add(args));
            }
        }

        public string Start()
        {
            started = true;
            operations = Loop.BeginCommand();
            try
            {
                app.SendStart();
            }
            catch (Exception ex)
            {
                PhonePlatform.Report(ex);
            }
            Settle();
            return Render();
        }

        public string Execute(string command)
        {
            if (!started)
            {
                Start();
            }
            operations = Loop.BeginCommand();
            try
            {
                RunCommand(command.Trim());
            }
            catch (CommandException ex)
            {
                Say(ex.Message);
            }
            catch (Exception ex)
            {
                PhonePlatform.Report(ex);
            }
            if (quit)
            {
                return "";
            }
            Settle();
            return Render();
        }

        // Reads commands until the end of the input or quit; timers and posted work run while it waits.
        public void Run(TextReader input)
        {
            bool echo = input != Console.In || Console.IsInputRedirected;
            var lines = new BlockingCollection<string>();
            var reader = new Thread(() =>
            {
                string line;
                while ((line = input.ReadLine()) != null)
                {
                    lines.Add(line);
                }
                lines.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();
            if (!started)
            {
                Start();
            }
            while (!quit && !PhonePlatform.QuitRequested && !lines.IsCompleted)
            {
                Loop.Drain();
                if (lines.TryTake(out string command, 20))
                {
                    if (echo)
                    {
                        output.WriteLine("> " + command);
                    }
                    Execute(command);
                }
            }
        }

        void RunCommand(string command)
        {
            if (command.Length == 0)
            {
                return;
            }
            string[] words = command.Split(' ', 2);
            string rest = words.Length > 1 ? words[1] : "";
            switch (words[0].ToLowerInvariant())
            {
                case "tap":
                    Tap(TargetAt(rest));
                    break;
                case "type":
                    string[] typed = rest.Split(' ', 2);
                    Type(TargetAt(typed[0]).Element, typed.Length > 1 ? typed[1] : "");
                    break;
                case "submit":
                    Submit(TargetAt(rest).Element);
                    break;
                case "check":
                    Check(TargetAt(rest).Element);
                    break;
                case "pick":
                    string[] picked = rest.Split(' ');
                    Pick(TargetAt(picked[0]).Element, picked.Length > 1 ? Number(picked[1]) : -1);
                    break;
                case "answer":
                    Answer(rest);
                    break;
                case "back":
                    Back();
                    break;
                case "wait":
                    RunFor(Number(rest));
                    break;
                case "quit":
                    quit = true;
                    break;
                default:
                    throw new CommandException("unknown command \"" + command + "\"; commands: " + Commands);
            }
        }

        static int Number(string text)
        {
            if (!int.TryParse(text.Trim(), out int number))
            {
                throw new CommandException("not a number: \"" + text + "\"; commands: " + Commands);
            }
            return number;
        }

        Target TargetAt(string text)
        {
            int n = Number(text);
            if (n < 1 || n > targets.Count)
            {
                throw new CommandException("there is no element " + n + " on the screen");
            }
            return targets[n - 1];
        }

        static void Say(string text)
        {
            PhoneConsole.Notice("!!! " + text);
        }

        // ---- commands ----

        void Tap(Target target)
        {
            if (target.Select != null)
            {
                target.Select();
                return;
            }
            var element = target.Element;
            if (!IsEnabled(element))
            {
                throw new CommandException("it is disabled: the tap does nothing");
            }
            switch (element)
            {
                case Button button:
                    ((IButtonController)button).SendClicked();
                    break;
                case ImageButton imageButton:
                    ((IButtonController)imageButton).SendClicked();
                    break;
                case CheckBox _:
                case RadioButton _:
                case Switch _:
                    Check(element);
                    break;
                default:
                    var taps = TapRecognizers(element);
                    if (taps.Count == 0)
                    {
                        throw new CommandException("it does not react to taps");
                    }
                    foreach (var tap in taps)
                    {
                        tap.SendTapped((View)element);
                    }
                    break;
            }
        }

        // Like typing on the keyboard: the field gets focus, its text is cleared, the characters go in one at a time
        // (up to MaxLength), then the field loses focus.
        void Type(Element element, string text)
        {
            if (!IsEnabled(element))
            {
                throw new CommandException("it is disabled: nothing can be typed");
            }
            switch (element)
            {
                case InputView input:
                    if (input.IsReadOnly)
                    {
                        throw new CommandException("it is read-only: nothing can be typed");
                    }
                    input.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
                    if (!string.IsNullOrEmpty(input.Text))
                    {
                        // Unlike a real keyboard, which inserts at the cursor, this always
                        // replaces the old text, so TextChanged handlers see the field go empty
                        // before the first new character arrives.
                        input.Text = "";
                    }
                    foreach (char c in text)
                    {
                        string current = input.Text ?? "";
                        if (current.Length >= input.MaxLength)
                        {
                            break;
                        }
                        input.Text = current + c;
                    }
                    input.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
                    break;
                case DatePicker datePicker:
                    if (!DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
                    {
                        throw new CommandException("not a date (yyyy-mm-dd): " + text);
                    }
                    datePicker.Date = date.Date;
                    break;
                case TimePicker timePicker:
                    if (!TimeSpan.TryParse(text, CultureInfo.InvariantCulture, out TimeSpan time))
                    {
                        throw new CommandException("not a time (hh:mm): " + text);
                    }
                    timePicker.Time = time;
                    break;
                default:
                    throw new CommandException("it is not a text field");
            }
        }

        // The keyboard's enter or search key on a text field.
        void Submit(Element element)
        {
            switch (element)
            {
                case Entry entry:
                    ((IEntryController)entry).SendCompleted();
                    break;
                case SearchBar searchBar:
                    ((ISearchBarController)searchBar).OnSearchButtonPressed();
                    break;
                default:
                    throw new CommandException("it is not an entry or a search bar");
            }
        }

        void Check(Element element)
        {
            if (!IsEnabled(element))
            {
                throw new CommandException("it is disabled: nothing changes");
            }
            switch (element)
            {
                case CheckBox checkBox:
                    checkBox.IsChecked = !checkBox.IsChecked;
                    break;
                case RadioButton radio:
                    radio.IsChecked = true;
                    break;
                case Switch toggle:
                    toggle.IsToggled = !toggle.IsToggled;
                    break;
                default:
                    throw new CommandException("it is not a check box, radio button or switch");
            }
        }

        void Pick(Element element, int index)
        {
            if (!(element is Picker picker))
            {
                throw new CommandException("it is not a picker");
            }
            if (!IsEnabled(element))
            {
                throw new CommandException("it is disabled: nothing can be picked");
            }
            if (index < 0 || index >= picker.Items.Count)
            {
                throw new CommandException("the picker has no option " + index);
            }
            picker.SelectedIndex = index;
        }

        void Answer(string text)
        {
            if (dialogs.Count == 0)
            {
                throw new CommandException("no dialog is open");
            }
            switch (dialogs[0])
            {
                case AlertArguments alert:
                    dialogs.RemoveAt(0);
                    alert.SetResult(alert.Accept != null && (Same(text, alert.Accept) || Same(text, "yes")));
                    break;
                case ActionSheetArguments sheet:
                    var choices = SheetChoices(sheet);
                    string choice = choices.FirstOrDefault(c => Same(c, text));
                    if (choice == null)
                    {
                        throw new CommandException("the sheet has no button \"" + text + "\"; buttons: " + string.Join(", ", choices));
                    }
                    dialogs.RemoveAt(0);
                    sheet.SetResult(choice);
                    break;
                case PromptArguments prompt:
                    dialogs.RemoveAt(0);
                    if (text == "<cancel>")
                    {
                        prompt.SetResult(null);
                    }
                    else
                    {
                        prompt.SetResult(prompt.MaxLength >= 0 && text.Length > prompt.MaxLength ? text.Substring(0, prompt.MaxLength) : text);
                    }
                    break;
            }
        }

        static bool Same(string a, string b)
        {
            return string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        static List<string> SheetChoices(ActionSheetArguments sheet)
        {
            var choices = (sheet.Buttons ?? Enumerable.Empty<string>()).Where(b => b != null).ToList();
            if (sheet.Destruction != null)
            {
                choices.Add(sheet.Destruction);
            }
            if (sheet.Cancel != null)
            {
                choices.Add(sheet.Cancel);
            }
            return choices;
        }

        // The phone's back key: closes an open dialog, else the modal page, else goes back in the navigation stack.
        void Back()
        {
            if (dialogs.Count > 0)
            {
                switch (dialogs[0])
                {
                    case AlertArguments alert:
                        alert.SetResult(false);
                        break;
                    case ActionSheetArguments sheet:
                        sheet.SetResult(sheet.Cancel);
                        break;
                    case PromptArguments prompt:
                        prompt.SetResult(null);
                        break;
                }
                dialogs.RemoveAt(0);
                return;
            }
            var main = app.MainPage;
            if (main == null)
            {
                return;
            }
            var modals = main.Navigation.ModalStack;
            if (modals.Count > 0)
            {
                if (!modals[modals.Count - 1].SendBackButtonPressed())
                {
                    main.Navigation.PopModalAsync();
                }
            }
            else if (!main.SendBackButtonPressed())
            {
                Say("back: this is the first page; on a phone the app would go to the background");
            }
        }

        void RunFor(int milliseconds)
        {
            long end = Loop.Now + milliseconds;
            while (Loop.Now < end)
            {
                Loop.Drain();
                SyncPage();
                Loop.WaitForWork((int)Math.Max(1, end - Loop.Now));
            }
        }

        // Runs posted work until the app is quiet: at least 50 ms, and while async handlers started by this command
        // still run, no dialog waits for the user and the loop has seen posted work within 3 s; never more than 10 s.
        void Settle()
        {
            long start = Loop.Now;
            while (true)
            {
                Loop.Drain();
                SyncPage();
                Loop.Drain();
                long now = Loop.Now;
                long idle = now - Math.Max(start, Loop.LastWork);
                bool busy = operations.Running > 0 && idle < 3000 && dialogs.Count == 0;
                if (now - start >= 10000 || (now - start >= 50 && !busy))
                {
                    return;
                }
                Loop.WaitForWork(20);
            }
        }

        // ---- the shown page ----

        // What a renderer does for the shown pages: enables them, and sends Appearing/Disappearing when the page changes.
        void SyncPage()
        {
            try
            {
                var main = app.MainPage;
                Page top = main;
                if (main != null)
                {
                    EnablePages(main);
                    foreach (var modal in main.Navigation.ModalStack)
                    {
                        EnablePages(modal);
                        top = modal;
                    }
                }
                var leaf = Leaf(top);
                if (leaf != shownPage)
                {
                    var old = shownPage;
                    shownPage = leaf;
                    old?.SendDisappearing();
                    leaf?.SendAppearing();
                }
            }
            catch (Exception ex)
            {
                PhonePlatform.Report(ex);
            }
        }

        static void EnablePages(Page page)
        {
            if (page == null)
            {
                return;
            }
            page.IsPlatformEnabled = true;
            if (page is NavigationPage navigation)
            {
                foreach (var p in navigation.Pages)
                {
                    EnablePages(p);
                }
            }
            else if (page is FlyoutPage flyout)
            {
                EnablePages(flyout.Flyout);
                EnablePages(flyout.Detail);
            }
            else if (page is IPageContainer<Page> container)
            {
                EnablePages(container.CurrentPage);
            }
        }

        static Page Leaf(Page page)
        {
            while (true)
            {
                if (page is FlyoutPage flyout)
                {
                    page = flyout.IsPresented ? flyout.Flyout : flyout.Detail;
                }
                else if (page is IPageContainer<Page> container && container.CurrentPage != null)
                {
                    page = container.CurrentPage;
                }
                else
                {
                    return page;
                }
            }
        }

        // ScrollToAsync waits for the renderer to say the scroll is done; here it is done at once.
        void HookScrollView(Element element)
        {
            if (element is ScrollView scroll && !hookedScrollViews.TryGetValue(scroll, out _))
            {
                hookedScrollViews.Add(scroll, null);
                ((IScrollViewController)scroll).ScrollToRequested += (sender, e) => Loop.Enqueue(() => ((IScrollViewController)sender).SendScrollFinished());
            }
        }

        // ---- rendering ----

        string Render()
        {
            var text = new StringBuilder();
            foreach (var notice in PhoneConsole.TakeNotices())
            {
                text.AppendLine(notice);
            }
            targets.Clear();
            var page = shownPage;
            if (page == null)
            {
                text.AppendLine("=== no page");
            }
            else
            {
                int modals = app.MainPage?.Navigation.ModalStack.Count ?? 0;
                text.AppendLine("=== page: " + page.GetType().Name + " \"" + page.Title + "\" depth=" + page.Navigation.NavigationStack.Count
                    + " modal=" + modals + (page.IsBusy ? " busy" : ""));
                try
                {
                    Walk(page, "", false, text);
                }
                catch (Exception ex)
                {
                    PhonePlatform.Report(ex);
                    foreach (var notice in PhoneConsole.TakeNotices())
                    {
                        text.AppendLine(notice);
                    }
                }
            }
            foreach (var dialog in dialogs)
            {
                text.AppendLine("!!! dialog: " + DescribeDialog(dialog));
            }
            text.AppendLine();
            string result = text.ToString();
            output.Write(result);
            output.Flush();
            return result;
        }

        static string DescribeDialog(object dialog)
        {
            switch (dialog)
            {
                case AlertArguments alert:
                    return "ALERT \"" + alert.Title + "\": " + alert.Message + " [" + (alert.Accept != null ? "accept=" + alert.Accept + " " : "") + "cancel=" + alert.Cancel + "]";
                case ActionSheetArguments sheet:
                    return "SHEET \"" + sheet.Title + "\" [buttons=" + string.Join("|", (sheet.Buttons ?? Enumerable.Empty<string>()).Where(b => b != null))
                        + (sheet.Destruction != null ? " destruction=" + sheet.Destruction : "") + (sheet.Cancel != null ? " cancel=" + sheet.Cancel : "") + "]";
                case PromptArguments prompt:
                    return "PROMPT \"" + prompt.Title + "\": " + prompt.Message + " [accept=" + prompt.Accept + " cancel=" + prompt.Cancel
                        + (prompt.Placeholder != null ? " placeholder=\"" + prompt.Placeholder + "\"" : "") + " initial=\"" + prompt.InitialValue + "\"]";
                default:
                    return dialog.ToString();
            }
        }

        void Add(StringBuilder text, string indent, Target target, string line)
        {
            targets.Add(target);
            string number = targets.Count + ". ";
            string[] lines = line.Split('\n');
            text.Append(indent).Append(number).AppendLine(lines[0]);
            for (int i = 1; i < lines.Length; i++)
            {
                text.Append(indent).Append(' ', number.Length + 2).AppendLine(lines[i]);
            }
        }

        // Visible elements in tree order. Labels inside a tappable view are shown as part of that view's line.
        void Walk(Element element, string indent, bool insideTappable, StringBuilder text)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return;
            }
            HookScrollView(element);
            bool tappable = TapRecognizers(element).Count > 0;
            string line = Describe(element, tappable, insideTappable);
            if (line != null)
            {
                Add(text, indent, new Target { Element = element }, line);
            }
            switch (element)
            {
                case ListView list:
                    WalkListView(list, indent + "    ", text);
                    return;
                case ItemsView items:
                    WalkItemsView(items, indent + "    ", text);
                    return;
                case InputView _:
                case Button _:
                case RadioButton _:
                case WebView _:
                case Picker _:
                    return;
            }
            foreach (var child in element.LogicalChildren)
            {
                Walk(child, indent, insideTappable || tappable, text);
            }
        }

        static string Describe(Element element, bool tappable, bool insideTappable)
        {
            string id = string.IsNullOrEmpty(element.AutomationId) ? "" : " #" + element.AutomationId;
            string disabled = IsEnabled(element) ? "" : " (disabled)";
            switch (element)
            {
                case Label label:
                    string labelText = LabelText(label);
                    if (!tappable && (insideTappable || string.IsNullOrWhiteSpace(labelText)))
                    {
                        return null;
                    }
                    return "label \"" + labelText + "\"" + (tappable ? " (tappable)" + disabled : "") + id;
                case Entry entry:
                    return "entry \"" + (entry.IsPassword ? new string('*', (entry.Text ?? "").Length) : entry.Text) + "\"" + Placeholder(entry.Placeholder) + id + disabled;
                case Editor editor:
                    return "editor \"" + editor.Text + "\"" + Placeholder(editor.Placeholder) + id + disabled;
                case SearchBar search:
                    return "search bar \"" + search.Text + "\"" + Placeholder(search.Placeholder) + id + disabled;
                case Button button:
                    return "button \"" + button.Text + "\"" + id + disabled;
                case ImageButton imageButton:
                    return "image button " + SourceName(imageButton.Source) + id + disabled;
                case CheckBox checkBox:
                    return (checkBox.IsChecked ? "[x]" : "[ ]") + " check box" + id + disabled;
                case RadioButton radio:
                    return (radio.IsChecked ? "(o)" : "( )") + " radio \"" + RadioText(radio) + "\"" + id + disabled;
                case Switch toggle:
                    return "switch " + (toggle.IsToggled ? "on" : "off") + id + disabled;
                case Picker picker:
                    var options = picker.Items.Select((item, i) => i + "=" + item);
                    string choice = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "(none)";
                    return "picker \"" + picker.Title + "\": " + choice + " [" + string.Join(", ", options) + "]" + id + disabled;
                case DatePicker datePicker:
                    return "date " + datePicker.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + id + disabled;
                case TimePicker timePicker:
                    return "time " + timePicker.Time.ToString(@"hh\:mm", CultureInfo.InvariantCulture) + id + disabled;
                case WebView web:
                    return "web page" + id + ":\n" + WebText(web.Source);
                case ActivityIndicator indicator:
                    return indicator.IsRunning ? "(working...)" : null;
                case ListView list:
                    return "list" + id;
                case ItemsView items:
                    return "list" + id;
                case View view when tappable:
                    return "tap " + Summary(view) + id + disabled;
                default:
                    return null;
            }
        }

        static string Placeholder(string placeholder)
        {
            return string.IsNullOrEmpty(placeholder) ? "" : " placeholder=\"" + placeholder + "\"";
        }

        static string LabelText(Label label)
        {
            string text = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text ?? "";
            return label.TextType == TextType.Html ? HtmlToText(text) : text;
        }

        static string RadioText(RadioButton radio)
        {
            switch (radio.Content)
            {
                case string text:
                    return text;
                case View view:
                    return string.Join(" | ", Texts(view));
            }
            return radio.Value?.ToString() ?? radio.ClassId ?? "";
        }

        // What a user sees on a tappable view: the texts inside it, the images' file names, and whether it looks dimmed.
        static string Summary(View view)
        {
            var texts = Texts(view);
            var images = Descendants(view).OfType<Image>().Select(i => SourceName(i.Source)).Where(s => s != "").ToList();
            bool dimmed = Descendants(view).OfType<VisualElement>().Any(e => e.Opacity < 1 || (e is Label && !e.IsEnabled));
            return "\"" + string.Join(" | ", texts) + "\"" + (images.Count > 0 ? " [" + string.Join(", ", images) + "]" : "") + (dimmed ? " (dimmed)" : "");
        }

        static List<string> Texts(Element element)
        {
            return Descendants(element).OfType<Label>().Select(LabelText).Where(t => !string.IsNullOrWhiteSpace(t)).ToList();
        }

        // The element and its visible descendants.
        static IEnumerable<Element> Descendants(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                yield break;
            }
            yield return element;
            foreach (var child in element.LogicalChildren)
            {
                foreach (var e in Descendants(child))
                {
                    yield return e;
                }
            }
        }

        static string SourceName(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource file:
                    return Path.GetFileName(file.File ?? "");
                case UriImageSource uri:
                    return Path.GetFileName(uri.Uri?.AbsolutePath ?? "");
                default:
                    return source == null ? "" : "image";
            }
        }

        static string WebText(WebViewSource source)
        {
            switch (source)
            {
                case HtmlWebViewSource html:
                    return HtmlToText(html.Html ?? "");
                case UrlWebViewSource url:
                    return url.Url;
                default:
                    return "";
            }
        }

        static string HtmlToText(string html)
        {
            html = Regex.Replace(html, @"<(head|script|style)\b[\s\S]*?</\1\s*>", "", RegexOptions.IgnoreCase);
            html = Regex.Replace(html, @"<(br|p|div|li|tr|h[1-6])\b[^>]*>|</(p|div|li|tr|h[1-6])\s*>", "\n", RegexOptions.IgnoreCase);
            html = Regex.Replace(html, @"<[^>]*>", "");
            var lines = html.Split('\n')
                .Select(l => Regex.Replace(WebUtility.HtmlDecode(l), @"\s+", " ").Trim())
                .Where(l => l.Length > 0);
            return string.Join("\n", lines);
        }

        static List<TapGestureRecognizer> TapRecognizers(Element element)
        {
            if (!(element is View view))
            {
                return new List<TapGestureRecognizer>();
            }
            // Only single-tap recognizers count here. One with NumberOfTapsRequired of 2 or more
            // never fires from any command, whereas a double tap on a real screen would fire it.
            return view.GestureRecognizers.OfType<TapGestureRecognizer>().Where(t => t.NumberOfTapsRequired <= 1).ToList();
        }

        // A view takes touches only when it and every view around it are enabled.
        static bool IsEnabled(Element element)
        {
            for (var e = element; e != null; e = e.Parent)
            {
                if (e is VisualElement visual && !visual.IsEnabled)
                {
                    return false;
                }
            }
            return true;
        }

        // ListView rows come from its templated items (cells built from ItemTemplate with the item as BindingContext).
        void WalkListView(ListView list, string indent, StringBuilder text)
        {
            var rows = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            for (int i = 0; i < rows.Count; i++)
            {
                int index = i;
                var cell = rows[i];
                WalkCell(cell, () => SelectRow(list, cell, () => list.NotifyRowTapped(index, cell)), indent, text);
            }
        }

        static void SelectRow(ListView list, Cell cell, Action tap)
        {
            if (!IsEnabled(list) || !cell.IsEnabled)
            {
                throw new CommandException("it is disabled: the tap does nothing");
            }
            tap();
        }

        void WalkCell(Cell cell, Action select, string indent, StringBuilder text)
        {
            switch (cell)
            {
                case TextCell textCell:
                    Add(text, indent, new Target { Select = select }, "item \"" + textCell.Text + "\"" + (string.IsNullOrEmpty(textCell.Detail) ? "" : " (" + textCell.Detail + ")"));
                    break;
                case ViewCell viewCell:
                    if (viewCell.View != null && !viewCell.View.IsVisible)
                    {
                        return;
                    }
                    Add(text, indent, new Target { Select = select }, "item");
                    if (viewCell.View != null)
                    {
                        Walk(viewCell.View, indent + "    ", false, text);
                    }
                    break;
                default:
                    Add(text, indent, new Target { Select = select }, "item \"" + cell.BindingContext + "\"");
                    break;
            }
        }

        // CollectionView items: each item's view is made from ItemTemplate (or its DataTemplateSelector) once and kept.
        void WalkItemsView(ItemsView items, string indent, StringBuilder text)
        {
            if (items.ItemsSource == null)
            {
                return;
            }
            // Item views are built once per item value and kept for the life of the list. A real
            // CollectionView recycles views as it scrolls and only builds those in view. Here
            // every item is built and listed, and an item keeps its first template even if the
            // DataTemplateSelector would now choose another.
            var views = itemViews.GetOrCreateValue(items);
            foreach (object item in items.ItemsSource)
            {
                if (item == null)
                {
                    continue;
                }
                object current = item;
                if (!views.TryGetValue(item, out View view))
                {
                    var template = items.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, items) : items.ItemTemplate;
                    object content = template?.CreateContent();
                    view = content as View ?? (content as ViewCell)?.View;
                    if (view != null)
                    {
                        view.BindingContext = item;
                        view.Parent = items;
                    }
                    views[item] = view;
                }
                if (view != null && !view.IsVisible)
                {
                    continue;
                }
                Add(text, indent, new Target { Select = () => SelectItem(items, current) }, view == null ? "item \"" + item + "\"" : "item");
                if (view != null)
                {
                    Walk(view, indent + "    ", false, text);
                }
            }
        }

        static void SelectItem(ItemsView items, object item)
        {
            if (!IsEnabled(items))
            {
                throw new CommandException("it is disabled: the tap does nothing");
            }
            if (!(items is SelectableItemsView selectable) || selectable.SelectionMode == SelectionMode.None)
            {
                throw new CommandException("the items of this list cannot be selected");
            }
            if (selectable.SelectionMode == SelectionMode.Single)
            {
                selectable.SelectedItem = item;
            }
            else if (!selectable.SelectedItems.Remove(item))
            {
                selectable.SelectedItems.Add(item);
            }
        }
    }
}
