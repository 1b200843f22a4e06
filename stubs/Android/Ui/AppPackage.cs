// Stand-in for the Android platform: the installed app package (its Resource classes, resource folders and manifest).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.Stubs
{
    /// <summary>
    /// What the device knows of the app: the folder holding Resources/, Assets/ and
    /// Properties/AndroidManifest.xml, and the generated Resource classes whose nested classes
    /// (Layout, Id, Drawable ...) map names to ids. The first class registered is the app's.
    /// </summary>
    public static class AppPackage
    {
        private static readonly List<Type> s_ResourceClasses = new List<Type>();
        private static readonly Dictionary<string, int> s_NewIds = new Dictionary<string, int>();
        private static int s_NextId = 0x7f0f8000;

        public static string Folder { get; private set; }

        public static Type AppResourceClass
        {
            get { return s_ResourceClasses.FirstOrDefault(); }
        }

        public static void Register(string a_Folder, params Type[] a_ResourceClasses)
        {
            Folder = a_Folder;
            s_ResourceClasses.AddRange(a_ResourceClasses);
        }

        /// <summary>
        /// The package attribute of the manifest.
        /// </summary>
        public static string PackageName
        {
            get
            {
                var l_Manifest = Path.Combine(Folder, "Properties", "AndroidManifest.xml");
                return File.Exists(l_Manifest) ? (string)XDocument.Load(l_Manifest).Root.Attribute("package") : null;
            }
        }

        /// <summary>
        /// The name of an id of one kind ("Layout", "Id", "Drawable"); android ids as "android:Name".
        /// Null when no registered class holds it.
        /// </summary>
        public static string GetName(string a_Kind, int a_Id)
        {
            foreach (var l_Field in Fields(a_Kind))
                if (l_Field.GetValue(null) is int l_Value && l_Value == a_Id)
                    return l_Field.Name;
            if (a_Kind == "Id")
            {
                var l_Android = typeof(Android.Resource.Id).GetFields().FirstOrDefault(f => (int)f.GetValue(null) == a_Id);
                if (l_Android != null) return "android:" + l_Android.Name;
                lock (s_NewIds)
                    return s_NewIds.Where(p => p.Value == a_Id).Select(p => p.Key).FirstOrDefault();
            }
            return null;
        }

        /// <summary>
        /// The id of a name of one kind, or null.
        /// </summary>
        public static int? GetId(string a_Kind, string a_Name)
        {
            var l_Field = Fields(a_Kind).FirstOrDefault(f => f.Name == a_Name);
            return l_Field == null ? (int?)null : (int)l_Field.GetValue(null);
        }

        /// <summary>
        /// The id of "@+id/Name", "@id/Name" or "@android:id/name". A name that no Resource class holds
        /// gets a new id, as the resource compiler would give it.
        /// </summary>
        internal static int GetOrAddViewId(string a_Reference)
        {
            var l_Name = a_Reference.Substring(a_Reference.IndexOf('/') + 1);
            if (a_Reference.StartsWith("@android:"))
            {
                var l_Field = typeof(Android.Resource.Id).GetFields().FirstOrDefault(f => string.Equals(f.Name, l_Name, StringComparison.OrdinalIgnoreCase));
                if (l_Field == null) throw new InvalidOperationException("No android id " + a_Reference);
                return (int)l_Field.GetValue(null);
            }

            var l_Id = GetId("Id", l_Name);
            if (l_Id != null) return l_Id.Value;
            lock (s_NewIds)
            {
                if (!s_NewIds.TryGetValue(l_Name, out var l_New))
                    s_NewIds[l_Name] = l_New = s_NextId++;
                return l_New;
            }
        }

        /// <summary>
        /// The file of a resource under Resources/&lt;folder&gt;* with one of the extensions (name matched
        /// without regard to case, as the resource compiler lower-cases file names), or null.
        /// </summary>
        internal static string FindResourceFile(string a_Folder, string a_Name, params string[] a_Extensions)
        {
            var l_Resources = new DirectoryInfo(Path.Combine(Folder, "Resources"));
            if (!l_Resources.Exists) return null;
            return l_Resources.GetDirectories(a_Folder + "*")
                .SelectMany(d => d.GetFiles())
                .Where(f => a_Extensions.Contains(f.Extension.ToLowerInvariant()) && string.Equals(Path.GetFileNameWithoutExtension(f.Name), a_Name, StringComparison.OrdinalIgnoreCase))
                .Select(f => f.FullName)
                .FirstOrDefault();
        }

        private static IEnumerable<FieldInfo> Fields(string a_Kind)
        {
            return s_ResourceClasses
                .Select(c => c.GetNestedType(a_Kind))
                .Where(t => t != null)
                .SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static))
                .Where(f => f.FieldType == typeof(int));
        }
    }
}
