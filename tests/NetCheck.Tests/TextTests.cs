/*
 * Exercises the shared CommonText and AppText tables: switching language, finding an index by its
 * displayed text, falling back on unknown codes, looking up by key, mapping codes to names and
 * cultures, and raising change notifications. Every test switches through Use, which sets both
 * tables together, and xUnit disposes each test's instance so Dispose returns to English before
 * the next test. The "Device" collection keeps these tests from running alongside others in that
 * collection, which matters because the language is static.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using App.Resource;
using Common.App.Resource;
using Framework;
using Xunit;

namespace NetCheck.Tests
{
    /// <summary>
    /// The language is static and shared with the booted app, so these tests switch it on the UI
    /// thread as the language picker does, and each ends in English.
    /// </summary>
    [Collection("Device")]
    public class TextTests : IDisposable
    {
        /// <summary>
        /// Sets CommonText before AppText inside one InvokeOnUiThreadWithBlock call; the assertions
        /// after each Use read the new language right away, so they rely on that call having
        /// finished.
        /// </summary>
        static void Use(string a_Code)
        {
            Lib.InvokeOnUiThreadWithBlock(() =>
            {
                CommonText.Instance.SetLanguage(a_Code);
                AppText.Instance.SetLanguage(a_Code);
            });
        }

        /// <summary>
        /// Runs even when a test fails, so a failed assertion never leaves a later test in another
        /// language.
        /// </summary>
        public void Dispose()
        {
            Use("EN");
        }

        [Fact]
        public void FindByTextGivesTheIndexOfTheEnglishText()
        {
            Use("DE");

            // The index from FindByText belongs to the current (German) table, and GetEnglishText
            // reads the same index in English, so indexes line up across languages.
            Assert.Equal("Settings", CommonText.Instance.GetEnglishText(CommonText.Instance.FindByText("einstellungen")));
            Assert.Equal("Rescan", AppText.Instance.GetEnglishText(AppText.Instance.FindByText("Erneut prüfen")));
            // Only a whole text matches, not a prefix.
            Assert.Equal(-1, AppText.Instance.FindByText("Erneut"));
        }

        [Fact]
        public void EveryLanguageSelectsItsOwnTranslatedTable()
        {
            // Skip(1) leaves out the first listed code; each remaining code must replace both
            // sample texts.
            foreach (string l_Code in CommonText.Instance.LanguageCodes.Skip(1))
            {
                Use(l_Code);

                Assert.Equal(l_Code, CommonText.Instance.CurrentLanguageCode);
                Assert.NotEqual("Settings", CommonText.Settings);
                Assert.NotEqual("Rescan", AppText.StatusButtonRescan);
            }
        }

        [Fact]
        public void UnknownCodeFallsBackToEnglishAndReportsEn()
        {
            // Records the code each OnLanguageChange raise reports.
            var l_Raised = new List<string>();
            LanguageChange l_Handler = a_Code => l_Raised.Add(a_Code);
            CommonText.OnLanguageChange += l_Handler;
            Use("de");
            // The same code in other letters changes nothing.
            Use("DE");
            Use("XX");
            CommonText.OnLanguageChange -= l_Handler;

            // "de" is raised once and "DE" not at all, so codes compare without regard to case.
            // "XX" is still reported as passed, even though the tables settle on EN.
            Assert.Equal(new[] { "de", "XX" }, l_Raised);
            Assert.Equal("EN", CommonText.Instance.CurrentLanguageCode);
            Assert.Equal("EN", AppText.Instance.CurrentLanguageCode);
            Assert.Equal("Settings", CommonText.Settings);
            Assert.Equal("Rescan", AppText.StatusButtonRescan);
        }

        [Fact]
        public void GetByKeyFindsTheStaticTextOrOneInstanceProperty()
        {
            CommonText l_Text = CommonText.Instance;

            Assert.Equal("Settings", l_Text.GetByKey("Settings"));
            // No static text is named "CurrentLanguage", so the lookup falls through to the one
            // instance property whose name contains it.
            Assert.Equal("EN", l_Text.GetByKey("CurrentLanguage"));
            // Matches both CurrentLanguageCode and LanguageCodes.
            Assert.Throws<Exception>(() => l_Text.GetByKey("LanguageCode"));
            Assert.Throws<Exception>(() => l_Text.GetByKey("NoSuchText"));
        }

        [Fact]
        public void LanguageCodesMapToNamesAndCultures()
        {
            CommonText l_Text = CommonText.Instance;

            // Requires 31 different names across all codes, so no two codes share a name.
            Assert.Equal(31, l_Text.LanguageCodes.Select(l_Text.LanguageCode2Name).Distinct().Count());
            Assert.Equal("Norwegian (Bokmål)", l_Text.LanguageCode2Name("NB-NO"));
            // An unknown or lower-case code gives an empty string instead of throwing, so these
            // lookups are case-sensitive, unlike SetLanguage.
            Assert.Equal("", l_Text.LanguageCode2Name("de"));
            Assert.Equal("pt-BR", l_Text.LanguageCode2Culture("PT"));
            Assert.Equal("", l_Text.LanguageCode2Culture("de"));
        }

        [Fact]
        public void PropertyChangeNotifyAllRaisesEachKeyNamingItsText()
        {
            var l_Names = new List<string>();
            PropertyChangedEventHandler l_Handler = (a_Sender, a_Args) => l_Names.Add(a_Args.PropertyName);
            AppText.Instance.PropertyChanged += l_Handler;
            CommonText.Instance.PropertyChanged += l_Handler;
            AppText.Instance.PropertyChangeNotifyAll();
            CommonText.Instance.PropertyChangeNotifyAll();
            AppText.Instance.PropertyChanged -= l_Handler;
            CommonText.Instance.PropertyChanged -= l_Handler;

            // One raise per key, 143 in AppText and 142 in CommonText.
            Assert.Equal(143 + 142, l_Names.Count);
            Assert.Equal(AppText.Keys.Keys.Concat(CommonText.Keys.Keys), l_Names);
            // Each key's value is a table index, and the static property named by the key must
            // read that same entry.
            Assert.All(AppText.Keys, a_Key => Assert.Equal(typeof(AppText).GetProperty(a_Key.Key).GetValue(null), AppText.Instance.GetByIndex(a_Key.Value)));
            Assert.All(CommonText.Keys, a_Key => Assert.Equal(typeof(CommonText).GetProperty(a_Key.Key).GetValue(null), CommonText.Instance.GetByIndex(a_Key.Value)));
        }
    }
}
