// Stand-in for the Android support library v4: fragments, FragmentActivity, ViewPager and its adapters.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Stubs;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public class Fragment : Java.Lang.Object
    {
        public FragmentActivity Activity { get; private set; }

        /// <summary>
        /// The view OnCreateView returned.
        /// </summary>
        public View View { get; private set; }

        public Resources Resources
        {
            get
            {
                if (Activity == null) throw new InvalidOperationException("Fragment " + this + " not attached to Activity");
                return Activity.Resources;
            }
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return null;
        }

        public virtual void OnDestroyView()
        {
        }

        public void StartActivity(Intent intent)
        {
            // When the fragment is not attached, Activity is null and this throws
            // NullReferenceException, while Android throws IllegalStateException.
            Activity.StartActivity(intent);
        }

        /// <summary>
        /// Attaches the fragment to the activity and runs OnCreate and OnCreateView.
        /// </summary>
        internal void Create(FragmentActivity a_Activity, ViewGroup a_Container)
        {
            Activity = a_Activity;
            a_Activity.SupportFragmentManager.Fragments.Add(this);
            // Only OnCreate and OnCreateView run, whereas Android also runs OnAttach,
            // OnActivityCreated, OnStart and OnResume.
            OnCreate(null);
            View = OnCreateView(a_Activity.LayoutInflater, a_Container, null);
        }
    }

    public class FragmentActivity : Android.App.Activity
    {
        private FragmentManager _FragmentManager;

        public FragmentManager SupportFragmentManager
        {
            get { return _FragmentManager ?? (_FragmentManager = new FragmentManager(this)); }
        }

        /// <summary>
        /// The activity's fragments lose their views when it is destroyed.
        /// </summary>
        protected internal override void OnDestroy()
        {
            // Only OnDestroyView runs, whereas Android also calls each fragment's OnDestroy and
            // OnDetach.
            foreach (var l_Fragment in SupportFragmentManager.Fragments) l_Fragment.OnDestroyView();
            base.OnDestroy();
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal FragmentManager(FragmentActivity a_Activity)
        {
            Activity = a_Activity;
        }

        internal FragmentActivity Activity { get; private set; }

        internal List<Fragment> Fragments { get; } = new List<Fragment>();
    }

    /// <summary>
    /// Each page is the view of the fragment GetItem gives for it.
    /// </summary>
    public abstract class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        private readonly FragmentManager _FragmentManager;

        protected FragmentPagerAdapter(FragmentManager fm)
        {
            _FragmentManager = fm;
        }

        public abstract Fragment GetItem(int position);

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var l_Fragment = GetItem(position);
            // Every call makes a new fragment from GetItem, whereas Android first reuses a
            // fragment already in the manager under the page's tag.
            l_Fragment.Create(_FragmentManager.Activity, container);
            if (l_Fragment.View != null) container.AddView(l_Fragment.View);
            return l_Fragment;
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object @object)
        {
            return ((Fragment)@object).View == view;
        }
    }
}

namespace Android.Support.V4.View
{
    using View = Android.Views.View;

    public abstract class PagerAdapter : Java.Lang.Object
    {
        internal event Action Changed;

        public abstract int Count { get; }

        public abstract Java.Lang.Object InstantiateItem(ViewGroup container, int position);

        public abstract bool IsViewFromObject(View view, Java.Lang.Object @object);

        public void NotifyDataSetChanged()
        {
            var l_Changed = Changed;
            if (l_Changed != null) l_Changed();
        }
    }

    /// <summary>
    /// Pages are made by the adapter in a later UI-thread pass (as Android's layout pass does), for
    /// the positions within OffscreenPageLimit of the current item. Only the current page is shown.
    /// </summary>
    public class ViewPager : ViewGroup
    {
        private readonly Dictionary<int, View> _Pages = new Dictionary<int, View>();
        private PagerAdapter _Adapter;
        private int _CurrentItem;
        private bool _PopulatePosted;

        public ViewPager(Context context) : base(context)
        {
        }

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        /// <summary>
        /// Any value is accepted, so 0 or less makes only the current page, or none; Android raises
        /// a value below 1 to 1.
        /// </summary>
        public int OffscreenPageLimit { get; set; } = 1;

        public PagerAdapter Adapter
        {
            get { return _Adapter; }
            set
            {
                if (_Adapter != null) _Adapter.Changed -= PostPopulate;
                _Adapter = value;
                if (_Adapter != null) _Adapter.Changed += PostPopulate;
                PostPopulate();
            }
        }

        public int CurrentItem
        {
            get { return _CurrentItem; }
            set
            {
                if (_Adapter == null || _Adapter.Count <= 0) return;
                var l_Item = Math.Max(0, Math.Min(value, _Adapter.Count - 1));
                if (l_Item == _CurrentItem) return;
                _CurrentItem = l_Item;
                PostPopulate();
                var l_Handler = PageSelected;
                if (l_Handler != null) l_Handler(this, new PageSelectedEventArgs(l_Item));
            }
        }

        private void PostPopulate()
        {
            if (_PopulatePosted) return;
            _PopulatePosted = true;
            UiThread.Post(Populate);
        }

        private void Populate()
        {
            _PopulatePosted = false;
            if (_Adapter == null) return;
            for (int l_Position = 0; l_Position < _Adapter.Count; l_Position++)
            {
                // Pages already made are kept, even outside the limit or after
                // NotifyDataSetChanged, whereas Android destroys far pages and rechecks positions
                // on a change.
                if (_Pages.ContainsKey(l_Position) || Math.Abs(l_Position - _CurrentItem) > OffscreenPageLimit) continue;
                var l_Item = _Adapter.InstantiateItem(this, l_Position);
                for (int l_Child = 0; l_Child < ChildCount; l_Child++)
                    if (_Adapter.IsViewFromObject(GetChildAt(l_Child), l_Item))
                        _Pages[l_Position] = GetChildAt(l_Child);
            }
        }

        internal override IEnumerable<View> ShownChildren
        {
            get { return _Pages.Where(p => p.Key == _CurrentItem).Select(p => p.Value); }
        }

        internal override void Describe(StringBuilder a_Line)
        {
            base.Describe(a_Line);
            a_Line.Append(" currentItem=").Append(_CurrentItem);
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; private set; }
        }
    }
}
