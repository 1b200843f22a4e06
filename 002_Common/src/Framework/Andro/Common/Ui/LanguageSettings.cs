using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using App.Resource;
using Framework.Base;

namespace Framework.Andro.Common.Ui
{
    /// <summary>
    /// The language part of the settings page: a button that picks the language from the list of
    /// languages, and a box that keeps the picked language for later starts.
    /// </summary>
    public static class LanguageSettings
    {
        private const string c_LanguageKey = "SelectedLanguage";
        private const string c_AlwaysUseKey = "AlwaysUseSelectedLanguage";

        public static View GetControls()
        {
            // With the box ticked, the last picked language replaces the device's language.
            if (AppSettingsBase.GetOrSetDefault(c_AlwaysUseKey, false))
                CommonText.Instance.SetLanguage(AppSettingsBase.GetOrSetDefault(c_LanguageKey, CommonText.Instance.CurrentLanguageCode));

            var l_Layout = ((LayoutInflater)AndroidGlobal.Activity.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.LanguageSettingsLayout, null);
            var l_Label = l_Layout.FindViewById<TextView>(Resource.Id.SwitchLanguageText);
            var l_Button = l_Layout.FindViewById<Button>(Resource.Id.SelectLanguageButton);
            var l_CheckBox = l_Layout.FindViewById<CheckBox>(Resource.Id.AlwaysUseSelectedLanguageCheckBox);

            l_CheckBox.Checked = AppSettingsBase.GetOrSetDefault(c_AlwaysUseKey, false);
            l_CheckBox.CheckedChange += (a_Sender, a_Args) => AppSettingsBase.Set(c_AlwaysUseKey, a_Args.IsChecked);

            l_Button.Click += (a_Sender, a_Args) =>
            {
                // Each row shows the language's own name and, below it, its name in the current
                // language.
                var l_Codes = CommonText.Instance.LanguageCodes;
                var l_Items = new List<Tuple<string, string>>();
                for (int l_Index = 0; l_Index < l_Codes.Count; l_Index++)
                    l_Items.Add(Tuple.Create(CommonText.Instance.OriginalLanguages[l_Index], CommonText.Instance.LanguageCode2Name(l_Codes[l_Index])));

                FragmentActivityBase.BaseInstance.ShowListPicker(new ListPickerParams
                {
                    ListItems = l_Items,
                    MessageText = CommonText.SettingsLanguageSelect,
                    ListItemSelect = a_Index =>
                    {
                        AppSettingsBase.Set(c_LanguageKey, l_Codes[a_Index]);
                        CommonText.Instance.SetLanguage(l_Codes[a_Index]);
                    },
                });
            };

            Action l_ApplyTexts = () =>
            {
                l_Label.Text = CommonText.Language;
                var l_Index = CommonText.Instance.LanguageCodes.IndexOf(CommonText.Instance.CurrentLanguageCode.ToUpper());
                l_Button.Text = l_Index >= 0 ? CommonText.Instance.OriginalLanguages[l_Index] : CommonText.Instance.CurrentLanguageCode;
                l_CheckBox.Text = CommonText.SettingsLanguageAsDefault;
            };
            CommonText.OnLanguageChange += a_Language => l_ApplyTexts();
            l_ApplyTexts();
            return l_Layout;
        }
    }
}
