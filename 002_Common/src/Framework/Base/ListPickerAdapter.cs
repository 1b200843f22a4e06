/*
 * Feeds the list picker's ListView from a list of two-line items. Count is the list size, and
 * GetView fills a recycled or newly inflated ListPickerItem row with Item1 and Item2.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Framework.Base
{
    /// <summary>
    /// Shows the list picker's items in ListPickerItem rows.
    /// </summary>
    public class ListPickerAdapter : BaseAdapter
    {
        private Activity _Activity;
        private List<Tuple<string, string>> _Items;

        public ListPickerAdapter(Activity a_Activity, List<Tuple<string, string>> a_Items)
        {
            _Activity = a_Activity;
            _Items = a_Items;
        }

        public override int Count
        {
            get { return _Items.Count; }
        }

        public override Java.Lang.Object GetItem(int a_Position)
        {
            return null;
        }

        public override long GetItemId(int a_Position)
        {
            // The row id is the position itself, so row 3 has id 3.
            return a_Position;
        }

        public override View GetView(int a_Position, View a_ConvertView, ViewGroup a_Parent)
        {
            // A row the ListView hands back for reuse is kept as it is. Only when none is given is
            // ListPickerItem inflated, with a_Parent passed for its layout parameters but not
            // attached (false).
            var l_View = a_ConvertView ?? ((LayoutInflater)_Activity.GetSystemService(Context.LayoutInflaterService)).Inflate(Framework.Andro.Common.Resource.Layout.ListPickerItem, a_Parent, false);
            l_View.FindViewById<TextView>(Framework.Andro.Common.Resource.Id.TextLine1).Text = _Items[a_Position].Item1;
            var l_Line2 = l_View.FindViewById<TextView>(Framework.Andro.Common.Resource.Id.TextLine2);
            l_Line2.Text = _Items[a_Position].Item2;
            // A null or empty second line is Gone rather than Invisible, so the row shrinks to one
            // line. Visible has to be set again because a reused row may have been hidden before.
            l_Line2.Visibility = String.IsNullOrEmpty(_Items[a_Position].Item2) ? ViewStates.Gone : ViewStates.Visible;
            return l_View;
        }
    }
}
