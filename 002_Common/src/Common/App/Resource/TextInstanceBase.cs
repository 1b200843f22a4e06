/*
 * Supplies the language lists and reflection-based text lookup that derived text classes build on.
 * LanguageCodes and OriginalLanguages hold 31 entries in the same order, so the entry at an index
 * in one is the native name for the code at that index in the other. IsLanguageSupported filters
 * codes, LanguageCode2Culture maps a code to a culture string, and LanguageCode2Name turns a code
 * into a property key that GetByKey reads from the derived type. FillKeys lets a derived class
 * number its static string properties.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Common.App.Resource
    {
    public class TextInstanceBase
        {
        /// <summary>
        /// Static settable hook, so a single delegate assigned anywhere is seen by every instance
        /// and every derived class.
        /// </summary>
        public static Func<String, String> TextSearcher { get; set; }
        /// <summary>
        /// Static like TextSearcher; it holds a function that returns a dictionary rather than the
        /// dictionary itself, so each call can produce a fresh one.
        /// </summary>
        public static Func<Dictionary<String, String>> TextList { get; set; }

        /// <summary>
        /// Builds a new list on every read, so a caller may add or remove entries without affecting
        /// later reads or other callers.
        /// </summary>
        public List<String> LanguageCodes
            {
            get
                {
                return new List<String>(){
                    //English
                    "EN",
                    //German
                    "DE",
                    //中文简体
                    "ZH-CN",
                    //中文繁體
                    "ZH-TW",
                    //Czech
                    "CS",
                    //Danish
                    "DA",
                    //Dutch
                    "NL",
                    //Finnish
                    "FI",
                    //French
                    "FR",
                    //Greek
                    "EL",
                    //Hungarian
                    "HU",
                    //Indonesian
                    "ID",
                    //Italian
                    "IT",
                    //Japanese
                    "JA",
                    //Korean
                    "KO",
                    //Malay
                    "MS",
                    //Norwegian, Bokmål
                    "NB-NO",
                    //Polish
                    "PL",
                    //Português
                    "PT",
                    //Russian
                    "RU",
                    //Spanish
                    "ES",
                    //Swedish
                    "SV",
                    //Thai
                    "TH",
                    //Arabic
                    "AR",
                    //Turkish
                    "TR",
                    //Vietnamese
                    "VI",
                    //Romanian
                    "RO",
                    //Slovak
                    "SK",
                    //Bulgarian
                    "BG",
                    //Ukrainian
                    "UK",
                    //Hindi
                    "HI"
                    };
                }
            }
        /// <summary>
        /// Accepts every code, even an unknown one, unless the OS major version is exactly 7; only
        /// then does it check against a fixed set of 20 codes, upper-casing the input first so "de"
        /// passes like "DE".
        /// </summary>
        public bool IsLanguageSupported ( String a_Code )
            {
            if (Environment.OSVersion.Version.Major != 7)
                {
                return true;
                }

            // On version 7, eleven codes that are in LanguageCodes fall to default and return
            // false: "ID", "MS", "TH", "AR", "TR", "VI", "RO", "SK", "BG", "UK" and "HI". A null
            // code throws here, but only on this path.
            switch (a_Code.ToUpper ())
                {
                case "EN":
                case "DE":
                case "ZH-CN":
                case "ZH-TW":
                case "CS":
                case "DA":
                case "NL":
                case "FI":
                case "FR":
                case "EL":
                case "HU":
                case "IT":
                case "JA":
                case "KO":
                case "NB-NO":
                case "PL":
                case "PT":
                case "RU":
                case "ES":
                case "SV":
                    return true;
                default:
                    return false;
                }
            }
        /// <summary>
        /// Matches the code exactly and case-sensitively, unlike IsLanguageSupported, so "de" falls
        /// to default; an unknown or null code yields String.Empty rather than throwing.
        /// </summary>
        public String LanguageCode2Culture ( String a_Code )
            {
            switch (a_Code)
                {
                case "EN":
                    return "en-US";
                case "DE":
                    return "de-DE";
                // The two Chinese codes come back unchanged in upper case, not in the lower-case
                // language plus region form that the other cases return.
                case "ZH-CN":
                    return "ZH-CN";
                case "ZH-TW":
                    return "ZH-TW";
                case "CS":
                    return "cs-CZ";
                case "DA":
                    return "da-DK";
                case "NL":
                    return "nl-NL";
                case "FI":
                    return "fi-FI";
                case "FR":
                    return "fr-FR";
                case "EL":
                    return "el-GR";
                case "HU":
                    return "hu-HU";
                case "ID":
                    return "id-ID";
                case "IT":
                    return "it-IT";
                case "JA":
                    return "ja-JP";
                case "KO":
                    return "ko-KR";
                case "MS":
                    return "ms-MY";
                case "NB-NO":
                    return "nb-NO";
                case "PL":
                    return "pl-PL";
                // Portuguese maps to the Brazilian culture, not pt-PT.
                case "PT":
                    return "pt-BR";
                case "RU":
                    return "ru-RU";
                case "ES":
                    return "es-ES";
                case "SV":
                    return "sv-SE";
                case "TH":
                    return "th-TH";
                case "AR":
                    return "ar-SA";
                case "TR":
                    return "tr-TR";
                case "VI":
                    return "vi-VN";
                case "RO":
                    return "ro-RO";
                case "SK":
                    return "sk-SK";
                case "BG":
                    return "bg-BG";
                case "UK":
                    return "uk-UA";
                case "HI":
                    return "hi-IN";
                default:
                    return String.Empty;
                }
            }
        /// <summary>
        /// Cache for OriginalLanguages, filled on the first read of that property and kept for the
        /// life of the instance.
        /// </summary>
        List<String> _OriginalLanguages = null;
        public List<String> OriginalLanguages
            {
            get
                {
                // The list is built only once, so every later read returns the same list object; a
                // caller that edits it changes what all later readers see, unlike LanguageCodes.
                if (_OriginalLanguages == null)
                    {
                    _OriginalLanguages = new List<string>
                        {
                                "English",
                                "Deutsch",
                                "简体中文 （中华人民共和国）",
                                "繁體中文 （臺灣）",
                                "Čeština",
                                "Dansk",
                                "Nederlands",
                                "Suomi",
                                "Français",
                                "Ελληνικά",
                                "Magyar",
                                "Indonesia",
                                "Italiano",
                                "日本語",
                                "한국어",
                                "Bahasa Melayu",
                                "Norsk",
                                "Polski",
                                "Português",
                                "Pусский",
                                "Español",
                                "Svenska",
                                "ไทย",
                                "العربية",
                                "Türkçe",
                                "Việt Nam",
                                "Română",
                                "Slovenčina",
                                "Български",
                                "українська",
                                "हिंदी"
                        };
                    }
                return _OriginalLanguages;
                }
            }

        /// <summary>
        /// Turns a code into the key "Language_" plus the code with hyphens as underscores, e.g.
        /// "NB-NO" becomes "Language_NB_NO", and reads that property through GetByKey, so the name
        /// comes from the derived class's text. Matching is case-sensitive; an unknown code returns
        /// String.Empty without any lookup, while a missing property makes GetByKey throw.
        /// </summary>
        public String LanguageCode2Name ( String a_Code )
            {
            switch (a_Code)
                {
                case "EN":
                    return GetByKey ( "Language_EN" );
                case "DE":
                    return GetByKey ( "Language_DE" );
                case "ZH-CN":
                    return GetByKey ( "Language_ZH_CN" );
                case "ZH-TW":
                    return GetByKey ( "Language_ZH_TW" );
                case "CS":
                    return GetByKey ( "Language_CS" );
                case "DA":
                    return GetByKey ( "Language_DA" );
                case "NL":
                    return GetByKey ( "Language_NL" );
                case "FI":
                    return GetByKey ( "Language_FI" );
                case "FR":
                    return GetByKey ( "Language_FR" );
                case "EL":
                    return GetByKey ( "Language_EL" );
                case "HU":
                    return GetByKey ( "Language_HU" );
                case "ID":
                    return GetByKey ( "Language_ID" );
                case "IT":
                    return GetByKey ( "Language_IT" );
                case "JA":
                    return GetByKey ( "Language_JA" );
                case "KO":
                    return GetByKey ( "Language_KO" );
                case "MS":
                    return GetByKey ( "Language_MS" );
                case "NB-NO":
                    return GetByKey ( "Language_NB_NO" );
                case "PL":
                    return GetByKey ( "Language_PL" );
                case "PT":
                    return GetByKey ( "Language_PT" );
                case "RU":
                    return GetByKey ( "Language_RU" );
                case "ES":
                    return GetByKey ( "Language_ES" );
                case "SV":
                    return GetByKey ( "Language_SV" );
                case "TH":
                    return GetByKey ( "Language_TH" );
                case "AR":
                    return GetByKey ( "Language_AR" );
                case "TR":
                    return GetByKey ( "Language_TR" );
                case "VI":
                    return GetByKey ( "Language_VI" );
                case "RO":
                    return GetByKey ( "Language_RO" );
                case "SK":
                    return GetByKey ( "Language_SK" );
                case "BG":
                    return GetByKey ( "Language_BG" );
                case "UK":
                    return GetByKey ( "Language_UK" );
                case "HI":
                    return GetByKey ( "Language_HI" );
                default:
                    return String.Empty;
                }
            }
        /// <summary>
        /// Maps each public static text property of a_TextClass to the index it reads; the
        /// properties are declared in index order.
        /// </summary>
        protected static void FillKeys ( Type a_TextClass, SortedDictionary<String, int> a_Keys )
            {
            // The counter moves only past string properties, so other static properties take no
            // index: for static properties A (string), B (int), C (string), A gets 0 and C gets 1.
            int l_Index = 0;
            foreach (PropertyInfo l_Property in a_TextClass.GetProperties ( BindingFlags.Public | BindingFlags.Static ))
                {
                if (l_Property.PropertyType == typeof ( String ))
                    {
                    // Indexer assignment overwrites a key already present instead of throwing, and
                    // the dictionary is not cleared first, so entries for other names stay.
                    a_Keys[l_Property.Name] = l_Index++;
                    }
                }
            }

        /// <summary>
        /// Reads the text property named a_Key from the runtime type, so a derived class supplies
        /// the values. An exact public static match is tried first; failing that, a looser search
        /// runs over public instance properties.
        /// </summary>
        public String GetByKey ( String a_Key )
            {
            PropertyInfo l_PropertyInfo = GetType().GetProperty ( a_Key, BindingFlags.Public | BindingFlags.Static | BindingFlags.GetProperty );
            // No static property has exactly this name, so the search widens to instance
            // properties matched by part of their name.
            if (l_PropertyInfo == null)
                {
                //Try to find by filter, most probably we would find a string, because a string had a name conflict
                MemberInfo[] l_Infos = GetType().FindMembers ( MemberTypes.Property, BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty, delegate ( MemberInfo a_Info, Object a_Criteria )
                      {
                          String l_Criteria = a_Criteria.ToString ();
                          // Substring match ignoring case: for key "Title", properties named
                          // "PageTitle" and "title" would both match.
                          return a_Info.Name.IndexOf ( l_Criteria, StringComparison.InvariantCultureIgnoreCase ) != -1;
                      }, a_Key );
                if (l_Infos.Length == 0)
                    {
                    throw new Exception ( "No Property found for " + a_Key );
                    }
                // A substring can hit several names, e.g. key "Title" with both "Title" and
                // "SubTitle" present; rather than pick one, this throws.
                if (l_Infos.Length > 1)
                    {
                    throw new Exception ( "Multiple Properties found for " + a_Key );
                    }
                PropertyInfo l_ResultProperty = l_Infos[0] as PropertyInfo;
                if (l_ResultProperty != null)
                    {
                    l_PropertyInfo = l_ResultProperty;
                    }
                else
                    {
                    throw new Exception ( "No Property, but something else found for " + a_Key );
                    }
                }
            // For a static property the instance argument is ignored; a property whose value is
            // not a string yields null through the as cast rather than an exception.
            return l_PropertyInfo.GetValue ( this, null ) as String;
            }
        }
    }
