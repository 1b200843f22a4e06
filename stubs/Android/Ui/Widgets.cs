// Stand-in for the Android platform: the widgets the app uses (Android.Widget).
using System;
using System.Collections.Generic;
using System.Text;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Stubs;
using Android.Text.Method;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        private string _Text = "";
        private Color? _TextColor;

        public TextView(Context context) : base(context)
        {
        }

        public string Text
        {
            get { return _Text; }
            set { _Text = value ?? ""; }
        }

        /// <summary>
        /// Kept exactly as set. On Android the setter takes scaled pixels but the getter returns
        /// raw pixels, so the two differ whenever the density is not 1.
        /// </summary>
        public float TextSize { get; set; }

        public IMovementMethod MovementMethod { get; set; }

        public Typeface Typeface { get; private set; }

        /// <summary>
        /// Starts at 0 here, while Android's getMaxHeight returns -1 until a maximum height in
        /// pixels has been set.
        /// </summary>
        public int MaxHeight { get; private set; }

        public void SetTextColor(Color color)
        {
            _TextColor = color;
        }

        /// <summary>
        /// The style is dropped and Typeface keeps the face passed in. Android uses the style to
        /// pick a bold or italic variant, faking it where the face has none, and takes the default
        /// face when a null face comes with a style.
        /// </summary>
        public void SetTypeface(Typeface tf, TypefaceStyle style)
        {
            Typeface = tf;
        }

        public void SetMaxHeight(int maxHeight)
        {
            MaxHeight = maxHeight;
        }

        internal override void Describe(StringBuilder a_Line)
        {
            base.Describe(a_Line);
            a_Line.Append(" text=\"").Append(_Text.Replace("\n", "\\n")).Append('"');
            if (_TextColor != null) a_Line.Append(" textColor=").Append(_TextColor);
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }

    public abstract class CompoundButton : Button
    {
        protected CompoundButton(Context context) : base(context)
        {
        }

        private bool _Checked;

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        /// <summary>
        /// A change runs the CheckedChange handlers.
        /// </summary>
        public bool Checked
        {
            get { return _Checked; }
            set
            {
                if (_Checked == value) return;
                _Checked = value;
                var l_Handler = CheckedChange;
                if (l_Handler != null) l_Handler(this, new CheckedChangeEventArgs(value));
            }
        }

        /// <summary>
        /// A click toggles the check, then runs the click handlers.
        /// </summary>
        public override bool PerformClick()
        {
            Checked = !Checked;
            return base.PerformClick();
        }

        internal override void Describe(StringBuilder a_Line)
        {
            base.Describe(a_Line);
            a_Line.Append(Checked ? " checked" : " unchecked");
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; private set; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context)
        {
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public Drawable Drawable { get; private set; }

        public void SetImageResource(int resId)
        {
            Drawable = Resources.Instance.GetDrawable(resId);
        }

        public void SetImageDrawable(Drawable drawable)
        {
            Drawable = drawable;
        }

        internal override void Describe(StringBuilder a_Line)
        {
            base.Describe(a_Line);
            if (Drawable != null) a_Line.Append(" image=").Append(Drawable.Describe());
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        internal override ViewGroup.LayoutParams MakeLayoutParams(int a_Width, int a_Height)
        {
            return new LayoutParams(a_Width, a_Height);
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public GravityFlags Gravity { get; set; }
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }
    }

    public class SeekBar : View
    {
        public SeekBar(Context context) : base(context)
        {
        }

        public class StartTrackingTouchEventArgs : EventArgs
        {
            public StartTrackingTouchEventArgs(SeekBar seekBar)
            {
                SeekBar = seekBar;
            }

            public SeekBar SeekBar { get; private set; }
        }

        public class StopTrackingTouchEventArgs : EventArgs
        {
            public StopTrackingTouchEventArgs(SeekBar seekBar)
            {
                SeekBar = seekBar;
            }

            public SeekBar SeekBar { get; private set; }
        }
    }

    public interface IListAdapter
    {
        int Count { get; }
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        internal event Action Changed;

        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public void NotifyDataSetChanged()
        {
            var l_Changed = Changed;
            if (l_Changed != null) l_Changed();
        }
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context)
        {
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public bool PerformItemClick(View view, int position, long id)
        {
            var l_ItemClick = ItemClick;
            if (l_ItemClick == null) return false;
            l_ItemClick(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; private set; }
            public View View { get; private set; }
            public int Position { get; private set; }
            public long Id { get; private set; }
        }
    }

    /// <summary>
    /// Holds one child view per adapter item, made by the adapter's GetView.
    /// </summary>
    public class ListView : AdapterView
    {
        private IListAdapter _Adapter;

        public ListView(Context context) : base(context)
        {
        }

        public IListAdapter Adapter
        {
            get { return _Adapter; }
            set
            {
                if (_Adapter is BaseAdapter l_Old) l_Old.Changed -= Fill;
                _Adapter = value;
                if (_Adapter is BaseAdapter l_New) l_New.Changed += Fill;
                Fill();
            }
        }

        /// <summary>
        /// Every item gets a view at once and GetView always receives a null convertView. Android's
        /// ListView builds only the rows that fit on screen and hands recycled rows back to
        /// GetView.
        /// </summary>
        private void Fill()
        {
            RemoveAllViews();
            if (_Adapter == null) return;
            for (int l_Position = 0; l_Position < _Adapter.Count; l_Position++)
                AddView(_Adapter.GetView(l_Position, null, this));
        }
    }

    /// <summary>
    /// A popup window; the screen keeps the ones showing for the dump and for taps.
    /// </summary>
    public class PopupWindow : Java.Lang.Object
    {
        /// <summary>
        /// Width and height are dropped here; Android keeps them as the popup's size.
        /// </summary>
        public PopupWindow(View contentView, int width, int height, bool focusable)
        {
            ContentView = contentView;
            Focusable = focusable;
        }

        public View ContentView { get; private set; }
        public bool Focusable { get; private set; }
        public bool IsShowing { get; private set; }

        /// <summary>
        /// Gravity and the x and y offsets are ignored. Android returns without showing when the
        /// content view is null, but here a null content view is shown like any other.
        /// </summary>
        public void ShowAtLocation(View parent, GravityFlags gravity, int x, int y)
        {
            // As on Android, a window needs a running activity: with none on screen it is refused.
            if (Screen.Current == null) throw new WindowManagerBadTokenException("Unable to add window -- is your activity running?");
            if (IsShowing) return;
            IsShowing = true;
            Screen.AddPopup(this);
        }

        public void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            Screen.RemovePopup(this);
        }
    }

    public class TabWidget : LinearLayout
    {
        public TabWidget(Context context) : base(context)
        {
        }

        public int TabCount
        {
            get { return ChildCount; }
        }

        public View GetChildTabViewAt(int index)
        {
            return GetChildAt(index);
        }
    }

    /// <summary>
    /// Tabs over a TabWidget (android:id/tabs) and a content frame (android:id/tabcontent); Setup
    /// finds both. Only the current tab's content is visible.
    /// </summary>
    public class TabHost : FrameLayout
    {
        private readonly List<TabSpec> _Tabs = new List<TabSpec>();
        private FrameLayout _TabContent;
        private int _CurrentTab = -1;

        public TabHost(Context context) : base(context)
        {
        }

        public event EventHandler<TabChangeEventArgs> TabChanged;

        public TabWidget TabWidget { get; private set; }

        public int CurrentTab
        {
            get { return _CurrentTab; }
            set { SetCurrentTab(value); }
        }

        public void Setup()
        {
            TabWidget = FindViewById<TabWidget>(Android.Resource.Id.Tabs);
            if (TabWidget == null)
                throw new InvalidOperationException("Your TabHost must have a TabWidget whose id attribute is 'android.R.id.tabs'");
            _TabContent = FindViewById<FrameLayout>(Android.Resource.Id.TabContent);
            if (_TabContent == null)
                throw new InvalidOperationException("Your TabHost must have a FrameLayout whose id attribute is 'android.R.id.tabcontent'");
        }

        public TabSpec NewTabSpec(string tag)
        {
            return new TabSpec(tag);
        }

        /// <summary>
        /// Adds the indicator to the TabWidget (a click on it selects the tab); the first tab added
        /// becomes current.
        /// </summary>
        public void AddTab(TabSpec tabSpec)
        {
            var l_Index = _Tabs.Count;
            var l_Indicator = new LinearLayout(Context);
            l_Indicator.AddView(new TextView(Context) { Id = Android.Resource.Id.Title, Text = tabSpec.IndicatorLabel });
            l_Indicator.Click += (s, e) => SetCurrentTab(l_Index);
            TabWidget.AddView(l_Indicator, new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent));
            _Tabs.Add(tabSpec);
            if (_CurrentTab == -1) SetCurrentTab(0);
        }

        private void SetCurrentTab(int index)
        {
            if (index < 0 || index >= _Tabs.Count || index == _CurrentTab) return;
            if (_CurrentTab >= 0 && _Tabs[_CurrentTab].Content != null)
                _Tabs[_CurrentTab].Content.Visibility = ViewStates.Gone;
            _CurrentTab = index;
            for (int l_Tab = 0; l_Tab < TabWidget.TabCount; l_Tab++)
                TabWidget.GetChildTabViewAt(l_Tab).Selected = l_Tab == index;

            var l_Spec = _Tabs[index];
            if (l_Spec.Content == null)
            {
                l_Spec.Content = l_Spec.ContentFactory.CreateTabContent(l_Spec.Tag);
                _TabContent.AddView(l_Spec.Content);
            }
            l_Spec.Content.Visibility = ViewStates.Visible;

            var l_Handler = TabChanged;
            if (l_Handler != null) l_Handler(this, new TabChangeEventArgs(l_Spec.Tag));
        }

        public class TabSpec : Java.Lang.Object
        {
            internal TabSpec(string a_Tag)
            {
                Tag = a_Tag;
            }

            public string Tag { get; private set; }

            internal string IndicatorLabel { get; private set; }
            internal ITabContentFactory ContentFactory { get; private set; }
            internal View Content { get; set; }

            public TabSpec SetIndicator(string label)
            {
                IndicatorLabel = label;
                return this;
            }

            public TabSpec SetContent(ITabContentFactory contentFactory)
            {
                ContentFactory = contentFactory;
                return this;
            }
        }

        public interface ITabContentFactory
        {
            View CreateTabContent(string tag);
        }

        public class TabChangeEventArgs : EventArgs
        {
            public TabChangeEventArgs(string tabId)
            {
                TabId = tabId;
            }

            public string TabId { get; private set; }
        }
    }
}
