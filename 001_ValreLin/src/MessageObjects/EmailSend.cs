/*
 * Email send request carried in CallRequest.EmailSend; addresses and attachments are lists that
 * start null until assigned.
 */
using System.Collections.Generic;

namespace ValreLin.MessageObjects
{
    internal class EmailSend
    {
        public string ServiceName { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public List<string> ToEmails { get; set; }
        public List<string> CcEmails { get; set; }
        public List<string> BccEmails { get; set; }
        public List<string> AttachmentsBase64 { get; set; }
        public List<string> AttachmentNames { get; set; }
    }
}
