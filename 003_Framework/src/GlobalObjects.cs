/*
 * Keeps process-wide static references to the current Context, Activity and a symbols typeface;
 * Context and Activity change only together through SetGlobalObjects, and read null before that.
 */
using Android.App;
using Android.Content;
using Android.Graphics;

namespace Framework
{
    public class GlobalObjects
    {
        public static void SetGlobalObjects(Context a_Context, Activity a_Activity)
        {
            CurrentContext = a_Context;
            CurrentActivity = a_Activity;
        }

        public static Context CurrentContext { get; private set; }

        public static Activity CurrentActivity { get; private set; }

        public static Typeface SymbolsFont { get; set; }
    }
}
