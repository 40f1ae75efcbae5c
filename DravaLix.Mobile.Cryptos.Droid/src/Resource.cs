/*
 * Partial nested classes holding this app's resource ids: layout ids as compile-time constants and
 * styleable attribute arrays as static fields. Other parts of the same partial classes can add to
 * these nested types.
 */
namespace DravaLix.Mobile.Cryptos.Droid
{
    /// <summary>
    /// The declarations the generated Resource.designer.cs assigns, and the layouts the activity uses.
    /// </summary>
    public partial class Resource
    {
        public partial class Layout
        {
            /// <summary>
            /// Const values are copied into every caller at compile time, so a changed id takes
            /// effect only after those callers are rebuilt.
            /// </summary>
            public const int layout_Tabs = 2131427356;
            public const int toolbar = 2131427357;
        }

        public partial class Styleable
        {
            /// <summary>
            /// These fields have no initializer, so each array is null until something assigns it.
            /// Being public, static and not readonly, any code can replace them.
            /// </summary>
            public static int[] ActionBar, ActionBarLayout, ActionMenuItemView, ActionMenuView, ActionMode, ActivityChooserView,
                AdsAttrs, AlertDialog, AnimatedStateListDrawableCompat, AnimatedStateListDrawableItem,
                AnimatedStateListDrawableTransition, AppBarLayout, AppBarLayoutStates, AppBarLayout_Layout,
                AppCompatImageView, AppCompatSeekBar, AppCompatTextHelper, AppCompatTextView, AppCompatTheme,
                BottomAppBar, BottomNavigationView, BottomSheetBehavior_Layout, ButtonBarLayout, CardView, Chip,
                ChipGroup, CirclePageIndicator, CollapsingToolbarLayout, CollapsingToolbarLayout_Layout,
                ColorStateListItem, CompoundButton, CoordinatorLayout, CoordinatorLayout_Layout, DesignTheme,
                DrawerArrowToggle, FloatingActionButton, FloatingActionButton_Behavior_Layout, FlowLayout,
                FontFamily, FontFamilyFont, ForegroundLinearLayout, GradientColor, GradientColorItem,
                LinearLayoutCompat, LinearLayoutCompat_Layout, ListPopupWindow, LoadingImageView, MaterialButton,
                MaterialCardView, MaterialComponentsTheme, MediaRouteButton, MenuGroup, MenuItem, MenuView,
                NavigationView, PopupWindow, PopupWindowBackgroundState, RecycleListView, RecyclerView,
                SciChartHeatmapColourMap, SciChartLegend, ScrimInsetsFrameLayout, ScrollingViewBehavior_Layout,
                SearchView, SignInButton, Snackbar, SnackbarLayout, Spinner, StateListDrawable,
                StateListDrawableItem, SwitchCompat, TabItem, TabLayout, TextAppearance, TextInputLayout,
                ThemeEnforcement, ThemeProvider, Toolbar, View, ViewBackgroundHelper, ViewPagerIndicator,
                ViewStubCompat;
        }
    }
}
