/*
 * Plain data holder for an outgoing email: a service name, subject and body, three recipient lists
 * (to, cc and bcc) and an attachment list, all settable and none checked here.
 */
using System.Collections.Generic;

namespace ValreLin.Client
{
    public class EmailSendRequest
    {
        #region Props
        public string ServiceName { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public List<string> ToEmails { get; set; }
        public List<string> CcEmails { get; set; }
        public List<string> BccEmails { get; set; }
        public List<EmailSendAttachment> Attachments { get; set; }
        #endregion
    }
}
