// Stand-in for the Android platform: colours, typefaces and drawables (Android.Graphics, Android.Graphics.Drawables).
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.Content.Res;

namespace Android.Graphics
{
    public struct Color
    {
        private readonly int _Argb;

        public Color(int argb)
        {
            _Argb = argb;
        }

        public static Color Black { get { return new Color(unchecked((int)0xFF000000)); } }
        public static Color Silver { get { return new Color(unchecked((int)0xFFC0C0C0)); } }

        public static Color Argb(int alpha, int red, int green, int blue)
        {
            return new Color((alpha << 24) | (red << 16) | (green << 8) | blue);
        }

        /// <summary>
        /// "#RRGGBB" or "#AARRGGBB".
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            // Only hex strings are read here, so a colour name such as "red" throws
            // FormatException, whereas Android's parseColor accepts a set of colour names.
            var l_Value = uint.Parse(colorString.TrimStart('#'), NumberStyles.HexNumber);
            return new Color(unchecked((int)(colorString.Length == 7 ? 0xFF000000 | l_Value : l_Value)));
        }

        public override string ToString()
        {
            return "#" + _Argb.ToString("X8");
        }
    }

    public enum TypefaceStyle
    {
        Normal = 0
    }

    public class Typeface : Java.Lang.Object
    {
        private Typeface()
        {
        }

        /// <summary>
        /// The font file must be in the assets; its content is not read.
        /// </summary>
        public static Typeface CreateFromAsset(AssetManager mgr, string path)
        {
            mgr.Open(path).Dispose();
            return new Typeface();
        }
    }
}

namespace Android.Graphics.Drawables
{
    /// <summary>
    /// A drawable made from a resource; the stand-in keeps only its resource name.
    /// </summary>
    public class Drawable : Java.Lang.Object
    {
        internal string Name { get; set; }

        internal virtual string Describe()
        {
            return Name;
        }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; private set; }

        internal override string Describe()
        {
            return Color.ToString();
        }
    }

    public class AnimationDrawable : Drawable
    {
        private readonly List<Drawable> _Frames = new List<Drawable>();

        public bool IsRunning { get; private set; }

        public void AddFrame(Drawable frame, int duration)
        {
            // The duration is dropped, unlike Android, which keeps each frame's duration for
            // playback.
            _Frames.Add(frame);
        }

        public void Start()
        {
            // Only the flag is set; no frames are advanced, unlike Android, which cycles through
            // the frames.
            IsRunning = true;
        }

        internal override string Describe()
        {
            return Name + (IsRunning ? " (running)" : "");
        }
    }
}
