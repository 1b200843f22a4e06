/*
 * Carries one email attachment as raw file bytes, together with the file name that goes with them.
 */
namespace ValreLin.Client
{
    /// <summary>
    /// Add to EmailSendRequest
    /// </summary>
    public class EmailSendAttachment
    {
        #region Props
        public byte[] FileData { get; set; }
        public string FileName { get; set; }
        #endregion
    }
}
