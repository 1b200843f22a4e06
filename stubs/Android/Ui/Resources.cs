// Stand-in for the Android platform: resources and assets of the app (Android.Content.Res), Android.Resource ids and Android.Runtime.
using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using Android.Graphics.Drawables;
using Android.Stubs;

namespace Android
{
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int TabContent = 16908305;
            public const int TabHost = 16908306;
            public const int Tabs = 16908307;
            public const int Title = 16908310;
        }
    }
}

namespace Android.Content.Res
{
    /// <summary>
    /// The app's resources, read from the files under the package's Resources/ folder.
    /// </summary>
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new Resources();

        internal static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        /// <summary>
        /// Resources/drawable/&lt;name&gt;.png or .xml; an xml animation-list gives an AnimationDrawable.
        /// </summary>
        public Drawable GetDrawable(int id)
        {
            var l_Name = AppPackage.GetName("Drawable", id);
            var l_File = l_Name == null ? null : AppPackage.FindResourceFile("drawable", l_Name, ".png", ".xml");
            if (l_File == null)
                throw new NotFoundException("Resource ID #0x" + id.ToString("x"));

            if (Path.GetExtension(l_File).ToLowerInvariant() == ".xml")
            {
                var l_Root = XDocument.Load(l_File).Root;
                if (l_Root.Name.LocalName == "animation-list")
                {
                    var l_Animation = new AnimationDrawable { Name = l_Name };
                    foreach (var l_Item in l_Root.Elements("item"))
                        l_Animation.AddFrame(GetDrawable(GetDrawableId((string)l_Item.Attribute(AndroidNs + "drawable"))), (int?)l_Item.Attribute(AndroidNs + "duration") ?? 0);
                    return l_Animation;
                }
            }
            // Every other file gives a plain Drawable, whereas Android gives a BitmapDrawable for
            // a .png and the matching type for shape or selector XML.
            return new Drawable { Name = l_Name };
        }

        /// <summary>
        /// The id of "@drawable/name".
        /// </summary>
        internal static int GetDrawableId(string a_Reference)
        {
            var l_Name = a_Reference.Substring(a_Reference.IndexOf('/') + 1);
            var l_Id = AppPackage.GetId("Drawable", l_Name);
            if (l_Id == null)
                throw new NotFoundException("Drawable " + a_Reference);
            return l_Id.Value;
        }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }

    /// <summary>
    /// Files under the package's Assets/ folder.
    /// </summary>
    public class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Instance = new AssetManager();

        public Stream Open(string fileName)
        {
            return File.OpenRead(Path.Combine(AppPackage.Folder, "Assets", fileName));
        }
    }

    /// <summary>
    /// An empty class: Android's TypedArray reads styled attribute values, and this one has no
    /// members.
    /// </summary>
    public sealed class TypedArray : Java.Lang.Object
    {
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        private static bool s_Done;

        /// <summary>
        /// Calls the registered app Resource class's static UpdateIdValues once, which gives the
        /// library Resource classes their ids.
        /// </summary>
        public static void UpdateIdValues()
        {
            if (s_Done || AppPackage.AppResourceClass == null) return;
            s_Done = true;
            var l_Method = AppPackage.AppResourceClass.GetMethod("UpdateIdValues", BindingFlags.Public | BindingFlags.Static);
            if (l_Method != null) l_Method.Invoke(null, null);
        }
    }

    public static class AndroidEnvironment
    {
        public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

        internal static void Raise(Exception a_Exception)
        {
            var l_Handler = UnhandledExceptionRaiser;
            if (l_Handler != null) l_Handler(null, new RaiseThrowableEventArgs(a_Exception));
        }
    }

    public class RaiseThrowableEventArgs : EventArgs
    {
        public RaiseThrowableEventArgs(Exception ex)
        {
            Exception = ex;
        }

        public Exception Exception { get; private set; }
    }
}
