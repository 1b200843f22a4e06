/*
 * Declares two enums for pop-up and message kinds; both include Like and Warning, and only
 * MessageType has Ok and the two confirm variants.
 */
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Widget;
using Common.App.Base;
using Common.App.Resource;
using Framework;
using System;
using Object = Java.Lang.Object;

namespace Framework.Base
    {
    /// <summary>
    /// Type of the pop-up.
    /// </summary>
    public enum PopupType
        {
        Info,
        Warning,
        Like
        }

    public enum MessageType
        {
        Ok,
        Like,
        Warning,
        ConfirmCancel,
        ConfirmOnly,
        }
    }
