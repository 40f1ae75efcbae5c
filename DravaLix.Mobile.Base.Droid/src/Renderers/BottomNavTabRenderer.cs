/*
 * Renders a Xamarin.Forms tabbed page with its tab bar at the bottom. It turns off shift mode on
 * the first layout pass that finds the BottomNavigationView, and it attaches badge views to the
 * News and Calendar tabs. When the element changes, the renderer unhooks and clears the previous
 * page's badges. InitLayout then finds and stores the bottom tab strip. For each badged tab, the
 * renderer maps the tab's page, or a navigation page's root, to a BadgeView and listens to that
 * page's PropertyChanged, so later changes reach the matching badge. InitLayout must run before
 * AddBadgeToTab, because badges are looked up in the strip it stores.
 */
using DravaLix.Mobile.Base.Droid.Extensions;
using DravaLix.Mobile.Framework.Events;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.ViewModels.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;
using View = Android.Views.View;

[assembly: ExportRenderer(typeof(DravaLix.Mobile.Presentation.Controls.BottomNavTabPage), typeof(DravaLix.Mobile.Base.Droid.Renderers.BottomNavTabRenderer))]

namespace DravaLix.Mobile.Base.Droid.Renderers
{
    /// <summary>
    /// Bottom tab bar that turns off shift mode and puts badges on the News and Calendar tabs.
    /// </summary>
    public class BottomNavTabRenderer : TabbedPageRenderer
    {
        /// <summary>
        /// Maps each badged page to its badge view; the keys are also the pages whose
        /// PropertyChanged this renderer is subscribed to, which is how OnElementChanged knows what
        /// to unhook.
        /// </summary>
        protected readonly Dictionary<Element, BadgeView> BadgeViews = new Dictionary<Element, BadgeView>();
        /// <summary>
        /// Set once a BottomNavigationView has been found and configured, so later layout passes
        /// skip the view-tree search.
        /// </summary>
        private bool isShiftModeSet;
        private readonly IMessaging iMessaging;

        /// <summary>
        /// The first child of the BottomNavigationView, holding one view per tab; set by
        /// InitLayout, and while it is null AddBadgeToTab adds no badge.
        /// </summary>
        private ViewGroup bottomTabStrip;

        public BottomNavTabRenderer(Context context) : base(context)
        {
            iMessaging = ServiceLocator.Resolve<IMessaging>();
        }


        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);
            // An exception from the search or from SetShiftMode is written to the console and
            // swallowed, so the layout pass goes on; isShiftModeSet then stays false and the next
            // pass tries again.
            try
            {
                // Disable ShiftMode on the bottom navigation view once.
                if (!isShiftModeSet)
                {
                    // SingleOrDefault throws when the tree holds more than one
                    // BottomNavigationView; the catch below handles that case too.
                    var bottomNavView = GetAllChildViews(ViewGroup)
                        .SingleOrDefault(x => x is BottomNavigationView) as BottomNavigationView;

                    if (bottomNavView != null)
                    {
                        bottomNavView.SetShiftMode(false, false);
                        isShiftModeSet = true;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine($"Error setting ShiftMode: {e}");
            }
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TabbedPage> e)
        {
            base.OnElementChanged(e);
            // The pages of an earlier tabbed page let go of this renderer and their badges.
            foreach (var page in BadgeViews.Keys)
                page.PropertyChanged -= OnTabbedPagePropertyChanged;
            BadgeViews.Clear();
            // A renderer detached from its page has no tabs to badge.
            if (e.NewElement == null)
                return;
            // Locates and stores bottomTabStrip, which the badge calls below need; for a top
            // toolbar placement it throws ArgumentOutOfRangeException, which is not caught here.
            InitLayout();
            //Si se añaden mas tab con numeros, es añadir el indice de la pageTab a esta llamada.
            AddBadgeToTab(TabsApp.News);
            AddBadgeToTab(TabsApp.Calendar);
        }

        /// <summary>
        /// Routes a page's property change to the badge registered for it; a sender that isn't an
        /// Element, or that has no badge, is ignored.
        /// </summary>
        protected virtual void OnTabbedPagePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var page = sender as Element;
            if (page == null)
            {
                return;
            }

            if (BadgeViews.TryGetValue(page, out BadgeView badgeView))
            {
                badgeView.UpdateFromPropertyChangedEvent(page, e);
            }
        }

        /// <summary>
        /// Flattens the view tree depth-first, with each child followed by its descendants; the
        /// root itself is only returned when it is not a group. For a leaf child, childList gets
        /// the child once directly and once more from the recursive call, and Distinct removes that
        /// repeat.
        /// </summary>
        private List<View> GetAllChildViews(View view)
        {
            if (!(view is ViewGroup viewAsGroup))
            {
                return new List<View> { view };
            }

            var result = new List<View>();
            for (int i = 0; i < viewAsGroup.ChildCount; i++)
            {
                var child = viewAsGroup.GetChildAt(i);

                var childList = new List<View> { child };
                childList.AddRange(GetAllChildViews(child));

                result.AddRange(childList);
            }

            return result.Distinct().ToList();
        }

        /// <summary>
        /// Returns the number of tab views in the strip for Bottom or Default placement, or 0 when
        /// no strip is found; any other placement throws.
        /// </summary>
        private int InitLayout()
        {
            int bottomBarTabCount = 0;
            var toolbarPlacement = Xamarin.Forms.PlatformConfiguration.AndroidSpecific.TabbedPage.GetToolbarPlacement(Element.OnThisPlatform());
            if (toolbarPlacement == Xamarin.Forms.PlatformConfiguration.AndroidSpecific.ToolbarPlacement.Bottom
                || toolbarPlacement == Xamarin.Forms.PlatformConfiguration.AndroidSpecific.ToolbarPlacement.Default)
            {
                bottomTabStrip = ViewGroup.FindChildOfType<BottomNavigationView>()?.GetChildAt(0) as ViewGroup;
                if (bottomTabStrip == null)
                {
                    Console.WriteLine("No bottom tab layout found. Badge not added.");
                    return bottomBarTabCount;
                }

                bottomBarTabCount = bottomTabStrip.ChildCount;
            }
            else
            {
                throw new ArgumentOutOfRangeException();
            }

            return bottomBarTabCount;
        }

        private void AddBadgeToTab(TabsApp tabsApp)
        {
            // The enum value is used twice: as the index into the page's Children and as the index
            // of the tab view in the strip, so the enum order must match the tab order. For
            // example, if a value casts to 1, the second child page and the second tab view are
            // used.
            int barTabIndex = (int)tabsApp;
            var page = ((TabbedPage)Element).Children[barTabIndex];
            // A tab that wraps its content in a NavigationPage is keyed by the root page, so
            // property changes on that root drive the badge.
            if (page is NavigationPage navPage)
                page = navPage.RootPage;
            var toolbarPlacement = Xamarin.Forms.PlatformConfiguration.AndroidSpecific.TabbedPage.GetToolbarPlacement(Element.OnThisPlatform());
            // Only an explicit Bottom placement gets badges; Default placement passes InitLayout
            // but stops here.
            if (toolbarPlacement != Xamarin.Forms.PlatformConfiguration.AndroidSpecific.ToolbarPlacement.Bottom)
            {
                Console.WriteLine("BadgeView only supports ToolbarPlacement.Bottom. Badge not added");
                return;
            }

            if (!(bottomTabStrip?.GetChildAt(barTabIndex) is ViewGroup target))
            {
                Console.WriteLine("Badge target cannot be null. Badge not added.");
                return;
            }

            // A BadgeView already inside the tab is reused, so a second badge is not added.
            var badgeView = target.FindChildOfType<BadgeView>();
            if (badgeView == null)
            {
                var icon = target.FindChildOfType<ImageView>();
                // The new badge is given the tab's ImageView, or null when the tab has none.
                badgeView = new BadgeView(Context, null, global::Android.Resource.Attribute.TextViewStyle, icon);
                if (badgeView == null)
                {
                    Console.WriteLine("BadgeView cannot be null. Badge not added.");
                    return;
                }
            }

            // The indexer replaces any earlier badge for the same page instead of throwing on a
            // duplicate key.
            BadgeViews[page] = badgeView;
            badgeView.UpdateFromElement(page);
            // Removing the handler before adding it keeps a single subscription when a tab is
            // badged again.
            page.PropertyChanged -= OnTabbedPagePropertyChanged;
            page.PropertyChanged += OnTabbedPagePropertyChanged;
        }
    }
}
