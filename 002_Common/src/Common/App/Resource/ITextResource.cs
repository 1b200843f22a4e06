/*
 * Declares a language-change callback and a contract for setting the language and mapping texts to
 * indices.
 */
using System;

namespace Common.App.Resource
{
    public delegate void LanguageChange(String a_Language);
    public interface ITextResource
    {
        void SetLanguage(String a_LanguageCode);
        int FindByText(String a_Text);
        String GetEnglishText(int a_Index);
    }
}
