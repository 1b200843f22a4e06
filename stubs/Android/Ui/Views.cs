// Stand-in for the Android platform: the view tree, window and display (Android.Views, Android.Util.DisplayMetrics, Android.OS.Bundle, Android.Text.Method).
using System;
using System.Collections.Generic;
using System.Text;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Stubs;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    [Flags]
    public enum GravityFlags
    {
        Center = 17,
        Top = 48
    }

    public enum WindowFeatures
    {
        NoTitle = 1
    }

    /// <summary>
    /// A view is a plain object holding the state the app sets; nothing is drawn.
    /// </summary>
    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
            Context = context;
        }

        public event EventHandler Click;

        public Context Context { get; private set; }

        public int Id { get; set; }

        public ViewStates Visibility { get; set; }

        public bool Enabled { get; set; } = true;

        public bool Selected { get; set; }

        public Drawable Background { get; set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        internal ViewGroup ParentGroup { get; set; }

        public void SetBackgroundColor(Color color)
        {
            Background = new ColorDrawable(color);
        }

        public void SetBackgroundDrawable(Drawable d)
        {
            Background = d;
        }

        public void SetBackgroundResource(int resid)
        {
            Background = Resources.Instance.GetDrawable(resid);
        }

        public virtual bool PerformClick()
        {
            var l_Click = Click;
            if (l_Click == null) return false;
            l_Click(this, EventArgs.Empty);
            return true;
        }

        public View FindViewById(int id)
        {
            return Find(v => v.Id == id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        internal virtual View Find(Predicate<View> a_Match)
        {
            return a_Match(this) ? this : null;
        }

        /// <summary>
        /// The child views a screen dump shows.
        /// </summary>
        internal virtual IEnumerable<View> ShownChildren
        {
            get { yield break; }
        }

        /// <summary>
        /// One dump line: type, id name and the state that differs from a fresh view.
        /// </summary>
        internal virtual void Describe(StringBuilder a_Line)
        {
            a_Line.Append(GetType().Name);
            var l_Name = Id == 0 ? null : AppPackage.GetName("Id", Id);
            if (l_Name != null) a_Line.Append(" id=").Append(l_Name);
            if (Visibility != ViewStates.Visible) a_Line.Append(' ').Append(Visibility.ToString().ToLowerInvariant());
            if (!Enabled) a_Line.Append(" disabled");
            if (Selected) a_Line.Append(" selected");
            if (Background != null) a_Line.Append(" background=").Append(Background.Describe());
        }
    }

    public class ViewGroup : View
    {
        private readonly List<View> _Children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public int ChildCount
        {
            get { return _Children.Count; }
        }

        public View GetChildAt(int index)
        {
            return index >= 0 && index < _Children.Count ? _Children[index] : null;
        }

        public virtual void AddView(View child)
        {
            // A child without params gets wrap-content both ways whatever the group is. Android
            // asks the group's generateDefaultLayoutParams instead, which gives match-parent both
            // ways in a FrameLayout and match-parent width in a vertical LinearLayout.
            AddView(child, child.LayoutParameters ?? new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent));
        }

        public virtual void AddView(View child, LayoutParams @params)
        {
            // Android raises this case as Java.Lang.IllegalStateException, not
            // InvalidOperationException, so a catch written for one type misses the other.
            if (child.ParentGroup != null)
                throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.LayoutParameters = @params;
            child.ParentGroup = this;
            _Children.Add(child);
        }

        /// <summary>
        /// The layout params this group gives a child inflated into it.
        /// </summary>
        internal virtual LayoutParams MakeLayoutParams(int a_Width, int a_Height)
        {
            return new LayoutParams(a_Width, a_Height);
        }

        public virtual void RemoveAllViews()
        {
            foreach (var l_Child in _Children) l_Child.ParentGroup = null;
            _Children.Clear();
        }

        internal override View Find(Predicate<View> a_Match)
        {
            if (a_Match(this)) return this;
            foreach (var l_Child in _Children)
            {
                var l_Found = l_Child.Find(a_Match);
                if (l_Found != null) return l_Found;
            }
            return null;
        }

        internal override IEnumerable<View> ShownChildren
        {
            get { return _Children; }
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int FillParent = -1;
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }

    public class Window : Java.Lang.Object
    {
        internal static readonly Window Instance = new Window();

        public IWindowManager WindowManager
        {
            get { return WindowManagerImpl.Instance; }
        }
    }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    internal sealed class WindowManagerImpl : Java.Lang.Object, IWindowManager
    {
        internal static readonly WindowManagerImpl Instance = new WindowManagerImpl();

        public Display DefaultDisplay { get; } = new Display();
    }

    /// <summary>
    /// The device's screen, as the device state gives it.
    /// </summary>
    public class Display : Java.Lang.Object
    {
        public int Width
        {
            get { return Device.DisplayWidth; }
        }

        public int Height
        {
            get { return Device.DisplayHeight; }
        }

        /// <summary>
        /// Only HeightPixels and Density are filled here; Android's getMetrics also fills the
        /// width, scaled density and dpi values.
        /// </summary>
        public void GetMetrics(Android.Util.DisplayMetrics outMetrics)
        {
            outMetrics.HeightPixels = Height;
            outMetrics.Density = Device.Density;
        }
    }

    public class WindowManagerBadTokenException : Exception
    {
        public WindowManagerBadTokenException(string message) : base(message)
        {
        }
    }
}

namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public int HeightPixels { get; set; }
        public float Density { get; set; }
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod
    {
    }

    public class ScrollingMovementMethod : Java.Lang.Object, IMovementMethod
    {
    }
}
