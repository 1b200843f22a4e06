/*
 * Holds the same email fields as EmailSendRequest (service name, subject, body, and the to, cc and
 * bcc lists), but has no attachment list.
 */
using System.Collections.Generic;

namespace ValreLin.Client
{
    public class ScreenshotEmailSendRequest
    {
        #region Props
        public string ServiceName { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public List<string> ToEmails { get; set; }
        public List<string> CcEmails { get; set; }
        public List<string> BccEmails { get; set; }
        #endregion



    }
}
