// Stand-in for Mono.Android's Android.Views and Android.Widget: a tree of views that keeps what
// the app sets on them; nothing is drawn.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;

namespace Android.Views
{
    [Flags]
    public enum GravityFlags
    {
        Center = 17
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2
    }

    public class MotionEvent : Java.Lang.Object
    {
        public MotionEventActions Action { get; set; }
    }

    public class View : Java.Lang.Object
    {
        public interface IOnTouchListener
        {
            bool OnTouch(View v, MotionEvent e);
        }

        private class WindowBinder : IBinder
        {
        }

        public View(Context context) => Context = context;

        public Context Context { get; }

        public ViewGroup Parent { get; internal set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public float Elevation { get; set; }

        public bool VerticalScrollBarEnabled { get; set; } = true;

        public bool HorizontalScrollBarEnabled { get; set; } = true;

        public Drawable Background { get; private set; }

        public IBinder WindowToken { get; } = new WindowBinder();

        public bool HasFocus { get; private set; }

        /// <summary>What the view shows, in words, for those who cannot see it.</summary>
        public virtual string ContentDescription { get; set; }

        /// <summary>
        /// Ignores its arguments: no padding is kept, unlike Android.
        /// </summary>
        public void SetPadding(int left, int top, int right, int bottom)
        {
        }

        public void SetBackground(Drawable background) => Background = background;

        [Obsolete("Use SetBackground.")]
        public void SetBackgroundDrawable(Drawable background) => Background = background;

        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

        public void ClearFocus() => HasFocus = false;

        /// <summary>
        /// Passes changed as true every time and stores no bounds; Android sets the frame first and
        /// reports whether it changed.
        /// </summary>
        public void Layout(int l, int t, int r, int b) => OnLayout(true, l, t, r, b);

        protected virtual void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }

        protected virtual void OnDetachedFromWindow()
        {
        }
    }

    public class ViewGroup : View
    {
        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; }

            public int Height { get; }
        }

        private readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public int ChildCount => children.Count;

        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        public void AddView(View child)
        {
            // A child that already has a parent is moved here; Android's AddView throws
            // IllegalStateException instead.
            child.Parent?.RemoveView(child);
            children.Add(child);
            child.Parent = this;
        }

        public void RemoveView(View child)
        {
            if (children.Remove(child))
                child.Parent = null;
        }

        public void RemoveAllViews()
        {
            foreach (var child in children)
                child.Parent = null;
            children.Clear();
        }
    }

    public class Window : Java.Lang.Object
    {
        public View DecorView { get; } = new ViewGroup(null);
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags
    {
        None = 0
    }

    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            Console.WriteLine("[Keyboard] hidden");
            return true;
        }
    }
}

namespace Android.Widget
{
    public class TextView : Views.View
    {
        public TextView(Context context) : base(context)
        {
        }

        public string Text { get; set; }

        public float TextSize { get; set; }

        public Typeface Typeface { get; set; }

        public Views.GravityFlags Gravity { get; set; }

        public bool AllCaps { get; private set; }

        public ColorStateList TextColors { get; private set; } = new ColorStateList(new[] { new int[0] }, new[] { (int)Color.Black });

        public void SetAllCaps(bool allCaps) => AllCaps = allCaps;

        public void SetTextColor(ColorStateList colors) => TextColors = colors;

        public void SetTextColor(Color color) => TextColors = new ColorStateList(new[] { new int[0] }, new[] { (int)color });
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }

    public class CompoundButton : Button
    {
        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) => IsChecked = isChecked;

            public bool IsChecked { get; }
        }

        private bool isChecked;

        public CompoundButton(Context context) : base(context)
        {
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context)
        {
        }
    }

    public class ImageView : Views.View
    {
        public ImageView(Context context) : base(context)
        {
        }
    }
}
