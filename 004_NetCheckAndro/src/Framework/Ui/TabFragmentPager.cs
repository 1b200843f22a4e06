using System;
using System.Collections.Generic;
using Android.Content;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;

namespace Framework.Ui
{
	/// <summary>
	/// Shows one fragment page per tab: the TabHost's tabs and the ViewPager's pages are kept in
	/// step, so a tap on a tab selects its page and a swipe selects its tab.
	/// </summary>
	public class TabFragmentPager : FragmentPagerAdapter
	{
		private Context _Context;
		private TabHost _TabHost;
		private ViewPager _ViewPager;
		private List<Type> _FragmentTypes = new List<Type>();
		private List<Fragment> _Fragments = new List<Fragment>();
		private int _Height;

		public TabFragmentPager(FragmentActivity a_Activity, TabHost a_TabHost, ViewPager a_ViewPager)
			: base(a_Activity.SupportFragmentManager)
		{
			_Context = a_Activity;
			_TabHost = a_TabHost;
			_ViewPager = a_ViewPager;
			_TabHost.TabChanged += (a_Sender, a_Args) => { _ViewPager.CurrentItem = _TabHost.CurrentTab; };
			_ViewPager.PageSelected += (a_Sender, a_Args) => { _TabHost.CurrentTab = a_Args.Position; };
			_ViewPager.Adapter = this;
		}

		/// <summary>
		/// Height of the tab indicators in pixels; setting it applies to the tabs added so far.
		/// </summary>
		public int Height
		{
			get { return _Height; }
			set
			{
				_Height = value;
				for (int l_Index = 0; l_Index < _TabHost.TabWidget.TabCount; l_Index++)
				{
					_TabHost.TabWidget.GetChildTabViewAt(l_Index).LayoutParameters.Height = value;
				}
			}
		}

		/// <summary>
		/// Adds a tab titled a_Title whose page is a fragment of a_FragmentType (made on first use).
		/// </summary>
		public void AddTab(string a_Tag, string a_Title, Type a_FragmentType)
		{
			var l_TabSpec = _TabHost.NewTabSpec(a_Tag);
			l_TabSpec.SetIndicator(a_Title);
			l_TabSpec.SetContent(new EmptyTabContent(_Context));
			_FragmentTypes.Add(a_FragmentType);
			_Fragments.Add(null);
			_TabHost.AddTab(l_TabSpec);
			NotifyDataSetChanged();
		}

		/// <summary>
		/// Relabels tab a_Index (0-based, in the order of the AddTab calls).
		/// </summary>
		public void SetTabText(string a_Text, int a_Index)
		{
			_TabHost.TabWidget.GetChildTabViewAt(a_Index).FindViewById<TextView>(Android.Resource.Id.Title).Text = a_Text;
		}

		public override int Count
		{
			get { return _FragmentTypes.Count; }
		}

		public override Fragment GetItem(int a_Position)
		{
			if (_Fragments[a_Position] == null)
			{
				_Fragments[a_Position] = (Fragment)Activator.CreateInstance(_FragmentTypes[a_Position]);
			}
			return _Fragments[a_Position];
		}

		/// <summary>
		/// The ViewPager shows the pages, so each tab's own content is an empty view.
		/// </summary>
		private class EmptyTabContent : Java.Lang.Object, TabHost.ITabContentFactory
		{
			private Context _Context;

			public EmptyTabContent(Context a_Context)
			{
				_Context = a_Context;
			}

			public View CreateTabContent(string a_Tag)
			{
				return new View(_Context);
			}
		}
	}
}
