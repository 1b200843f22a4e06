/*
 * Sends analytics screen views and events through the EasyTracker tracker. Start, Page and Event
 * post their send to the UI thread with a delay of 1000 and run it inside Lib.IgnoreException,
 * while EventNow sends at once on the calling thread with neither. Page, Event and EventNow do
 * nothing when AppSettingsBase.EnableAnalytics is false, but Start does not check it.
 */
using Framework;
using GoogleAnalytics;
using System;

namespace Common.App.Base
    {
    public class GoogleLog
        {
        public static void Start ()
            {
            Lib.InvokeOnUiThreadDelayed ( 1000, () =>
              {
              Lib.IgnoreException ( () =>
                {
                GoogleAnalytics.EasyTracker.GetTracker ().SendEvent ( "App Start", "Start", null, 0L );
                } );
              } );
            }


        public static void Page ( String a_Name )
            {
            if (AppSettingsBase.EnableAnalytics)
            {
            Lib.InvokeOnUiThreadDelayed ( 1000, () =>
              {
              Lib.IgnoreException ( () =>
                {
                    GoogleAnalytics.EasyTracker.GetTracker().SendView ( a_Name );
                } );
              } );
            }
            }


        public static void Event ( String a_Category, String a_Action )
            {
            if (AppSettingsBase.EnableAnalytics)
            {
            Lib.InvokeOnUiThreadDelayed ( 1000, () =>
              {
              Lib.IgnoreException ( () =>
                {
                    GoogleAnalytics.EasyTracker.GetTracker().SendEvent ( a_Category, a_Action, null, 0L);
                } );
              } );
            }
            }

        public static void EventNow ( String a_Category, String a_Action )
            {
            if (AppSettingsBase.EnableAnalytics)
            {
                // Not wrapped in Lib.IgnoreException, so an exception from the tracker reaches the
                // caller of EventNow.
                GoogleAnalytics.EasyTracker.GetTracker ().SendEvent ( a_Category, a_Action, null, 0L );
            }
            }
        }
    }
