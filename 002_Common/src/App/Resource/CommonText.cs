/*
 * Supplies the application's user-interface strings in one of 31 languages. It points a shared
 * array at a per-language string table and reads fixed indices from it. The first CommonText
 * created picks the language from the current thread's UI culture and becomes the singleton that
 * Instance returns; SetLanguage switches tables later and raises OnLanguageChange. All state is
 * static (the current table, the language code, the tables, Keys and the PropertyChanged
 * subscribers), so every instance sees the same text. Each named property maps to one index, so
 * all tables must hold the same entries in the same order, and FindByText and GetEnglishText trace
 * a displayed string back to its index and English form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Common.App.Resource;

namespace App.Resource
{
    public partial class CommonText : TextInstanceBase, INotifyPropertyChanged, ITextResource
    {
        /// <summary>
        /// Holds the instance that ran the language setup. The constructor sets it, not the
        /// Instance getter, so whichever instance is built first, directly or through Instance,
        /// becomes the one returned.
        /// </summary>
        private static CommonText s_Instance = null;

        public static CommonText Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    // The constructor already stores the new object in s_Instance, so this
                    // assignment writes the same reference again.
                    s_Instance = new CommonText();
                }
                return s_Instance;
            }
        }

        /// <summary>
        /// Only the first construction reads the culture and calls Init. Any later instance, such
        /// as one made with new CommonText() after Instance was read, skips setup and shares the
        /// static table already chosen.
        /// </summary>
        public CommonText()
        {
            if (s_Instance == null)
            {
                // The two-letter code is upper-cased here. For example, a German UI culture
                // "de-DE" gives "DE", which matches an Init switch key directly.
                string lang = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToUpper();
                // Init keys the Chinese and Norwegian Bokmål tables by region ("ZH-CN", "ZH-TW",
                // "NB-NO"), so for these two the full culture name is used instead: "zh-TW"
                // becomes "ZH-TW". A name with no matching case, such as "zh-HK" giving "ZH-HK",
                // falls through to English.
                if (lang == "ZH"
                    || lang == "NB")
                {
                    lang = System.Threading.Thread.CurrentThread.CurrentUICulture.ToString().ToUpper();
                }
                Init(lang);

                // Marks setup as done, so the guard above fails for every instance constructed
                // after this one.
                s_Instance = this;
            }
        }

        /// <summary>
        /// Reverse lookup. It scans the current table from index 0 and returns the first entry of
        /// equal length that matches a_Text at position 0 under a case-insensitive current-culture
        /// comparison, or -1 if none does. With duplicate entries the lowest index wins, and a null
        /// a_Text throws at a_Text.Length. Example: with the German table loaded, passing the text
        /// that Yes returns gives 72, and GetEnglishText(72) then gives the English entry at that
        /// index.
        /// </summary>
        public int FindByText(string a_Text)
        {
            // This is a linear scan over the whole current table, and it throws if no table has
            // been selected yet.
            for (int ii = 0; ii < s_CurrentLangArray.Length; ii++)
            {
                string t = s_CurrentLangArray[ii];
                // The length test rejects an a_Text that only begins an entry. "Yes" against
                // "Yesterday" has IndexOf 0 but a different length, so it does not match.
                if (t.Length == a_Text.Length
                    && t.IndexOf(a_Text, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return ii;
            }
            // -1 is the only not-found signal. Passing it on to GetByIndex or GetEnglishText
            // throws IndexOutOfRangeException.
            return -1;
        }

        /// <summary>
        /// Reads LanguageEN whatever the current language is, so an index found in any table maps
        /// back to its English text. The index must lie within LanguageEN or an
        /// IndexOutOfRangeException is thrown.
        /// </summary>
        public string GetEnglishText(int a_Index)
        {
            return CommonText.LanguageEN[a_Index];
        }

        /// <summary>
        /// Uses the same index space as the named properties: GetByIndex(74) returns what OK
        /// returns.
        /// </summary>
        public string GetByIndex(int a_Index)
        {
            return s_CurrentLangArray[a_Index];
        }

        /// <summary>
        /// The current table. Init repoints it at one of the LanguageXX arrays by reference.
        /// Because it is static, switching language changes the text of every instance and every
        /// named property at once.
        /// </summary>
        static string[] s_CurrentLangArray = null;
        /// <summary>
        /// Starts null until the first Init. It then holds the code exactly as passed to Init,
        /// except that an unknown code is replaced with "EN".
        /// </summary>
        static string s_CurrentLanguageCode;
        public string CurrentLanguageCode
        {
            get
            {
                // The case depends on the caller: "DE" after starting in a German culture, but
                // "de" after SetLanguage("de").
                return s_CurrentLanguageCode;
            }
        }

        /// <summary>
        /// Raised by SetLanguage after the table has been switched, with the requested code as its
        /// argument.
        /// </summary>
        public static event LanguageChange OnLanguageChange;

        /// <summary>
        /// Ignores null or empty codes, and codes equal to the current one ignoring case. Otherwise
        /// Init runs and OnLanguageChange fires with a_LanguageCode as given, even when Init fell
        /// back to English: after SetLanguage("xx") the stored code is "EN" but handlers receive
        /// "xx". A second SetLanguage("xx") compares "EN" with "XX", so Init and the event run
        /// again. PropertyChanged is not raised here; PropertyChangeNotifyAll does that.
        /// </summary>
        public void SetLanguage(string a_LanguageCode)
        {
            // CurrentLanguageCode is dereferenced here, so this relies on Init having stored a
            // code already, which the first constructor does.
            if (!string.IsNullOrEmpty(a_LanguageCode)
                && CurrentLanguageCode.ToUpper() != a_LanguageCode.ToUpper()
                )
            {
                Init(a_LanguageCode);
                // The event is raised only after Init, so handlers that read any named property
                // already see the new table.
                if (OnLanguageChange != null)
                {
                    OnLanguageChange(a_LanguageCode);
                }
            }
        }

        /// <summary>
        /// The names that PropertyChangeNotifyAll passes to PropertyChanged. Only the keys are read
        /// in this code, and their sorted order decides the notification order.
        /// </summary>
        public static SortedDictionary<string, int> Keys = new SortedDictionary<string, int>();
        /// <summary>
        /// Per-language tables, all null here. Init only copies references, so a table must hold an
        /// array before it is selected; otherwise every property getter throws
        /// NullReferenceException. Every table must keep the same entry order, because an index
        /// means the same message in each language.
        /// </summary>
        public static string[] LanguageAR = null;
        public static string[] LanguageBG = null;
        public static string[] LanguageCS = null;
        public static string[] LanguageDA = null;
        public static string[] LanguageNL = null;
        public static string[] LanguageEN = null;
        public static string[] LanguageFI = null;
        public static string[] LanguageFR = null;
        public static string[] LanguageDE = null;
        public static string[] LanguageEL = null;
        public static string[] LanguageHI = null;
        public static string[] LanguageHU = null;
        public static string[] LanguageID = null;
        public static string[] LanguageIT = null;
        public static string[] LanguageJA = null;
        public static string[] LanguageKO = null;
        public static string[] LanguageMS = null;
        public static string[] LanguageNB_NO = null;
        public static string[] LanguagePL = null;
        public static string[] LanguagePT = null;
        public static string[] LanguageRO = null;
        public static string[] LanguageRU = null;
        public static string[] LanguageSK = null;
        public static string[] LanguageES = null;
        public static string[] LanguageSV = null;
        public static string[] LanguageTH = null;
        public static string[] LanguageTR = null;
        public static string[] LanguageUK = null;
        public static string[] LanguageVI = null;
        public static string[] LanguageZH_CN = null;
        public static string[] LanguageZH_TW = null;
        /// <summary>
        /// Points s_CurrentLangArray at the table for a_Language, matched without regard to case.
        /// Any code not listed, including a Chinese or Norwegian code without a listed region,
        /// selects English and stores "EN". A null a_Language throws at ToUpperInvariant.
        /// </summary>
        void Init(string a_Language)
        {
            // This early exit compares ordinally and with case: "de" after "DE" is not equal, so
            // Init runs again and reassigns the same table.
            if (s_CurrentLanguageCode == a_Language)
                return;

            // The code is stored before the switch so the default branch can overwrite it with
            // "EN". The listed cases keep the caller's spelling.
            s_CurrentLanguageCode = a_Language;

            // Invariant upper-casing makes the switch keys match under any current culture. In a
            // Turkish culture, culture-sensitive upper-casing of "id" gives a dotted capital I,
            // which would miss the "ID" case.
            switch (a_Language.ToUpperInvariant())
            {
                // Any code without its own case lands here. This includes a bare "ZH" or "NB" and
                // region names other than the three listed; for example, SetLanguage("de-AT")
                // selects English, not German.
                default:
                    // Storing "EN" makes CurrentLanguageCode report the table actually loaded, so
                    // a later SetLanguage("en") is seen as no change.
                    s_CurrentLangArray = LanguageEN;
                    s_CurrentLanguageCode = "EN";
                    break;
                case "EN":
                    s_CurrentLangArray = LanguageEN;
                    break;
                case "DE":
                    s_CurrentLangArray = LanguageDE;
                    break;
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
        /// Each named property is a static view of one fixed index in the current table. It reads
        /// s_CurrentLangArray on every call, with no caching, so after a language switch it returns
        /// the new text. Index 0 is the first entry of each table.
        /// </summary>
        public static string AboutTitle
        {
            get
            {
                return s_CurrentLangArray[0];
            }
        }
        public static string AboutTrialVersion
        {
            get
            {
                return s_CurrentLangArray[1];
            }
        }
        public static string AboutCheckAdFree
        {
            get
            {
                return s_CurrentLangArray[2];
            }
        }
        public static string AboutBuyFull
        {
            get
            {
                return s_CurrentLangArray[3];
            }
        }
        public static string AboutUpdate
        {
            get
            {
                return s_CurrentLangArray[4];
            }
        }
        public static string AboutRateApp
        {
            get
            {
                return s_CurrentLangArray[5];
            }
        }
        public static string AboutDownloadOtherApps
        {
            get
            {
                return s_CurrentLangArray[6];
            }
        }
        public static string AboutFeedback
        {
            get
            {
                return s_CurrentLangArray[7];
            }
        }
        public static string AboutNoAds
        {
            get
            {
                return s_CurrentLangArray[8];
            }
        }
        public static string AboutNoAdsMessage
        {
            get
            {
                return s_CurrentLangArray[9];
            }
        }
        public static string AboutNoAdsStoreTitle
        {
            get
            {
                return s_CurrentLangArray[10];
            }
        }
        public static string AboutNoAdsStoreInfo
        {
            get
            {
                return s_CurrentLangArray[11];
            }
        }
        public static string AboutNewIn
        {
            get
            {
                return s_CurrentLangArray[12];
            }
        }
        public static string AboutNoAdsVersion
        {
            get
            {
                return s_CurrentLangArray[13];
            }
        }
        public static string FeedbackHead
        {
            get
            {
                return s_CurrentLangArray[14];
            }
        }
        public static string FeedbackHint
        {
            get
            {
                return s_CurrentLangArray[15];
            }
        }
        public static string FeedbackSend
        {
            get
            {
                return s_CurrentLangArray[16];
            }
        }
        public static string FeedbackChoose
        {
            get
            {
                return s_CurrentLangArray[17];
            }
        }
        public static string FeedbackChooseText
        {
            get
            {
                return s_CurrentLangArray[18];
            }
        }
        public static string FeedbackSendAnonymous
        {
            get
            {
                return s_CurrentLangArray[19];
            }
        }
        public static string FeedbackSendEmail
        {
            get
            {
                return s_CurrentLangArray[20];
            }
        }
        public static string FeedbackThanks
        {
            get
            {
                return s_CurrentLangArray[21];
            }
        }
        public static string FeedbackSendFail
        {
            get
            {
                return s_CurrentLangArray[22];
            }
        }
        public static string Settings
        {
            get
            {
                return s_CurrentLangArray[23];
            }
        }
        public static string SettingsRunUnderLock
        {
            get
            {
                return s_CurrentLangArray[24];
            }
        }
        public static string SettingsNoScreenTimeout
        {
            get
            {
                return s_CurrentLangArray[25];
            }
        }
        public static string SettingsScreenshotOn
        {
            get
            {
                return s_CurrentLangArray[26];
            }
        }
        public static string SettingsScreenshotEmail
        {
            get
            {
                return s_CurrentLangArray[27];
            }
        }
        public static string SettingsScreenshotMsg
        {
            get
            {
                return s_CurrentLangArray[28];
            }
        }
        public static string SettingsScreenshot
        {
            get
            {
                return s_CurrentLangArray[29];
            }
        }
        public static string SettingsScreenshotAttach
        {
            get
            {
                return s_CurrentLangArray[30];
            }
        }
        public static string SettingsScreenshotTaken
        {
            get
            {
                return s_CurrentLangArray[31];
            }
        }
        public static string SettingsLanguageAsDefault
        {
            get
            {
                return s_CurrentLangArray[32];
            }
        }
        public static string SettingsUnderLockChange
        {
            get
            {
                return s_CurrentLangArray[33];
            }
        }
        public static string SettingsLanguageSelect
        {
            get
            {
                return s_CurrentLangArray[34];
            }
        }
        public static string SettingsSystemTrayVisible
        {
            get
            {
                return s_CurrentLangArray[35];
            }
        }
        public static string SettingsTitleVisible
        {
            get
            {
                return s_CurrentLangArray[36];
            }
        }
        public static string SettingsCreateStartIcon
        {
            get
            {
                return s_CurrentLangArray[37];
            }
        }
        public static string SettingsCreateStartHint
        {
            get
            {
                return s_CurrentLangArray[38];
            }
        }
        public static string IconManagerTitle
        {
            get
            {
                return s_CurrentLangArray[39];
            }
        }
        public static string IconManagerPin2Start
        {
            get
            {
                return s_CurrentLangArray[40];
            }
        }
        public static string IconManagerTextInImage
        {
            get
            {
                return s_CurrentLangArray[41];
            }
        }
        public static string IconManagerTextInImgHint
        {
            get
            {
                return s_CurrentLangArray[42];
            }
        }
        public static string IconManagerPopup
        {
            get
            {
                return s_CurrentLangArray[43];
            }
        }
        public static string AppErrorNote
        {
            get
            {
                return s_CurrentLangArray[44];
            }
        }
        public static string AppErrorMessage
        {
            get
            {
                return s_CurrentLangArray[45];
            }
        }
        public static string AppUsingTrial
        {
            get
            {
                return s_CurrentLangArray[46];
            }
        }
        public static string AppFreeAvailable
        {
            get
            {
                return s_CurrentLangArray[47];
            }
        }
        public static string AppPleaseBuyFull
        {
            get
            {
                return s_CurrentLangArray[48];
            }
        }
        public static string AppTrialReminderHead
        {
            get
            {
                return s_CurrentLangArray[49];
            }
        }
        public static string AppTrialExpired
        {
            get
            {
                return s_CurrentLangArray[50];
            }
        }
        public static string AppTrialExpiredHead
        {
            get
            {
                return s_CurrentLangArray[51];
            }
        }
        public static string AppTrialDownloadFull
        {
            get
            {
                return s_CurrentLangArray[52];
            }
        }
        public static string AppTrialDownloadFree
        {
            get
            {
                return s_CurrentLangArray[53];
            }
        }
        public static string AppUpdateInfoHead
        {
            get
            {
                return s_CurrentLangArray[54];
            }
        }
        public static string AppUpdateInfoBody
        {
            get
            {
                return s_CurrentLangArray[55];
            }
        }
        public static string AppUpdateVersionThis
        {
            get
            {
                return s_CurrentLangArray[56];
            }
        }
        public static string AppUpdateVersionAvail
        {
            get
            {
                return s_CurrentLangArray[57];
            }
        }
        public static string AppTrialInfo
        {
            get
            {
                return s_CurrentLangArray[58];
            }
        }
        public static string AppTrialStart
        {
            get
            {
                return s_CurrentLangArray[59];
            }
        }
        public static string AppTrialDays
        {
            get
            {
                return s_CurrentLangArray[60];
            }
        }
        public static string AppRatingRemind
        {
            get
            {
                return s_CurrentLangArray[61];
            }
        }
        public static string AppOtherAppsRemind
        {
            get
            {
                return s_CurrentLangArray[62];
            }
        }
        public static string AppFullVersionRemind
        {
            get
            {
                return s_CurrentLangArray[63];
            }
        }
        public static string AppAdCloseTitle
        {
            get
            {
                return s_CurrentLangArray[64];
            }
        }
        public static string AppAdCloseText
        {
            get
            {
                return s_CurrentLangArray[65];
            }
        }
        public static string AppAdCloseBuyFull
        {
            get
            {
                return s_CurrentLangArray[66];
            }
        }
        public static string AppAdCloseRemoveAd
        {
            get
            {
                return s_CurrentLangArray[67];
            }
        }
        public static string AppPriceDropMessage
        {
            get
            {
                return s_CurrentLangArray[68];
            }
        }
        public static string EmailEnterOrSelect
        {
            get
            {
                return s_CurrentLangArray[69];
            }
        }
        public static string MessageNotAgain
        {
            get
            {
                return s_CurrentLangArray[70];
            }
        }
        public static string Language
        {
            get
            {
                return s_CurrentLangArray[71];
            }
        }
        public static string Yes
        {
            get
            {
                return s_CurrentLangArray[72];
            }
        }
        public static string No
        {
            get
            {
                return s_CurrentLangArray[73];
            }
        }
        public static string OK
        {
            get
            {
                return s_CurrentLangArray[74];
            }
        }
        public static string Back
        {
            get
            {
                return s_CurrentLangArray[75];
            }
        }
        public static string Cancel
        {
            get
            {
                return s_CurrentLangArray[76];
            }
        }
        public static string ThankYou
        {
            get
            {
                return s_CurrentLangArray[77];
            }
        }
        public static string Warning
        {
            get
            {
                return s_CurrentLangArray[78];
            }
        }
        public static string Confirm
        {
            get
            {
                return s_CurrentLangArray[79];
            }
        }
        public static string Notice
        {
            get
            {
                return s_CurrentLangArray[80];
            }
        }
        public static string Notification
        {
            get
            {
                return s_CurrentLangArray[81];
            }
        }
        public static string ConfirmPlease
        {
            get
            {
                return s_CurrentLangArray[82];
            }
        }
        public static string Attention
        {
            get
            {
                return s_CurrentLangArray[83];
            }
        }
        public static string Reminder
        {
            get
            {
                return s_CurrentLangArray[84];
            }
        }
        public static string Important
        {
            get
            {
                return s_CurrentLangArray[85];
            }
        }
        public static string Error
        {
            get
            {
                return s_CurrentLangArray[86];
            }
        }
        public static string MessageOnlyFull
        {
            get
            {
                return s_CurrentLangArray[87];
            }
        }
        public static string MoreInPro
        {
            get
            {
                return s_CurrentLangArray[88];
            }
        }
        /// <summary>
        /// Indices 89 to 118 follow the order of the Init switch cases from EN through UK, and HI
        /// sits apart at 125. Inserting an entry here would shift every later property, so new text
        /// belongs at the end of each table.
        /// </summary>
        public static string Language_EN
        {
            get
            {
                return s_CurrentLangArray[89];
            }
        }
        public static string Language_DE
        {
            get
            {
                return s_CurrentLangArray[90];
            }
        }
        public static string Language_ZH_CN
        {
            get
            {
                return s_CurrentLangArray[91];
            }
        }
        public static string Language_ZH_TW
        {
            get
            {
                return s_CurrentLangArray[92];
            }
        }
        public static string Language_CS
        {
            get
            {
                return s_CurrentLangArray[93];
            }
        }
        public static string Language_DA
        {
            get
            {
                return s_CurrentLangArray[94];
            }
        }
        public static string Language_NL
        {
            get
            {
                return s_CurrentLangArray[95];
            }
        }
        public static string Language_FI
        {
            get
            {
                return s_CurrentLangArray[96];
            }
        }
        public static string Language_FR
        {
            get
            {
                return s_CurrentLangArray[97];
            }
        }
        public static string Language_EL
        {
            get
            {
                return s_CurrentLangArray[98];
            }
        }
        public static string Language_HU
        {
            get
            {
                return s_CurrentLangArray[99];
            }
        }
        public static string Language_ID
        {
            get
            {
                return s_CurrentLangArray[100];
            }
        }
        public static string Language_IT
        {
            get
            {
                return s_CurrentLangArray[101];
            }
        }
        public static string Language_JA
        {
            get
            {
                return s_CurrentLangArray[102];
            }
        }
        public static string Language_KO
        {
            get
            {
                return s_CurrentLangArray[103];
            }
        }
        public static string Language_MS
        {
            get
            {
                return s_CurrentLangArray[104];
            }
        }
        public static string Language_NB_NO
        {
            get
            {
                return s_CurrentLangArray[105];
            }
        }
        public static string Language_PL
        {
            get
            {
                return s_CurrentLangArray[106];
            }
        }
        public static string Language_PT
        {
            get
            {
                return s_CurrentLangArray[107];
            }
        }
        public static string Language_RU
        {
            get
            {
                return s_CurrentLangArray[108];
            }
        }
        public static string Language_ES
        {
            get
            {
                return s_CurrentLangArray[109];
            }
        }
        public static string Language_SV
        {
            get
            {
                return s_CurrentLangArray[110];
            }
        }
        public static string Language_TH
        {
            get
            {
                return s_CurrentLangArray[111];
            }
        }
        public static string Language_AR
        {
            get
            {
                return s_CurrentLangArray[112];
            }
        }
        public static string Language_TR
        {
            get
            {
                return s_CurrentLangArray[113];
            }
        }
        public static string Language_VI
        {
            get
            {
                return s_CurrentLangArray[114];
            }
        }
        public static string Language_RO
        {
            get
            {
                return s_CurrentLangArray[115];
            }
        }
        public static string Language_SK
        {
            get
            {
                return s_CurrentLangArray[116];
            }
        }
        public static string Language_BG
        {
            get
            {
                return s_CurrentLangArray[117];
            }
        }
        public static string Language_UK
        {
            get
            {
                return s_CurrentLangArray[118];
            }
        }
        public static string InternetChecking
        {
            get
            {
                return s_CurrentLangArray[119];
            }
        }
        public static string InternetOffline
        {
            get
            {
                return s_CurrentLangArray[120];
            }
        }
        public static string Internet2GOnlyWarn
        {
            get
            {
                return s_CurrentLangArray[121];
            }
        }
        public static string InternetMobileWarn
        {
            get
            {
                return s_CurrentLangArray[122];
            }
        }
        public static string SettingsAllowLogs
        {
            get
            {
                return s_CurrentLangArray[123];
            }
        }
        public static string AboutImproveTranslation
        {
            get
            {
                return s_CurrentLangArray[124];
            }
        }
        /// <summary>
        /// This entry is at index 125, after the entries at 119 to 124, not next to the other
        /// Language_ entries at 89 to 118. Every table must keep it at 125.
        /// </summary>
        public static string Language_HI
        {
            get
            {
                return s_CurrentLangArray[125];
            }
        }
        public static string TranslationTitle
        {
            get
            {
                return s_CurrentLangArray[126];
            }
        }
        public static string TranslationNote
        {
            get
            {
                return s_CurrentLangArray[127];
            }
        }
        public static string TranslationOptions
        {
            get
            {
                return s_CurrentLangArray[128];
            }
        }
        public static string TranslationCheckbox
        {
            get
            {
                return s_CurrentLangArray[129];
            }
        }
        public static string TranslationCheckboxInfo
        {
            get
            {
                return s_CurrentLangArray[130];
            }
        }
        public static string TranslationButtonList
        {
            get
            {
                return s_CurrentLangArray[131];
            }
        }
        public static string TranslationEmailSuccess
        {
            get
            {
                return s_CurrentLangArray[132];
            }
        }
        public static string TranslationEmailError
        {
            get
            {
                return s_CurrentLangArray[133];
            }
        }
        public static string TranslationUseOwn
        {
            get
            {
                return s_CurrentLangArray[134];
            }
        }
        public static string AboutUnlock
        {
            get
            {
                return s_CurrentLangArray[135];
            }
        }
        public static string AboutFacebook
        {
            get
            {
                return s_CurrentLangArray[136];
            }
        }
        public static string EnterUnlockCodeTitle
        {
            get
            {
                return s_CurrentLangArray[137];
            }
        }
        public static string EnterUnlockCodeMessage
        {
            get
            {
                return s_CurrentLangArray[138];
            }
        }
        public static string EnterUnlockCodeFeedback
        {
            get
            {
                return s_CurrentLangArray[139];
            }
        }
        public static string EnterUnlockCodeTranslation
        {
            get
            {
                return s_CurrentLangArray[140];
            }
        }
        /// <summary>
        /// 141 is the highest index any property reads, so each LanguageXX table needs at least 142
        /// entries. A new string would take index 142 in every table.
        /// </summary>
        public static string EnterUnlockCode
        {
            get
            {
                return s_CurrentLangArray[141];
            }
        }



        /// <summary>
        /// The backing delegate is static while the event is declared per instance. Subscribing
        /// through any CommonText instance adds to one shared list, and OnPropertyChanged on any
        /// instance notifies every subscriber.
        /// </summary>
        private static event PropertyChangedEventHandler s_PropertyChanged;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { s_PropertyChanged += value; }
            remove { s_PropertyChanged -= value; }
        }

        /// <summary>
        /// When no handler is attached, nothing is scheduled. Otherwise the raise is wrapped in a
        /// lambda handed to Framework.Lib.InvokeOnUiThreadWithBlock, and the event args are built
        /// inside that lambda with this instance as sender.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (s_PropertyChanged != null)
            {
                Framework.Lib.InvokeOnUiThreadWithBlock(() =>
                {
                    s_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                });
            }
        }

        /// <summary>
        /// Raises PropertyChanged once per name in Keys, in sorted key order; with Keys empty
        /// nothing is raised. Since each named property reads the current table on every call,
        /// listeners that re-read a property after this call get the text of the language selected
        /// last.
        /// </summary>
        public void PropertyChangeNotifyAll()
        {
            foreach (var k in Keys)
            {
                OnPropertyChanged(k.Key);
            }
        }
    }
}
