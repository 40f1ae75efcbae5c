/*
 * Copies badge settings attached to a Xamarin.Forms element onto a native BadgeView, and searches
 * a native view tree for a child of a given type. UpdateFromElement applies the text, both colors
 * and the margins at once. UpdateFromPropertyChangedEvent applies only the single badge property
 * named by a change event. FindChildOfType walks the tree depth first and stops at the first
 * match.
 */
using System.ComponentModel;
using Android.Views;
using DravaLix.Mobile.Presentation.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using XForms = Xamarin.Forms;

namespace DravaLix.Mobile.Base.Droid.Extensions
{
    public static class BadgeViewExtensions
    {

        /// <summary>
        /// Text and margins are always copied, but each color is copied only when one has been set.
        /// </summary>
        public static void UpdateFromElement(this BadgeView badgeView, Page element)
        {
            var badgeText = Badge.GetBadgeText(element);
            badgeView.Text = badgeText;

            var badgeColor = Badge.GetBadgeColor(element);
            // Color.Default means no color was set, and in that case the view keeps its current
            // badge color.
            if (badgeColor != XForms.Color.Default)
                badgeView.BadgeColor = badgeColor.ToAndroid();

            var badgeTextColor = Badge.GetBadgeTextColor(element);
            if (badgeTextColor != XForms.Color.Default)
                badgeView.TextColor = badgeTextColor.ToAndroid();

            var badgeMargin = Badge.GetBadgeMargin(element);
            // The Forms margin values are doubles and are narrowed to float here without any unit
            // conversion.
            badgeView.SetMargins((float)badgeMargin.Left, (float)badgeMargin.Top, (float) badgeMargin.Right, (float)badgeMargin.Bottom);
        }

        /// <summary>
        /// Events for properties that are not badge properties fall through every branch and change
        /// nothing, so this method can be called for any property change on the element.
        /// </summary>
        public static void UpdateFromPropertyChangedEvent(this BadgeView badgeView, Element element, PropertyChangedEventArgs e) 
        {
            if (e.PropertyName == Badge.BadgeTextProperty.PropertyName)
            {
                badgeView.Text = Badge.GetBadgeText(element);
            } 
            else if (e.PropertyName == Badge.BadgeColorProperty.PropertyName)
            {
                var badgeColor = Badge.GetBadgeColor(element);
                if (badgeColor != XForms.Color.Default)
                    badgeView.BadgeColor = badgeColor.ToAndroid();

            }
            else if (e.PropertyName == Badge.BadgeTextColorProperty.PropertyName)
            {
                var badgeTextColor = Badge.GetBadgeTextColor(element);
                if (badgeTextColor != XForms.Color.Default)
                    badgeView.TextColor = badgeTextColor.ToAndroid();
            }
            else if (e.PropertyName == Badge.BadgeMarginProperty.PropertyName)
            {
                var badgeMargin = Badge.GetBadgeMargin(element);
                badgeView.SetMargins((float)badgeMargin.Left, (float)badgeMargin.Top, (float)badgeMargin.Right, (float)badgeMargin.Bottom);
            }
        }

        /// <summary>
        /// Each child is tested before its own descendants, and children are visited in index
        /// order, so the first match in that order wins. The method returns null for a null parent,
        /// for a parent with no children, or when nothing in the tree matches.
        /// </summary>
        public static T FindChildOfType<T>(this ViewGroup parent) where T : global::Android.Views.View
        {

            if (parent == null)
                return null;

            if (parent.ChildCount == 0)
                return null;

            for (int i = 0; i < parent.ChildCount; i++)
            {
                var child = parent.GetChildAt(i);

                // A ViewGroup that is itself a T is returned at once, and its children are not
                // searched.
                if (child is T)
                    return child as T;

                if (child is ViewGroup)
                {
                    var res = (child as ViewGroup).FindChildOfType<T>();
                    if (res != null)
                        return res;
                }
            }

            return null;
        }

    }
}
