using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidColor = Android.Graphics.Color;

namespace DravaLix.Mobile.Base.Droid.Extensions
{
    /// <summary>
    /// A count shown over a target view, such as a tab's icon; it sits beside the target in the
    /// target's parent and is hidden while its text is empty.
    /// </summary>
    public class BadgeView : TextView
    {
        public BadgeView(Context context, IAttributeSet attrs, int defStyle, View target) : base(context)
        {
            target?.Parent?.AddView(this);
        }

        public new string Text
        {
            get => base.Text;
            set
            {
                base.Text = value;
                IsShown = !string.IsNullOrEmpty(value);
            }
        }

        public bool IsShown { get; private set; }

        public AndroidColor BadgeColor { get; set; }

        public AndroidColor TextColor { get; set; }

        public void SetMargins(float left, float top, float right, float bottom)
        {
        }
    }
}
