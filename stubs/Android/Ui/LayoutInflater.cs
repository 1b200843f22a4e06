// Stand-in for the Android platform: LayoutInflater reading the app's layout XML (Android.Views).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Stubs;
using Android.Widget;

namespace Android.Views
{
    /// <summary>
    /// Makes views from Resources/layout/&lt;Name&gt;.xml: a tag names a view class of the stand-in by its
    /// simple name (android.support.v4.view.ViewPager is ViewPager); an unknown tag gives a ViewGroup,
    /// or a View when the element has no children.
    /// </summary>
    public class LayoutInflater : Java.Lang.Object
    {
        private static readonly Dictionary<string, Type> s_ViewTypes = typeof(View).Assembly.GetTypes()
            .Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract && t.IsPublic)
            .GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First());

        private readonly Context _Context;

        internal LayoutInflater(Context a_Context)
        {
            _Context = a_Context;
        }

        public static LayoutInflater From(Context context)
        {
            return new LayoutInflater(context);
        }

        public View Inflate(int resource, ViewGroup root)
        {
            return Inflate(resource, root, root != null);
        }

        /// <summary>
        /// Returns root when the layout is attached to it, else the layout's own root view.
        /// </summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var l_Name = AppPackage.GetName("Layout", resource);
            var l_File = l_Name == null ? null : AppPackage.FindResourceFile("layout", l_Name, ".xml", ".axml");
            if (l_File == null)
                throw new Resources.NotFoundException("Resource ID #0x" + resource.ToString("x"));

            var l_View = Make(XDocument.Load(l_File).Root, root);
            if (root == null || !attachToRoot) return l_View;
            root.AddView(l_View);
            return root;
        }

        private View Make(XElement a_Element, ViewGroup a_Parent)
        {
            var l_Tag = a_Element.Name.LocalName;
            Type l_Type;
            if (!s_ViewTypes.TryGetValue(l_Tag.Substring(l_Tag.LastIndexOf('.') + 1), out l_Type))
                l_Type = a_Element.HasElements ? typeof(ViewGroup) : typeof(View);
            var l_View = (View)Activator.CreateInstance(l_Type, _Context);

            var l_Ns = Resources.AndroidNs;
            var l_Id = (string)a_Element.Attribute(l_Ns + "id");
            if (l_Id != null) l_View.Id = AppPackage.GetOrAddViewId(l_Id);
            var l_Width = Size((string)a_Element.Attribute(l_Ns + "layout_width"));
            var l_Height = Size((string)a_Element.Attribute(l_Ns + "layout_height"));
            // With no parent, the root view still gets layout params from its width and height,
            // whereas Android leaves them unset when inflating without a root.
            l_View.LayoutParameters = a_Parent == null ? new ViewGroup.LayoutParams(l_Width, l_Height) : a_Parent.MakeLayoutParams(l_Width, l_Height);

            var l_Visibility = (string)a_Element.Attribute(l_Ns + "visibility");
            if (l_Visibility != null) l_View.Visibility = (ViewStates)Enum.Parse(typeof(ViewStates), l_Visibility, true);
            var l_Enabled = (string)a_Element.Attribute(l_Ns + "enabled");
            if (l_Enabled != null) l_View.Enabled = bool.Parse(l_Enabled);
            var l_Background = (string)a_Element.Attribute(l_Ns + "background");
            if (l_Background != null)
            {
                // A "@color/..." background goes to GetDrawableId and throws here, while Android
                // resolves colour resources.
                if (l_Background.StartsWith("#"))
                    l_View.SetBackgroundColor(Color.ParseColor(l_Background));
                else
                    l_View.SetBackgroundResource(Resources.GetDrawableId(l_Background));
            }

            if (l_View is TextView l_TextView)
            {
                l_TextView.Text = (string)a_Element.Attribute(l_Ns + "text");
                var l_TextColor = (string)a_Element.Attribute(l_Ns + "textColor");
                // A colour resource reference such as "@color/x" is ignored here, while Android
                // resolves it.
                if (l_TextColor != null && l_TextColor.StartsWith("#")) l_TextView.SetTextColor(Color.ParseColor(l_TextColor));
            }
            if (l_View is CompoundButton l_Button)
                l_Button.Checked = (bool?)a_Element.Attribute(l_Ns + "checked") ?? false;
            var l_Src = (string)a_Element.Attribute(l_Ns + "src");
            if (l_View is ImageView l_ImageView && l_Src != null)
                l_ImageView.SetImageResource(Resources.GetDrawableId(l_Src));

            if (l_View is ViewGroup l_Group)
                foreach (var l_Child in a_Element.Elements())
                {
                    var l_ChildView = Make(l_Child, l_Group);
                    l_Group.AddView(l_ChildView, l_ChildView.LayoutParameters);
                }
            return l_View;
        }

        /// <summary>
        /// match_parent/fill_parent, wrap_content, or a number with its unit ("10dp").
        /// </summary>
        private static int Size(string a_Value)
        {
            if (a_Value == null || a_Value == "wrap_content") return ViewGroup.LayoutParams.WrapContent;
            if (a_Value == "match_parent" || a_Value == "fill_parent") return ViewGroup.LayoutParams.MatchParent;
            // The unit is dropped and the number is used as is, so "10dp" gives 10 at any density,
            // unlike Android, which converts dp to pixels.
            return (int)double.Parse(new string(a_Value.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray()), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
