/*
 * Declares handler delegates for the start and the stop of touch tracking on a vertical seek bar,
 * reusing SeekBar's own start and stop tracking event argument types.
 */
using Android.Widget;
using Android.Views;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Java.Lang;
using Android.Runtime;
using Android.Graphics;
using Android.Content.Res;
using TypedArray = global::Android.Content.Res.TypedArray;
using Debug=System.Diagnostics.Debug;

namespace Framework.Common.Ui
    {
    public delegate void VerticalSeekBarStartTrackingTouchEventHandler ( object sender, SeekBar.StartTrackingTouchEventArgs args );
    public delegate void VerticalSeekBarStopTrackingTouchEventHandler ( object sender, SeekBar.StopTrackingTouchEventArgs args );
    }
