namespace Framework.Extension
{
    /// <summary>
    /// Which characters NumberExtension.GetRandomString draws from.
    /// </summary>
    public enum RandomStringType
    {
        LowerCaseLettersOnly,
        UpperCaseLettersOnly,
        NumbersOnly
    }
}
