// Stand-in for the phone's screen and a person's touches on it: `screen` prints what the page on
// top shows, and the other commands do what a finger, the Back key or the Home key does, through
// the same Xamarin.Forms calls that Android's renderers make. Lists get a cell for each row, made
// from their item template as Android's list adapters make them.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Android.App;
using CarouselView.FormsPlugin.Abstractions;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public partial class Platform
    {
        private readonly Dictionary<Element, List<Element>> rows = new Dictionary<Element, List<Element>>();
        private readonly HashSet<Element> headers = new HashSet<Element>();
        private static readonly List<Question> questions = new List<Question>();
        private static bool readsCommands;
        private static bool inBackground;

        /// <summary>
        /// Set by the host while a person types commands: alerts and action sheets then wait for
        /// `answer`. When it is cleared, those still waiting are answered with their cancel button.
        /// </summary>
        public static bool ReadsCommands
        {
            get => readsCommands;
            set
            {
                readsCommands = value;
                // Each Reply removes its question from the list, so the loop ends once every
                // waiting question, oldest first, has been answered with its cancel button.
                while (!value && questions.Count > 0)
                    questions[0].Reply(questions[0].Cancel);
            }
        }

        /// <summary>An alert or action sheet waiting for the person's answer.</summary>
        private sealed class Question
        {
            public string Text;
            public string[] Buttons;
            public string Cancel;
            public Action<string> Answer;

            public void Reply(string button)
            {
                questions.Remove(this);
                Answer(button);
            }
        }

        /// <summary>The activity that shows the app, for the Back and Home keys.</summary>
        internal static FormsAppCompatActivity Activity { get; set; }

        /// <summary>Runs one command line on the main thread; a command or element it does not know prints one line and changes nothing.</summary>
        public static void Run(string line)
        {
            var words = (line ?? string.Empty).Trim().Split(new[] { ' ' }, 2);
            var argument = words.Length > 1 ? words[1].Trim() : string.Empty;
            var screen = current;
            var touch = words[0] == "tap" || words[0] == "type" || words[0] == "swipe" || words[0] == "pull";
            // In the background, touches, screen and back are refused; answer, home and open still
            // go through.
            if (inBackground && (touch || words[0] == "screen" || words[0] == "back"))
            {
                Console.WriteLine("[Screen] the app is in the background: open brings it back");
                return;
            }
            // An open question blocks touches as a dialog would, but screen, back and answer still
            // work.
            if (questions.Count > 0 && touch)
            {
                Console.WriteLine($"[Screen] a question is open: {questions.Last().Text}");
                return;
            }
            switch (words[0])
            {
                case "": return;
                // Back with a question open answers the newest one with its cancel button, as Back
                // dismisses a dialog on a phone.
                case "back" when questions.Count > 0: questions.Last().Reply(questions.Last().Cancel); return;
                case "screen" when screen != null: screen.PrintScreen(); return;
                case "tap" when screen != null && argument.Length > 0: screen.Tap(argument); return;
                case "type" when screen != null && argument.Length > 0: screen.Type(argument); return;
                case "swipe" when screen != null && (argument == "left" || argument == "right"): screen.Swipe(argument == "left" ? 1 : -1); return;
                case "pull" when screen != null: screen.Pull(); return;
                case "answer" when screen != null && argument.Length > 0: screen.Answer(argument); return;
                case "back" when Activity != null: Activity.OnBackPressed(); return;
                case "home" when Activity != null && !inBackground:
                    inBackground = true;
                    // Home pauses and then stops the activity, in the order Android uses when the
                    // Home key is pressed.
                    new Instrumentation().CallActivityOnPause(Activity);
                    new Instrumentation().CallActivityOnStop(Activity);
                    Console.WriteLine("[Screen] home: the app is in the background");
                    return;
                case "open" when Activity != null && inBackground:
                    inBackground = false;
                    // Android calls onRestart before onStart when a stopped activity comes back;
                    // this skips it and only starts and resumes.
                    new Instrumentation().CallActivityOnStart(Activity);
                    new Instrumentation().CallActivityOnResume(Activity);
                    Console.WriteLine("[Screen] open: the app is in the foreground");
                    return;
            }
            var known = new[] { "screen", "tap", "type", "swipe", "pull", "answer", "back", "home", "open" }.Contains(words[0]);
            // A command that matched no case prints why: nothing shown yet, a known command whose
            // condition failed, or an unknown word.
            Console.WriteLine(screen == null ? "[Screen] the app shows nothing yet" : known ? $"[Screen] not possible now: {line.Trim()}" : $"[Screen] unknown command: {line.Trim()}");
        }

        /// <summary>Asks the person at the screen, or answers with cancel when no one reads commands.</summary>
        private static void Ask(string text, string[] buttons, string cancel, Action<string> answer)
        {
            // With no reader the question is answered with cancel at once, where Android would
            // show a dialog that waits for a touch.
            if (!ReadsCommands)
            {
                Console.WriteLine($"{text} -> {cancel}");
                answer(cancel);
                return;
            }
            Console.WriteLine($"{text} (answer <button>)");
            questions.Add(new Question { Text = text, Buttons = buttons.Where(b => b != null).ToArray(), Cancel = cancel, Answer = answer });
        }

        private void Answer(string button)
        {
            // The newest question that has a matching button is answered, so an older question can
            // take the answer when the newest lacks that button.
            var question = questions.LastOrDefault(q => q.Buttons.Any(b => Same(b, button)));
            if (question == null)
                Console.WriteLine($"[Screen] no question to answer with {button}");
            else
                question.Reply(question.Buttons.First(b => Same(b, button)));
        }

        private static bool Same(string shown, string target) => string.Equals(shown?.Trim(), target, StringComparison.OrdinalIgnoreCase);

        /// <summary>The page a finger reaches: the top popup, else the last page of the chain.</summary>
        private Page Top => (Page)PopupNavigation.Instance.PopupStack.LastOrDefault() ?? shown.LastOrDefault();

        // ---- lists: a cell for each row, as Android's adapters make them ----

        private void MakeRows(Element element)
        {
            // Cells are made for every row at once and kept until the list changes, where
            // Android's adapters make them only for rows on screen and reuse them.
            if (!(element is ListView || element is ItemsView) || rows.ContainsKey(element))
                return;
            rows[element] = new List<Element>();
            if (element is ListView list)
            {
                var items = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                ((INotifyCollectionChanged)items).CollectionChanged += (s, e) => Remake(list);
                items.GroupedCollectionChanged += (s, e) => Remake(list);
            }
            else
            {
                var view = (ItemsView)element;
                NotifyCollectionChangedEventHandler changed = (s, e) => Remake(view);
                var source = view.ItemsSource as INotifyCollectionChanged;
                if (source != null)
                    source.CollectionChanged += changed;
                view.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName != ItemsView.ItemsSourceProperty.PropertyName && e.PropertyName != ItemsView.ItemTemplateProperty.PropertyName)
                        return;
                    if (source != null)
                        source.CollectionChanged -= changed;
                    // A new ItemsSource moves the collection-change handler from the old source to
                    // the new one before the rows are remade.
                    source = view.ItemsSource as INotifyCollectionChanged;
                    if (source != null)
                        source.CollectionChanged += changed;
                    Remake(view);
                };
            }
            Remake(element);
        }

        private void Remake(Element element)
        {
            if (!rows.TryGetValue(element, out var old))
                return;
            foreach (var row in old)
            {
                Forget(row);
                headers.Remove(row);
            }
            old.Clear();
            if (element is ListView list)
            {
                var items = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                if (list.IsGroupingEnabled)
                {
                    for (var g = 0; g < items.Count; g++)
                    {
                        var group = items.GetGroup(g);
                        old.Add(group.HeaderContent);
                        headers.Add(group.HeaderContent);
                        for (var i = 0; i < group.Count; i++)
                            old.Add(group[i]);
                    }
                }
                else
                {
                    for (var i = 0; i < items.Count; i++)
                        old.Add(items[i]);
                }
            }
            else
            {
                var view = (ItemsView)element;
                foreach (var item in view.ItemsSource?.Cast<object>() ?? Enumerable.Empty<object>())
                {
                    var template = view.ItemTemplate?.SelectDataTemplate(item, view);
                    var row = (View)template?.CreateContent() ?? new Label { Text = item?.ToString() };
                    view.AddLogicalChild(row);
                    row.BindingContext = item;
                    old.Add(row);
                }
            }
            foreach (var row in old.Where(r => r != null))
                Render(row);
        }

        /// <summary>Disposes the renderers of a row that is gone.</summary>
        private void Forget(Element element)
        {
            if (element == null)
                return;
            if (element is VisualElement visual && renderers.TryGetValue(visual, out var renderer))
            {
                renderer.Dispose();
                renderers.Remove(visual);
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
                Forget(child);
            if (element.Parent is ItemsView items)
                items.RemoveLogicalChild(element);
        }

        private IEnumerable<Element> Children(Element element) =>
            rows.TryGetValue(element, out var made) ? made.Where(r => r != null) : ((IElementController)element).LogicalChildren.Where(c => !(c is Page));

        // ---- what the screen shows ----

        private void PrintScreen()
        {
            var lines = new List<string>();
            foreach (var tabs in shown.OfType<TabbedPage>())
                lines.Add("tabs: " + string.Join(" | ", tabs.Children.Select((c, i) => (c == tabs.CurrentPage ? "*" : "") + c.Title + Badge(tabs, i))));
            var page = shown.LastOrDefault();
            if (page != null)
            {
                lines.Add($"page: {page.GetType().Name} \"{page.Title}\"");
                var items = shown.SelectMany(p => p.ToolbarItems).ToList();
                if (items.Count > 0)
                    lines.Add("toolbar: " + string.Join(" | ", items.Select(t => Id(t) + t.Text + (t.IconImageSource == null ? "" : $" (icon {ImageName(t.IconImageSource)})"))));
                lines.AddRange(Lines(page));
            }
            foreach (var popup in PopupNavigation.Instance.PopupStack)
            {
                lines.Add($"popup: {popup.GetType().Name}");
                lines.AddRange(Lines(popup).Select(l => "  " + l));
            }
            foreach (var question in questions)
                lines.Add($"question: {question.Text} (answer <button>)");
            Console.WriteLine(string.Join(Environment.NewLine, lines.Select(l => "| " + l)));
        }

        /// <summary>The badge's text on the bar's item of the tab, where one shows.</summary>
        private static string Badge(TabbedPage tabs, int index)
        {
            var bar = NativeTree(GetRenderer(tabs)?.View).OfType<global::Android.Support.Design.Widget.BottomNavigationView>().FirstOrDefault();
            var item = (bar?.GetChildAt(0) as global::Android.Views.ViewGroup)?.GetChildAt(index);
            var badge = NativeTree(item).OfType<global::Android.Widget.TextView>().Skip(1).Select(t => t.Text).FirstOrDefault(t => !string.IsNullOrEmpty(t));
            return badge == null ? "" : $" ({badge})";
        }

        private static IEnumerable<global::Android.Views.View> NativeTree(global::Android.Views.View view)
        {
            if (view == null)
                yield break;
            yield return view;
            if (view is global::Android.Views.ViewGroup group)
                for (var i = 0; i < group.ChildCount; i++)
                    foreach (var child in NativeTree(group.GetChildAt(i)))
                        yield return child;
        }

        /// <summary>Set while a row's texts are read: a row shows its own id once.</summary>
        private bool withoutIds;

        private string Id(Element element) => withoutIds || string.IsNullOrEmpty(element.AutomationId) ? "" : $"#{element.AutomationId} ";

        private static bool Visible(Element element) => !(element is VisualElement visual) || visual.IsVisible;

        /// <summary>The lines an element shows, top to bottom; a container with one line gives it its automation id.</summary>
        private List<string> Lines(Element element)
        {
            if (!Visible(element))
                return new List<string>();
            var own = Own(element);
            List<string> lines;
            if (own != null)
                lines = new List<string> { own };
            else if (element is ListView || element is ItemsView)
                lines = new[] { ("list " + Id(element)).Trim() + (element is ListView list && list.IsRefreshing ? " (refreshing)" : "") + ":" }
                    .Concat(Children(element).Select(Row).Where(r => r != null)).ToList();
            else if (element is CarouselViewControl carousel)
                lines = new[] { $"carousel {carousel.Position + 1}/{carousel.ItemsSource?.Cast<object>().Count() ?? 0}:" }.Concat(Children(element).SelectMany(Lines).Select(l => "  " + l)).ToList();
            else
                lines = Children(element).SelectMany(Lines).ToList();
            // A container whose single line has no id of its own takes the container's id, so a
            // wrapped label still shows a tappable id; lists keep their own header line.
            if (own == null && lines.Count == 1 && Id(element).Length > 0 && !lines[0].StartsWith("#") && !lines[0].StartsWith("list "))
                lines[0] = Id(element) + lines[0];
            return lines;
        }

        /// <summary>A row on one line: its automation id and the texts that its cell shows.</summary>
        private string Row(Element row)
        {
            var view = row is ViewCell cell ? cell.View : row;
            withoutIds = true;
            var texts = row is TextCell textCell ? new List<string> { textCell.Text, textCell.Detail }.Where(t => !string.IsNullOrEmpty(t)).ToList()
                : view == null ? new List<string>() : Lines(view);
            withoutIds = false;
            if (texts.Count == 0)
                return null;
            var id = RowId(row);
            return (headers.Contains(row) ? "  == " : "  - ") + (id == null ? "" : $"#{id}: ") + string.Join(" · ", texts);
        }

        private static string RowId(Element row) =>
            new[] { row }.Concat(row.Descendants()).Select(e => e.AutomationId).FirstOrDefault(i => !string.IsNullOrEmpty(i));

        /// <summary>What a single element shows, or null for a container.</summary>
        private string Own(Element element)
        {
            var text = Shows(element);
            switch (element)
            {
                case Button button: return $"{Id(button)}[{text}]" + (button.IsEnabled ? "" : " (disabled)");
                case ImageButton button: return $"{Id(button)}[{text}]";
                case SearchBar bar: return $"{Id(bar)}search: " + (string.IsNullOrEmpty(bar.Text) ? $"({text})" : $"\"{text}\"");
                case Switch toggle: return $"{Id(toggle)}switch {(toggle.IsToggled ? "on" : "off")}: {text}";
                case Image _: return text == null ? null : $"{Id(element)}image {text}";
                case WebView _: return $"{Id(element)}web: {text}";
                case VisualElement visual when Checked(visual) is bool isChecked: return $"{Id(visual)}[{(isChecked ? "x" : " ")}] {text}";
                case VisualElement visual when visual.GetType().GetProperty("ResourceId") != null: return text == null ? null : $"{Id(visual)}icon {text}";
            }
            return text == null ? null : Id(element) + text;
        }

        /// <summary>The text an element shows, which a finger can be pointed at by.</summary>
        private string Shows(Element element)
        {
            switch (element)
            {
                case Label label: return string.IsNullOrEmpty(label.Text ?? label.FormattedText?.ToString()) ? null : label.Text ?? label.FormattedText.ToString();
                case Button button: return button.Text;
                case ImageButton button: return ImageName(button.Source);
                case SearchBar bar: return string.IsNullOrEmpty(bar.Text) ? bar.Placeholder : bar.Text;
                case Switch _: return Name(element);
                case Image image: return image.Source == null ? null : ImageName(image.Source);
                case WebView web: return WebText(web);
                case VisualElement visual when Checked(visual) != null: return Name(element);
                case VisualElement visual when visual.GetType().GetProperty("ResourceId") != null:
                    return visual.GetType().GetProperty("ResourceId").GetValue(visual) is string resource ? ImageName(resource) : null;
                case VisualElement visual: return NativeTree(GetRenderer(visual)?.View).Select(v => v.ContentDescription).FirstOrDefault(d => d != null);
            }
            return null;
        }

        private static bool? Checked(Element element) => element.GetType().GetProperty("IsChecked")?.GetValue(element) as bool?;

        /// <summary>A switch or box that shows no text of its own is named by the element just before it, or else just after it.</summary>
        private string Name(Element element)
        {
            var siblings = element.Parent == null ? new List<Element>() : ((IElementController)element.Parent).LogicalChildren.ToList();
            var at = siblings.IndexOf(element);
            // The element before takes precedence; the one after names it only when it comes first
            // among its siblings.
            var next = at > 0 ? siblings[at - 1] : siblings.ElementAtOrDefault(at + 1);
            return next == null ? "" : Shows(next) ?? "";
        }

        private static string ImageName(object source)
        {
            var name = source is FileImageSource file ? file.File : source is UriImageSource uri ? uri.Uri?.ToString() : source as string ?? source?.GetType().Name;
            name = Regex.Replace(name ?? "", @"\.(svg|png|jpg)$", "");
            // Keeps the text after the last dot or slash, so images/icons/home.png gives home.
            return name.Substring(Math.Max(name.LastIndexOf('.'), name.LastIndexOf('/')) + 1);
        }

        private string WebText(WebView web)
        {
            var html = NativeTree(GetRenderer(web)?.View).OfType<global::Android.Webkit.WebView>().FirstOrDefault()?.Html
                ?? (web.Source as HtmlWebViewSource)?.Html ?? "";
            html = Regex.Replace(html, @"<(style|script)[^>]*>.*?</\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            return Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]+>", " ")), @"\s+", " ").Trim();
        }

        // ---- touches ----

        /// <summary>The element and every visible element under it, list rows included.</summary>
        private IEnumerable<Element> Reachable(Element element)
        {
            if (!Visible(element))
                yield break;
            yield return element;
            foreach (var child in Children(element))
                foreach (var reached in Reachable(child))
                    yield return reached;
        }

        private void Tap(string target)
        {
            var item = shown.SelectMany(p => p.ToolbarItems).FirstOrDefault(t => Same(t.AutomationId, target) || Same(t.Text, target) || Same(ImageName(t.IconImageSource), target));
            if (item != null && PopupNavigation.Instance.PopupStack.Count == 0)
            {
                ((IMenuItemController)item).Activate();
                return;
            }
            foreach (var tabs in shown.OfType<TabbedPage>().Reverse())
            {
                var tab = tabs.Children.FirstOrDefault(c => Same(c.Title, target));
                if (tab != null && PopupNavigation.Instance.PopupStack.Count == 0)
                {
                    tabs.CurrentPage = tab;
                    return;
                }
            }
            // Every visible match on the top page is tried in order, and the first one that
            // responds takes the tap.
            var touched = Reachable(Top).Where(e => Same(e.AutomationId, target) || Same(Shows(e), target)).ToList();
            foreach (var element in touched)
                if (Press(element))
                    return;
            Console.WriteLine(touched.Count == 0 ? $"[Screen] nothing shows {target}" : $"[Screen] {target} does not respond to a tap");
        }

        /// <summary>What a finger on the element sets off: the element itself, the one tappable inside it, or the nearest one around it, up to its list row.</summary>
        private bool Press(Element element)
        {
            if (element is Cell row)
                return TapRow(row);
            if (Act(element))
                return true;
            var inside = Reachable(element).Skip(1).Where(Tappable).ToList();
            // Only when exactly one tappable element lies inside is it pressed; with several, the
            // finger is ambiguous and the search moves outward.
            if (inside.Count == 1)
                return Act(inside[0]);
            for (var around = element.Parent; around != null && !(around is Page); around = around.Parent)
            {
                if (around is Cell cell)
                    return TapRow(cell);
                if (Act(around))
                    return true;
            }
            return false;
        }

        /// <summary>A tap on a list's row, as the list's adapter reports it.</summary>
        private bool TapRow(Cell cell)
        {
            if (!(cell.Parent is ListView list) || headers.Contains(cell))
                return false;
            if (list.IsGroupingEnabled)
            {
                var (group, index) = ((ITemplatedItemsView<Cell>)list).TemplatedItems.GetGroupAndIndexOfItem(cell.BindingContext);
                list.NotifyRowTapped(group, index, cell);
            }
            else
                list.NotifyRowTapped(rows[list].IndexOf(cell), cell);
            return true;
        }

        private static bool Tappable(Element element) =>
            element is Button || element is ImageButton || element is Switch || element is MenuItem
            || (element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
            || Checked(element) != null;

        private static bool Act(Element element)
        {
            switch (element)
            {
                case Button button when button.IsEnabled: ((IButtonController)button).SendClicked(); return true;
                case ImageButton button when button.IsEnabled: ((IButtonController)button).SendClicked(); return true;
                case Switch toggle when toggle.IsEnabled: toggle.IsToggled = !toggle.IsToggled; return true;
                case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() is TapGestureRecognizer tap:
                    tap.SendTapped(view);
                    return true;
                case RadioButton radio: radio.IsChecked = true; return true;
                case CheckBox box: box.IsChecked = !box.IsChecked; return true;
            }
            return false;
        }

        private void Type(string argument)
        {
            foreach (var bar in Reachable(Top).OfType<SearchBar>())
            {
                var name = new[] { bar.AutomationId, bar.Placeholder }.FirstOrDefault(n => !string.IsNullOrEmpty(n)
                    && (Same(argument, n) || argument.StartsWith(n + " ", StringComparison.OrdinalIgnoreCase)));
                if (name == null)
                    continue;
                // With no text, the box is emptied, as when a person deletes what it holds.
                bar.Text = argument.Substring(Math.Min(argument.Length, name.Length + 1));
                bar.OnSearchButtonPressed();
                return;
            }
            Console.WriteLine($"[Screen] no search box for: {argument}");
        }

        private void Swipe(int step)
        {
            var carousel = Reachable(Top).OfType<CarouselViewControl>().FirstOrDefault();
            var count = carousel?.ItemsSource?.Cast<object>().Count() ?? 0;
            if (carousel == null || carousel.Position + step < 0 || carousel.Position + step >= count)
            {
                Console.WriteLine("[Screen] nothing to swipe");
                return;
            }
            // Position changes at once, without the animation a swipe makes on a device.
            carousel.Position += step;
        }

        private void Pull()
        {
            var list = Reachable(Top).OfType<ListView>().FirstOrDefault(l => ((IListViewController)l).RefreshAllowed);
            if (list == null)
            {
                Console.WriteLine("[Screen] nothing to pull");
                return;
            }
            ((IListViewController)list).SendRefreshing();
        }
    }
}
