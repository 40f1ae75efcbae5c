// Stand-in for Xamarin.Forms.Platform.Android's Platform and FormsAppCompatActivity: the headless
// screen. It keeps the modal stack, tells pages when they appear and disappear, creates the
// [ExportRenderer] renderer of each element shown and hands it the element, prints the page shown
// each time it changes, and puts alerts to the person at the screen (Screen.cs), or answers them
// with their cancel button when no one is there.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : AppCompatActivity
    {
        private Application application;
        private bool started;

        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        protected void LoadApplication(Application application)
        {
            this.application = application;
            // Attaches the headless screen instead of creating renderers and setting the
            // activity's content view, as Xamarin.Forms does.
            Platform.Activity = this;
            Platform.Attach(application);
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (started)
                application?.SendResume();
            else
                application?.SendStart();
            started = true;
        }

        protected override void OnStop()
        {
            base.OnStop();
            application?.SendSleep();
        }

        /// <summary>Back goes to the top modal page, which closes when it does not handle it, else to the main page.</summary>
        public override void OnBackPressed()
        {
            var modal = application?.NavigationProxy.ModalStack.LastOrDefault();
            if (modal != null && !modal.SendBackButtonPressed())
                application.NavigationProxy.PopModalAsync();
            else if (modal == null && application?.MainPage?.SendBackButtonPressed() != true)
                base.OnBackPressed();
        }
    }

    public partial class Platform : INavigation
    {
        private static Platform current;
        private readonly Application application;
        private readonly List<Page> modalStack = new List<Page>();
        private readonly Dictionary<Element, IVisualElementRenderer> renderers = new Dictionary<Element, IVisualElementRenderer>();
        private readonly HashSet<Page> watched = new HashSet<Page>();
        private List<Page> shown = new List<Page>();
        private string lastPrinted;

        private Platform(Application application)
        {
            this.application = application;
            application.NavigationProxy.Inner = this;
            application.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    Refresh();
            };
            // Alerts and action sheets go to Ask in Screen.cs instead of an Android dialog, so
            // with no one reading commands they are answered with their cancel button before the
            // call returns.
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) =>
                Ask($"[Alert] {alert.Title}: {alert.Message} [{alert.Accept}] [{alert.Cancel}]", new[] { alert.Accept, alert.Cancel }, alert.Cancel, answer => alert.SetResult(answer == alert.Accept)));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, sheet) =>
                Ask($"[ActionSheet] {sheet.Title}: {string.Join(" | ", sheet.Buttons)}", sheet.Buttons.Concat(new[] { sheet.Destruction, sheet.Cancel }).ToArray(), sheet.Cancel, sheet.SetResult));
            PopupNavigation.Instance.Pushed += (s, e) => Refresh();
            PopupNavigation.Instance.Popped += (s, e) => Refresh();
        }

        public static Context Context { get; internal set; }

        public static IVisualElementRenderer GetRenderer(VisualElement element) =>
            current != null && current.renderers.TryGetValue(element, out var renderer) ? renderer : null;

        internal static void Attach(Application application)
        {
            current = new Platform(application);
            current.Refresh();
        }

        public IReadOnlyList<Page> ModalStack => modalStack.ToList();

        public IReadOnlyList<Page> NavigationStack => new List<Page>();

        public Task PushModalAsync(Page page) => PushModalAsync(page, true);

        /// <summary>
        /// Completes at once with no animation: the page is parented, stacked and shown
        /// synchronously through Refresh before the task is returned.
        /// </summary>
        public Task PushModalAsync(Page page, bool animated)
        {
            page.Parent = application;
            modalStack.Add(page);
            Refresh();
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync() => PopModalAsync(true);

        public Task<Page> PopModalAsync(bool animated)
        {
            var page = modalStack.LastOrDefault();
            if (page != null)
            {
                modalStack.Remove(page);
                Refresh();
                page.Parent = null;
            }
            return Task.FromResult(page);
        }

        public Task PushAsync(Page page) => throw new InvalidOperationException("PushAsync is not supported globally on Android, please use a NavigationPage.");
        public Task PushAsync(Page page, bool animated) => PushAsync(page);
        public Task<Page> PopAsync() => throw new InvalidOperationException("PopAsync is not supported globally on Android, please use a NavigationPage.");
        public Task<Page> PopAsync(bool animated) => PopAsync();
        public Task PopToRootAsync() => PopAsync();
        public Task PopToRootAsync(bool animated) => PopAsync();
        public void InsertPageBefore(Page page, Page before) => throw new InvalidOperationException();
        public void RemovePage(Page page) => throw new InvalidOperationException();

        /// <summary>The pages on top: the last modal, or the main page, down through the current tab and the top of each navigation stack.</summary>
        private static IEnumerable<Page> Chain(Page page)
        {
            for (; page != null; page = (page as IPageContainer<Page>)?.CurrentPage)
                yield return page;
        }

        /// <summary>Every page the app still holds: each tab, each navigation stack, each modal and popup.</summary>
        private IEnumerable<Page> Alive()
        {
            IEnumerable<Page> Tree(Page page) => new[] { page }
                .Concat(page is NavigationPage navigation ? navigation.Navigation.NavigationStack.SelectMany(Tree) : Enumerable.Empty<Page>())
                .Concat(page is TabbedPage tabs ? tabs.Children.SelectMany(Tree) : Enumerable.Empty<Page>());
            return (application.MainPage == null ? Enumerable.Empty<Page>() : Tree(application.MainPage))
                .Concat(modalStack.SelectMany(Tree)).Concat(PopupNavigation.Instance.PopupStack);
        }

        private void Refresh()
        {
            var now = Chain(modalStack.LastOrDefault() ?? application.MainPage).ToList();
            foreach (var page in shown.Except(now).Reverse())
                page.SendDisappearing();
            shown = now;
            var alive = new HashSet<Element>(Alive());
            foreach (var page in alive.OfType<Page>().Except(watched).ToList())
                Watch(page);
            foreach (var element in renderers.Keys.Where(e => !alive.Contains(OwnerPage(e))).ToList())
            {
                renderers[element].Dispose();
                renderers.Remove(element);
            }
            foreach (var list in rows.Keys.Where(e => !alive.Contains(OwnerPage(e))).ToList())
                rows.Remove(list);
            foreach (var page in shown.Concat(PopupNavigation.Instance.PopupStack))
                Render(page);
            foreach (var page in shown)
                page.SendAppearing();
            Print();
        }

        private static Page OwnerPage(Element element)
        {
            while (element != null && !(element is Page))
                element = element.Parent;
            return (Page)element;
        }

        private void Watch(Page page)
        {
            watched.Add(page);
            if (page is NavigationPage navigation)
            {
                navigation.Pushed += (s, e) => Refresh();
                navigation.Popped += (s, e) => Refresh();
                navigation.PoppedToRoot += (s, e) => Refresh();
            }
            if (page is MultiPage<Page> multi)
                multi.CurrentPageChanged += (s, e) => Refresh();
            page.DescendantAdded += (s, e) =>
            {
                if (shown.Contains(page) || PopupNavigation.Instance.PopupStack.Contains(page))
                    Render(e.Element);
            };
        }

        /// <summary>Creates the registered renderer of the element and of each element it holds, down to the next page.</summary>
        private void Render(Element element)
        {
            if (element is VisualElement shownElement)
                shownElement.IsPlatformEnabled = true;
            if (element is VisualElement visual && !renderers.ContainsKey(visual))
            {
                var rendererType = Registrar.Registered.GetHandlerType(visual.GetType());
                if (rendererType != null && typeof(IVisualElementRenderer).IsAssignableFrom(rendererType))
                {
                    var renderer = (IVisualElementRenderer)Activator.CreateInstance(rendererType, Context);
                    renderers[visual] = renderer;
                    renderer.SetElement(visual);
                    // Every renderer is laid out at a fixed 1080 by 1920, the headless screen's
                    // pixel size, where Xamarin.Forms gives each view the size its layout
                    // measures.
                    renderer.View.Layout(0, 0, 1080, 1920);
                }
            }
            foreach (var child in ((IElementController)element).LogicalChildren.Where(c => !(c is Page)))
                Render(child);
            MakeRows(element);
        }

        /// <summary>
        /// Xamarin.Forms prints nothing; here the shown chain and popups become one line, such as
        /// [Screen] TabbedPage "Home" [Feed | Settings] &gt; ContentPage "Feed", written only when
        /// it differs from the last one.
        /// </summary>
        private void Print()
        {
            string Describe(Page page) => $"{page.GetType().Name} \"{page.Title}\""
                + (page is TabbedPage tabs ? " [" + string.Join(" | ", tabs.Children.Select(c => c.Title)) + "]" : "");
            var text = string.Join(" > ", shown.Select(Describe)) + string.Concat(PopupNavigation.Instance.PopupStack.Select(p => " + " + Describe(p)));
            if (text != lastPrinted && text.Length > 0)
                Console.WriteLine($"[Screen] {text}");
            lastPrinted = text;
        }
    }
}

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        /// <summary>
        /// Empty here, where Rg.Plugins.Popup's Init sets up its Android popup platform.
        /// </summary>
        public static void Init(Context context, Bundle bundle)
        {
        }

        /// <summary>Back closes the top popup when one is open; otherwise the handler runs.</summary>
        public static bool SendBackPressed(Action backPressedHandler = null)
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync();
                return true;
            }
            backPressedHandler?.Invoke();
            return false;
        }
    }
}

namespace CarouselView.FormsPlugin.Android
{
    public static class CarouselViewRenderer
    {
        public static void Init()
        {
        }
    }
}

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        global::Android.App.Activity Activity { get; }

        void Init(global::Android.App.Activity activity, Bundle bundle);
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivity();

        private class CurrentActivity : ICurrentActivity
        {
            public global::Android.App.Activity Activity { get; private set; }

            public void Init(global::Android.App.Activity activity, Bundle bundle) => Activity = activity;
        }
    }
}
