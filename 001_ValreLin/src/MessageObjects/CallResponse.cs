/*
 * Response message shaped for DataContract serialization, with System.Runtime.Serialization.Json
 * in scope for JSON. Every member uses EmitDefaultValue = false, so null strings, null lists, a
 * null date, false flags and a zero CodeType are left out of written output. When reading, a
 * missing member keeps that same default, so absence and default look alike. ConfigItem and
 * GlobalDataItem are the list element types, and ConfigItem adds a CommitTicket that
 * GlobalDataItem lacks.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using ValreLin.MessageObjects;
using Framework.Extension;

namespace ValreLin.MessageObjects
{
    [DataContract]
    internal class CallResponse
    {
        [DataMember(EmitDefaultValue = false)]
        public string ShowUpdateHintMinVersion { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string OwIp { get; set; }

        /// <summary>
        /// Nullable, so an omitted date reads as null rather than DateTime.MinValue.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public DateTime? TimeTrialFirstInstallDateUtc { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string OwIpDnsLookup { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string VersionUpdate { get; set; }

        /// <summary>
        /// With EmitDefaultValue off, false is never written, so a reader cannot tell false from a
        /// missing value.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool EmailSendTry { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool EmailSendSuccess { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string EmailSendDetail { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public List<ConfigItem> AppDataItems { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string AppDataFromKey { get; set; }
        
        [DataMember(EmitDefaultValue = false)]
        public List<GlobalDataItem> GlobalDataItems { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool SalesPromotion { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string UnlockCode { get; set; }

        /// <summary>
        /// A zero CodeType is omitted like any other default.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int CodeType { get; set; }
    }

    /// <summary>
    /// Unlike GlobalDataItem, each item carries a CommitTicket alongside its key and value.
    /// </summary>
    [DataContract]
    internal class ConfigItem
    {
        [DataMember(EmitDefaultValue = false)]
        public string Key { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Value { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string CommitTicket { get; set; }
    }

    [DataContract]
    internal class GlobalDataItem
    {
        [DataMember(EmitDefaultValue = false)]
        public string Key { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Value { get; set; }
    }
}
