// Stand-in for the Android platform: the device screen, its activity stack and open popups.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Views;
using Android.Widget;

namespace Android.Stubs
{
    /// <summary>
    /// The activity stack and the popups showing. Start, Back, Home and Quit run the lifecycle as
    /// Android does; they and Dump run on the UI thread.
    /// </summary>
    public static class Screen
    {
        private static readonly List<Activity> s_Stack = new List<Activity>();
        private static readonly List<PopupWindow> s_Popups = new List<PopupWindow>();

        /// <summary>
        /// The activity in front, or null.
        /// </summary>
        public static Activity Current
        {
            get { return s_Stack.LastOrDefault(); }
        }

        public static IReadOnlyList<PopupWindow> Popups
        {
            get { return s_Popups; }
        }

        internal static void AddPopup(PopupWindow a_Popup)
        {
            s_Popups.Add(a_Popup);
        }

        internal static void RemovePopup(PopupWindow a_Popup)
        {
            s_Popups.Remove(a_Popup);
        }

        /// <summary>
        /// Pauses the front activity, makes the new one (OnCreate, OnStart, OnResume), then stops the
        /// one before; a NoHistory one is finished there.
        /// </summary>
        public static void Start(Type a_ActivityType)
        {
            var l_Previous = Current;
            if (l_Previous != null) l_Previous.OnPause();

            var l_Activity = (Activity)Activator.CreateInstance(a_ActivityType);
            s_Stack.Add(l_Activity);
            l_Activity.OnCreate(null);
            l_Activity.OnStart();
            l_Activity.OnResume();

            if (l_Previous != null)
            {
                l_Previous.OnStop();
                var l_Attribute = l_Previous.GetType().GetCustomAttribute<ActivityAttribute>();
                if (l_Attribute != null && l_Attribute.NoHistory)
                {
                    s_Stack.Remove(l_Previous);
                    l_Previous.OnDestroy();
                }
            }
        }

        /// <summary>
        /// The Back key: dismisses a focusable popup, else finishes the front activity and brings
        /// back the one before it.
        /// </summary>
        public static void Back()
        {
            var l_Popup = s_Popups.LastOrDefault();
            if (l_Popup != null && l_Popup.Focusable)
            {
                l_Popup.Dismiss();
                return;
            }

            var l_Current = Current;
            if (l_Current == null) return;
            l_Current.OnPause();
            s_Stack.Remove(l_Current);
            var l_Next = Current;
            if (l_Next != null)
            {
                l_Next.OnRestart();
                l_Next.OnStart();
                l_Next.OnResume();
            }
            l_Current.OnStop();
            l_Current.OnDestroy();
        }

        /// <summary>
        /// The Home key, then back to the app from the launcher: the front activity gets OnPause and
        /// OnStop, then OnRestart, OnStart and OnResume.
        /// </summary>
        public static void Home()
        {
            var l_Current = Current;
            if (l_Current == null) return;
            l_Current.OnPause();
            l_Current.OnStop();
            l_Current.OnRestart();
            l_Current.OnStart();
            l_Current.OnResume();
        }

        /// <summary>
        /// Stops every activity, the front one first (OnPause, OnStop, OnDestroy).
        /// </summary>
        public static void Quit()
        {
            foreach (var l_Popup in s_Popups.ToList()) l_Popup.Dismiss();
            for (var l_Index = s_Stack.Count - 1; l_Index >= 0; l_Index--)
            {
                var l_Activity = s_Stack[l_Index];
                var l_Front = l_Index == s_Stack.Count - 1;
                s_Stack.RemoveAt(l_Index);
                if (l_Front)
                {
                    l_Activity.OnPause();
                    l_Activity.OnStop();
                }
                l_Activity.OnDestroy();
            }
        }

        /// <summary>
        /// The shown view with that id name: in the open popups first (newest first), else in the
        /// front activity. Null when none is shown.
        /// </summary>
        public static View FindShown(string a_IdName)
        {
            var l_Id = AppPackage.GetId("Id", a_IdName);
            if (l_Id == null) return null;
            foreach (var l_Root in s_Popups.AsEnumerable().Reverse().Select(p => p.ContentView).Concat(new[] { Current == null ? null : Current.ContentView }))
            {
                var l_Found = FindShown(l_Root, l_Id.Value);
                if (l_Found != null) return l_Found;
            }
            return null;
        }

        private static View FindShown(View a_View, int a_Id)
        {
            if (a_View == null || a_View.Visibility != ViewStates.Visible) return null;
            if (a_View.Id == a_Id) return a_View;
            return a_View.ShownChildren.Select(c => FindShown(c, a_Id)).FirstOrDefault(v => v != null);
        }

        /// <summary>
        /// The screen as text: the front activity's view tree, the open popups and the last intent.
        /// A view that is not visible is listed without its children.
        /// </summary>
        public static string Dump()
        {
            var l_Text = new StringBuilder();
            l_Text.Append("activity: ").AppendLine(Current == null ? "(none)" : Current.GetType().FullName);
            if (Current != null) Dump(l_Text, Current.ContentView, 1);
            foreach (var l_Popup in s_Popups)
            {
                l_Text.AppendLine("popup:");
                Dump(l_Text, l_Popup.ContentView, 1);
            }
            if (Device.LastIntent != null) l_Text.Append("last intent: ").AppendLine(Device.LastIntent.ToString());
            return l_Text.ToString();
        }

        private static void Dump(StringBuilder a_Text, View a_View, int a_Depth)
        {
            if (a_View == null) return;
            var l_Line = new StringBuilder(new string(' ', 2 * a_Depth));
            a_View.Describe(l_Line);
            a_Text.AppendLine(l_Line.ToString());
            if (a_View.Visibility != ViewStates.Visible) return;
            foreach (var l_Child in a_View.ShownChildren)
                Dump(a_Text, l_Child, a_Depth + 1);
        }
    }
}
