/*
 * Serves the app's user-interface strings in one current language. Each language is a static
 * string array, and Init points s_CurrentLangArray at one of them. The first AppText constructed
 * picks the language from the thread's UI culture, and SetLanguage can switch it later. Every
 * named static property reads a fixed index from that array, so all language arrays must keep the
 * same order. All state is static, so the singleton and any other AppText objects share one
 * language, one set of PropertyChanged subscribers and one OnLanguageChange event. FindByText,
 * GetByIndex and GetEnglishText map between a string and its shared index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Common.App.Resource;

namespace App.Resource
{
    /// <summary>
    /// This class provides available text instances.
    /// </summary>
    public partial class AppText : TextInstanceBase, INotifyPropertyChanged, ITextResource
    {
        /// <summary>
        /// The array every text property and GetByIndex index into. It stays null until the first
        /// AppText is constructed, so reading a static text property such as Title before Instance
        /// or a constructor has run throws NullReferenceException.
        /// </summary>
        private static string[] s_CurrentLangArray;
        /// <summary>
        /// Set by the first constructor call and returned by Instance afterwards. Later
        /// constructions do not replace it.
        /// </summary>
        private static AppText s_Instance;
        /// <summary>
        /// Holds the code exactly as it was passed to Init, so it may be lower case (for example
        /// "de" from SetLanguage). It becomes "EN" when Init falls back to English.
        /// </summary>
        private static string s_CurrentLanguageCode;

        /// <summary>
        /// The only use here is PropertyChangeNotifyAll, which raises one notification per key in
        /// sorted key order; its int values are not read in this file. It must be assigned before
        /// PropertyChangeNotifyAll is called, or the loop throws.
        /// </summary>
        public static SortedDictionary<string, int> Keys;
        /// <summary>
        /// Parallel per-language tables: index N holds the same text in every language. LanguageEN
        /// is also the fallback for unknown codes and the source for GetEnglishText. All these
        /// fields must be assigned before Init selects one, or the text properties read a null
        /// array.
        /// </summary>
        public static string[] LanguageAR;
        public static string[] LanguageBG;
        public static string[] LanguageCS;
        public static string[] LanguageDA;
        public static string[] LanguageNL;
        public static string[] LanguageEN;
        public static string[] LanguageFI;
        public static string[] LanguageFR;
        public static string[] LanguageDE;
        public static string[] LanguageEL;
        public static string[] LanguageHI;
        public static string[] LanguageHU;
        public static string[] LanguageID;
        public static string[] LanguageIT;
        public static string[] LanguageJA;
        public static string[] LanguageKO;
        public static string[] LanguageMS;
        public static string[] LanguageNB_NO;
        public static string[] LanguagePL;
        public static string[] LanguagePT;
        public static string[] LanguageRO;
        public static string[] LanguageRU;
        public static string[] LanguageSK;
        public static string[] LanguageES;
        public static string[] LanguageSV;
        public static string[] LanguageTH;
        public static string[] LanguageTR;
        public static string[] LanguageUK;
        public static string[] LanguageVI;
        public static string[] LanguageZH_CN;
        public static string[] LanguageZH_TW;

        /// <summary>
        /// Raised only by SetLanguage, with the code as the caller passed it. For "XX", Init falls
        /// back to English and stores "EN", but subscribers still receive "XX".
        /// </summary>
        public static event LanguageChange OnLanguageChange;

        /// <summary>
        /// Lazily creates the shared instance on first access. If a constructor already ran, it
        /// returns that first object instead.
        /// </summary>
        public static AppText Instance
        {
            get 
            {
                if (s_Instance == null)
                {
                    // The constructor itself sets s_Instance. The assignment here stores the same
                    // object again.
                    s_Instance = new AppText(); 
                }
                return s_Instance;
            }
        }

        /// <summary>
        /// Only the very first construction picks a language. Later constructions create objects
        /// that just share the existing static state.
        /// </summary>
        public AppText()
        {
            if (s_Instance == null)
            {
                // Starts from the two-letter language code in upper case, so a culture of "de-AT"
                // gives "DE" and selects German regardless of region.
                string usedID = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToUpper();
                // Chinese and Norwegian Bokmål need the full culture name because Init keys them
                // by region: "zh-TW" becomes "ZH-TW" and "nb-NO" becomes "NB-NO". A name with no
                // matching case, such as "zh-HK" → "ZH-HK", falls back to English.
                if (usedID == "ZH" || usedID == "NB") usedID = System.Threading.Thread.CurrentThread.CurrentUICulture.ToString().ToUpper();
                // On first construction s_CurrentLanguageCode is still null, so Init's
                // same-language shortcut cannot skip the selection.
                Init( usedID );
                s_Instance = this;
            }
        }

        /// <summary>
        /// This methods returns the index of the given text.
        /// It is used to find the language text by the entered english text.
        /// </summary>
        /// <param name="a_Text">English text which should be found in the selected language.</param>
        /// <returns>Return index or -1 if text cannot be found.</returns>
        public int FindByText(string a_Text)
        {
            // Searches the current language's array, not LanguageEN, and returns the first index
            // that matches. The English text passed in is therefore found only when English is
            // current or the string is identical in the active language.
            for (int l_Index = 0; l_Index < s_CurrentLangArray.Length; l_Index++)
            {
                 string l_Text = s_CurrentLangArray[l_Index];
                 // Equal length plus a match at position 0 makes this a whole-string,
                 // case-insensitive ordinal equality: "abc" matches "ABC", but "abcd" is rejected
                 // by the length test. A null a_Text or a null array entry throws here.
                 if (l_Text.Length == a_Text.Length && l_Text.IndexOf(a_Text, StringComparison.OrdinalIgnoreCase) == 0)
                 {
                     return l_Index;
                 }
            }
            return -1;
        }

        /// <summary>
        /// Uses the same index space as FindByText and GetByIndex, so a current-language index maps
        /// back to its English text. An index outside 0..LanguageEN.Length-1 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public string GetEnglishText(int a_Index)
        {
            return LanguageEN[ a_Index ];
        }

        /// <summary>
        /// Same index rules as GetEnglishText, but reads the active language's array.
        /// </summary>
        public string GetByIndex(int a_Index)
        {
            return s_CurrentLangArray[a_Index];
        }

        /// <summary>
        /// Ignores null or empty codes, and codes equal to the current one ignoring case, so "de"
        /// while "DE" is active raises nothing.
        /// </summary>
        public void SetLanguage(string a_LanguageCode)
        {
            if (!string.IsNullOrEmpty(a_LanguageCode) && CurrentLanguageCode.ToUpper() != a_LanguageCode.ToUpper())
            {
                // Init receives the code in the caller's casing and upper-cases it only for the
                // switch, so CurrentLanguageCode may later report "de".
                Init(a_LanguageCode);
                // No PropertyChanged is raised here; bound views refresh only when
                // PropertyChangeNotifyAll is called after the switch.
                if (OnLanguageChange != null)
                {
                    OnLanguageChange(a_LanguageCode);
                }
            }
        }

        #region INotifyPropertyChanged

        /// <summary>
        /// A static backing event, so handlers added through any AppText object share one
        /// subscriber list. Each notification uses as its sender the object that raised it.
        /// </summary>
        private static event System.ComponentModel.PropertyChangedEventHandler s_PropertyChanged;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged { add { s_PropertyChanged += value; } remove { s_PropertyChanged -= value; } }
        /// <summary>
        /// Does nothing when no handler is attached. Otherwise it passes the name through unchanged
        /// as the changed property.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (s_PropertyChanged != null)
            {
                s_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raises one PropertyChanged for each key string in Keys, in SortedDictionary order, to
        /// make bindings re-read the texts after a language switch.
        /// </summary>
        public void PropertyChangeNotifyAll()
        {
            foreach (KeyValuePair<string, int> kv in Keys)
            {
                OnPropertyChanged(kv.Key);
            }
        }

        #endregion

        /// <summary>
        /// Returns null only before the first AppText is constructed. After that it holds the last
        /// code Init accepted, or "EN" after a fallback.
        /// </summary>
        public string CurrentLanguageCode
        {
            get { return s_CurrentLanguageCode; }
        }

        private void Init(string a_Language)
        {
            // The comparison is case-sensitive, so "de" after "DE" is not short-circuited here;
            // SetLanguage's case-insensitive check prevents that call.
            if (s_CurrentLanguageCode == a_Language) return;

            // Stored before the switch so each listed case keeps the caller's code. The default
            // branch then overwrites it with "EN".
            s_CurrentLanguageCode = a_Language;
            // Upper-casing the switch value lets "de", "De" and "DE" all select LanguageDE.
            switch (a_Language.ToUpperInvariant())
            {
                // Any code without a case, including plain "ZH", "NB" or "XX", selects English and
                // records "EN" as the current code.
                default:
                    s_CurrentLangArray = LanguageEN;
                    s_CurrentLanguageCode = "EN";
                    break;
                case "EN":
                    s_CurrentLangArray = LanguageEN;
                    break;
                case "DE":
                    s_CurrentLangArray = LanguageDE;
                    break;
                // Hyphenated keys match the upper-cased full culture names the constructor builds
                // for Chinese; "ZH-CN" and "ZH-TW" select different arrays.
                case "ZH-CN":
                    s_CurrentLangArray = LanguageZH_CN;
                    break;
                case "ZH-TW":
                    s_CurrentLangArray = LanguageZH_TW;
                    break;
                case "CS":
                    s_CurrentLangArray = LanguageCS;
                    break;
                case "DA":
                    s_CurrentLangArray = LanguageDA;
                    break;
                case "NL":
                    s_CurrentLangArray = LanguageNL;
                    break;
                case "FI":
                    s_CurrentLangArray = LanguageFI;
                    break;
                case "FR":
                    s_CurrentLangArray = LanguageFR;
                    break;
                case "EL":
                    s_CurrentLangArray = LanguageEL;
                    break;
                case "HU":
                    s_CurrentLangArray = LanguageHU;
                    break;
                case "ID":
                    s_CurrentLangArray = LanguageID;
                    break;
                case "IT":
                    s_CurrentLangArray = LanguageIT;
                    break;
                case "JA":
                    s_CurrentLangArray = LanguageJA;
                    break;
                case "KO":
                    s_CurrentLangArray = LanguageKO;
                    break;
                case "MS":
                    s_CurrentLangArray = LanguageMS;
                    break;
                // Only the full "NB-NO" form selects this array; "NB" on its own reaches the
                // default branch.
                case "NB-NO":
                    s_CurrentLangArray = LanguageNB_NO;
                    break;
                case "PL":
                    s_CurrentLangArray = LanguagePL;
                    break;
                case "PT":
                    s_CurrentLangArray = LanguagePT;
                    break;
                case "RU":
                    s_CurrentLangArray = LanguageRU;
                    break;
                case "ES":
                    s_CurrentLangArray = LanguageES;
                    break;
                case "SV":
                    s_CurrentLangArray = LanguageSV;
                    break;
                case "TH":
                    s_CurrentLangArray = LanguageTH;
                    break;
                case "AR":
                    s_CurrentLangArray = LanguageAR;
                    break;
                case "TR":
                    s_CurrentLangArray = LanguageTR;
                    break;
                case "VI":
                    s_CurrentLangArray = LanguageVI;
                    break;
                case "RO":
                    s_CurrentLangArray = LanguageRO;
                    break;
                case "SK":
                    s_CurrentLangArray = LanguageSK;
                    break;
                case "BG":
                    s_CurrentLangArray = LanguageBG;
                    break;
                case "UK":
                    s_CurrentLangArray = LanguageUK;
                    break;
                case "HI":
                    s_CurrentLangArray = LanguageHI;
                    break;
            }
        }

        
        /// <summary>
        /// Each text property is a fixed index into the active array, starting at 0 here and
        /// counting up without gaps. Reordering any language array shifts every later text in that
        /// language.
        /// </summary>
        public static string Title	{ get { return s_CurrentLangArray[0]; }}
        public static string TitleAndroid	{ get { return s_CurrentLangArray[1]; }}	
        public static string Keyword1	{ get { return s_CurrentLangArray[2]; }}
        public static string Keyword2	{ get { return s_CurrentLangArray[3]; }}
        public static string Keyword3	{ get { return s_CurrentLangArray[4]; }}
        public static string Keyword4	{ get { return s_CurrentLangArray[5]; }}
        public static string Keyword5	{ get { return s_CurrentLangArray[6]; }}
        public static string AppDescription1	{ get { return s_CurrentLangArray[7]; }}
        public static string AppDescription2	{ get { return s_CurrentLangArray[8]; }}
        public static string UpdateDescriptionFreeWp7	{ get { return s_CurrentLangArray[9]; }}
        public static string UpdateDescriptionFreeWp8	{ get { return s_CurrentLangArray[10]; }}
        public static string UpdateDescriptionFullWp7	{ get { return s_CurrentLangArray[11]; }}
        public static string UpdateDescriptionFullWp8	{ get { return s_CurrentLangArray[12]; }}
        public static string AppDescription1Android	{ get { return s_CurrentLangArray[13]; }}
        public static string	AppDescription2Android	{ get { return s_CurrentLangArray[14]; }}	
        public static string LatestVersionInfo	{ get { return s_CurrentLangArray[15]; }}
        public static string PivotItemStatus	{ get { return s_CurrentLangArray[16]; }}
        public static string	PivotItemSpeed	{ get { return s_CurrentLangArray[17]; }}	
        public static string PivotItemLog	{ get { return s_CurrentLangArray[18]; }}
        public static string PivotItemActivity	{ get { return s_CurrentLangArray[19]; }}
        public static string StatusChecking	{ get { return s_CurrentLangArray[20]; }}
        public static string StatusNoHttp	{ get { return s_CurrentLangArray[21]; }}
        public static string StatusNoHttps	{ get { return s_CurrentLangArray[22]; }}
        public static string StatusNoInternet	{ get { return s_CurrentLangArray[23]; }}
        public static string StatusLowSpeed	{ get { return s_CurrentLangArray[24]; }}
        public static string StatusAllAvailable	{ get { return s_CurrentLangArray[25]; }}
        public static string StatusLogMobileConnected	{ get { return s_CurrentLangArray[26]; }}
        public static string StatusLogMobileLost	{ get { return s_CurrentLangArray[27]; }}
        public static string StatusLogMobileSpeed	{ get { return s_CurrentLangArray[28]; }}
        public static string StatusLogMobileDescr	{ get { return s_CurrentLangArray[29]; }}
        public static string StatusLogMobileInterface	{ get { return s_CurrentLangArray[30]; }}
        public static string StatusLogMobileOperator	{ get { return s_CurrentLangArray[31]; }}
        public static string StatusLogMobileTech	{ get { return s_CurrentLangArray[32]; }}
        public static string StatusLogMobileNo	{ get { return s_CurrentLangArray[33]; }}
        public static string StatusLogMobileType	{ get { return s_CurrentLangArray[34]; }}
        public static string StatusLogNoInternet	{ get { return s_CurrentLangArray[35]; }}
        public static string StatusLogInternetVia	{ get { return s_CurrentLangArray[36]; }}
        public static string StatusLogInternetViaWifi	{ get { return s_CurrentLangArray[37]; }}
        public static string StatusLogInternetViaZune	{ get { return s_CurrentLangArray[38]; }}
        public static string StatusLogInternetViaNet	{ get { return s_CurrentLangArray[39]; }}
        public static string StatusLogPcConnect	{ get { return s_CurrentLangArray[40]; }}
        public static string StatusLogPcDisconnect	{ get { return s_CurrentLangArray[41]; }}
        public static string StatusLogWifiConnect	{ get { return s_CurrentLangArray[42]; }}
        public static string StatusLogWifiDisconnect	{ get { return s_CurrentLangArray[43]; }}
        public static string StatusLogWifiSpeed	{ get { return s_CurrentLangArray[44]; }}
        public static string StatusLogWifiNetwork	{ get { return s_CurrentLangArray[45]; }}
        public static string StatusOwnDnsResFailed	{ get { return s_CurrentLangArray[46]; }}
        /// <summary>
        /// These getters keep their names exactly as declared, since bindings and callers refer to
        /// these property names.
        /// </summary>
        public static string StatusNoHttpHelpMessage	{ get { return s_CurrentLangArray[47]; }}
        public static string StatusNoHttpHelTitle	{ get { return s_CurrentLangArray[48]; }}
        public static string StatusNoHttpHelBrowser	{ get { return s_CurrentLangArray[49]; }}
        public static string StatusNoHttpsHelpMessage	{ get { return s_CurrentLangArray[50]; }}
        public static string StatusNoHttpsHelpTitle	{ get { return s_CurrentLangArray[51]; }}
        public static string WarningWifiNotUsed	{ get { return s_CurrentLangArray[52]; }}
        public static string StatusButtonHelp	{ get { return s_CurrentLangArray[53]; }}
        public static string StatusButtonSpeedTest	{ get { return s_CurrentLangArray[54]; }}
        public static string StatusButtonLogData	{ get { return s_CurrentLangArray[55]; }}
        public static string StatusButtonRescan	{ get { return s_CurrentLangArray[56]; }}
        public static string SpeedButtonStart	{ get { return s_CurrentLangArray[57]; }}
        public static string SpeedButtonStop	{ get { return s_CurrentLangArray[58]; }}
        public static string SpeedButtonLogResults	{ get { return s_CurrentLangArray[59]; }}
        public static string SpeedCheckDownload	{ get { return s_CurrentLangArray[60]; }}
        public static string SpeedCheckUpload	{ get { return s_CurrentLangArray[61]; }}
        public static string SpeedRunSpeedTestText	{ get { return s_CurrentLangArray[62]; }}
        public static string SpeedSwitchToUploadText	{ get { return s_CurrentLangArray[63]; }}
        public static string SpeedStopSpeedTestText	{ get { return s_CurrentLangArray[64]; }}
        public static string SpeedNetworkChangeHeader	{ get { return s_CurrentLangArray[65]; }}
        public static string SpeedNetworkChangeBody	{ get { return s_CurrentLangArray[66]; }}
        public static string SpeedNoInternet	{ get { return s_CurrentLangArray[67]; }}
        public static string SpeedTrafficWarning	{ get { return s_CurrentLangArray[68]; }}
        public static string SpeedConnecting	{ get { return s_CurrentLangArray[69]; }}
        public static string SpeedMessageEnableCheck	{ get { return s_CurrentLangArray[70]; }}
        public static string SpeedWordAverage	{ get { return s_CurrentLangArray[71]; }}
        public static string SpeedWordMaximum	{ get { return s_CurrentLangArray[72]; }}
        public static string ActivityLogCopied	{ get { return s_CurrentLangArray[73]; }}
        public static string ActivityEmailedOk	{ get { return s_CurrentLangArray[74]; }}
        public static string ActivityEmailedFailed	{ get { return s_CurrentLangArray[75]; }}
        public static string ActivitySendRequestHeader	{ get { return s_CurrentLangArray[76]; }}
        public static string ActivitySendRequestBody	{ get { return s_CurrentLangArray[77]; }}
        public static string ActivityEmailedSubject	{ get { return s_CurrentLangArray[78]; }}
        public static string LogSendRequestHeader	{ get { return s_CurrentLangArray[79]; }}
        public static string LogSendRequestBody	{ get { return s_CurrentLangArray[80]; }}
        public static string LogConfirmDeleteItem	{ get { return s_CurrentLangArray[81]; }}
        public static string LogConfirmDeleteAll	{ get { return s_CurrentLangArray[82]; }}
        public static string LogMessageCopied	{ get { return s_CurrentLangArray[83]; }}
        public static string LogMessageEmpty	{ get { return s_CurrentLangArray[84]; }}
        public static string LogMessageEmailedOk	{ get { return s_CurrentLangArray[85]; }}
        public static string LogMessageEmailedFailed	{ get { return s_CurrentLangArray[86]; }}
        public static string LogEmailSubject	{ get { return s_CurrentLangArray[87]; }}
        public static string LogNoEntries	{ get { return s_CurrentLangArray[88]; }}
        public static string LogHeaderSpeedTest	{ get { return s_CurrentLangArray[89]; }}
        public static string LogHeaderNetworkStatus	{ get { return s_CurrentLangArray[90]; }}
        public static string LogTextNetworkStatus	{ get { return s_CurrentLangArray[91]; }}
        public static string LogTextNetworkSpeed	{ get { return s_CurrentLangArray[92]; }}
        public static string LogItemDate	{ get { return s_CurrentLangArray[93]; }}
        public static string LogItemTime	{ get { return s_CurrentLangArray[94]; }}
        public static string LogInternetSource	{ get { return s_CurrentLangArray[95]; }}
        public static string LogDownload	{ get { return s_CurrentLangArray[96]; }}
        public static string LogDownloadMax	{ get { return s_CurrentLangArray[97]; }}
        public static string LogUpload	{ get { return s_CurrentLangArray[98]; }}
        public static string LogUploadMax	{ get { return s_CurrentLangArray[99]; }}
        public static string LogNoConnection	{ get { return s_CurrentLangArray[100]; }}
        public static string LogMobile	{ get { return s_CurrentLangArray[101]; }}
        public static string LogWiFiName	{ get { return s_CurrentLangArray[102]; }}
        public static string LogWiFiSpeed	{ get { return s_CurrentLangArray[103]; }}
        public static string LogMobileDescription	{ get { return s_CurrentLangArray[104]; }}
        public static string LogMobileOperator	{ get { return s_CurrentLangArray[105]; }}
        public static string LogMobileName	{ get { return s_CurrentLangArray[106]; }}
        public static string LogOwn	{ get { return s_CurrentLangArray[107]; }}
        public static string LogResponse	{ get { return s_CurrentLangArray[108]; }}
        public static string LogWifiLocalIp	{ get { return s_CurrentLangArray[109]; }}
        public static string LogButtonDelete	{ get { return s_CurrentLangArray[110]; }}
        public static string LogButtonEmail	{ get { return s_CurrentLangArray[111]; }}
        public static string LogButtonCopy	{ get { return s_CurrentLangArray[112]; }}
        /// <summary>
        /// Adding a text means giving it the next free index in every language array and adding a
        /// getter here with that index. Otherwise the getter reads the wrong text or runs past a
        /// shorter array.
        /// </summary>
        public static string SettingsLogTimings	{ get { return s_CurrentLangArray[113]; }}
        public static string SettingServiceSource	{ get { return s_CurrentLangArray[114]; }}
        public static string SettingTimingCalculation	{ get { return s_CurrentLangArray[115]; }}
        public static string SettingHttpCheckOne	{ get { return s_CurrentLangArray[116]; }}
        public static string SettingHttpCheckBest2	{ get { return s_CurrentLangArray[117]; }}
        public static string SettingHttpCheckBest3	{ get { return s_CurrentLangArray[118]; }}
        public static string SettingHttpCheckAvg2	{ get { return s_CurrentLangArray[119]; }}
        public static string SettingHttpCheckAvg3	{ get { return s_CurrentLangArray[120]; }}
        public static string SettingTimeout	{ get { return s_CurrentLangArray[121]; }}
        public static string SettingTimeout5sec	{ get { return s_CurrentLangArray[122]; }}
        public static string SettingTimeout10sec	{ get { return s_CurrentLangArray[123]; }}
        public static string SettingTimeout15sec	{ get { return s_CurrentLangArray[124]; }}
        public static string SettingTimeout20sec	{ get { return s_CurrentLangArray[125]; }}
        public static string SettingSpeedUnit	{ get { return s_CurrentLangArray[126]; }}
        public static string LanguageChangeNote	{ get { return s_CurrentLangArray[127]; }}
        public static string SpeedNetworkBrokenHeader	{ get { return s_CurrentLangArray[128]; }}
        public static string SpeedNetworkBrokenBody	{ get { return s_CurrentLangArray[129]; }}
        public static string EthernetTapWp7Head	{ get { return s_CurrentLangArray[130]; }}
        public static string EthernetTapWp7Message	{ get { return s_CurrentLangArray[131]; }}
        public static string EthernetTapWp8Head	{ get { return s_CurrentLangArray[132]; }}
        public static string EthernetTapWp8Message	{ get { return s_CurrentLangArray[133]; }}
        public static string OwnIpHead	{ get { return s_CurrentLangArray[134]; }}
        public static string OwnIpMessage	{ get { return s_CurrentLangArray[135]; }}
        public static string DnsHead	{ get { return s_CurrentLangArray[136]; }}
        public static string DnsMessage	{ get { return s_CurrentLangArray[137]; }}
        public static string HttpHead	{ get { return s_CurrentLangArray[138]; }}
        public static string HttpMessage	{ get { return s_CurrentLangArray[139]; }}
        public static string HttpsHead	{ get { return s_CurrentLangArray[140]; }}
        public static string HttpsMessage	{ get { return s_CurrentLangArray[141]; }}
	/// <summary>
	/// The highest index is 142, so each language array needs at least 143 entries. A shorter array
	/// throws IndexOutOfRangeException only when one of these later properties is read.
	/// </summary>
	public static string SpeedTestNotAvailable	{ get { return s_CurrentLangArray[142]; }}
	}
}
