/*
 * Serializes a CallRequest into one flat byte array of tagged records built with the Extension
 * helpers: a two-character qualifier, the value, then a 0 end byte. True flags are written as a
 * qualifier with no value, and false ones are not written at all. Numbers, ticks and enum ordinals
 * become invariant-culture decimal strings. Empty strings, zero enums, zero HResults, null
 * sub-objects and empty lists are left out. Records follow a fixed order: flags, core app and
 * device identity, then the optional platform, device, key, network, exception and email sections,
 * and last the app data key.
 */
using System.Collections.Generic;
using System.Globalization;
using Framework.Extension;
using ValreLin.MessageObjects;

namespace ValreLin.Internal
{
    internal class RequestEncoder
    {
        #region Fields...

        /// <summary>
        /// Every qualifier below is two ASCII characters and all of them are distinct, so a
        /// record's value starts at its third byte and each key names exactly one field.
        /// </summary>
        private const string FirstStart = "fs";
        private const string FirstStartTimeUtc = "st";
        private const string AccountKey = "uk";
        private const string AppKey = "ap";
        private const string AppVersion = "av";
		private const string Platform = "pl";
		private const string Culture = "cu";
        private const string Language = "la";

        /// <summary>
        /// Date and time fields are sent as DateTime tick counts written in decimal.
        /// </summary>
        private const string LocalDateTimeUtc  =  "ti";
	    private const string IsTrial = "tr";
        private const string UsageTime = "ut";
        private const string DeviceUniqueId = "di";
        private const string UserUniqueId = "ui";
        private const string LaunchCount = "lc";
        private const string ActivateCount = "ac";
        private const string IsLowMemoryDevice = "lm";
        private const string ResponseEncryptionKey = "rk";

        private const string ResolutionWidth = "rw";
        private const string ResolutionHeight = "rh";
        private const string OwnDnsLookup = "dl"; 
        private const string GetTimeTrialFirstInstallDate = "gt"; 

        private const string OsVersion = "ov";
        private const string RuntimeVersion = "rv";       
        private const string DeviceFirmwareVersion = "fv";
        private const string DeviceHardwareVersion = "hv";
        private const string DeviceManufacturer = "dm";
        private const string DeviceName = "dn";
        private const string DeviceTotalMemoryMb = "tm";
        /// <summary>
        /// Like fs, tr, dl, gt and lm, this key is written as a bare flag with no value bytes.
        /// </summary>
        private const string IsKeyboardPresent ="kp"; // boolean, delim
        private const string ProcessorCount = "pc";
        private const string ProcessorArchitecture = "pa";

        private const string InternetSource = "is";
        private const string WifiBandwidth = "wb";
        private const string WifiName = "wn";
        private const string MobileBandwidth = "mb";
        private const string MobileInterfaceDescription = "md";
        private const string MobileInterfaceName = "mn";
        private const string MobileOperator = "mo";
        private const string MobileSubtype = "ms";

        /// <summary>
        /// Exception fields come in numbered groups whose 1, 2 and 3 suffixes match the numbered
        /// properties of the exception log, one group per exception slot.
        /// </summary>
        private const string AppSettingCommits = "sc";
        private const string AssemblyQualifiedName = "qn";
        private const string ActionsJson = "aj";
        private const string Message1 = "m1";
        private const string Message2 = "m2";
        private const string Message3 = "m3";
        private const string Stack1 = "s1";
        private const string Stack2 = "s2";
        private const string Stack3 = "s3";
        private const string Source1 = "o1";
        private const string Source2 = "o2";
        private const string Source3 = "o3";
        private const string Data1Json = "d1";
        private const string Data2Json = "d2";
        private const string Data3Json = "d3";
        private const string HelpLink1 = "l1";
        private const string HelpLink2 = "l2";
        private const string HelpLink3 = "l3";
        private const string HResult1 = "h1";
        private const string HResult2 = "h2";
        private const string HResult3 = "h3";

        /// <summary>
        /// Email keys; each list value is sent as a single string produced by SerializeJson.
        /// </summary>
        private const string EmailServiceName = "sn";
        private const string EmailSubject = "es";
        private const string EmailBody = "eb";
        private const string ToEmails = "te"; 
        private const string CcEmails = "ce";
        private const string BccEmails = "be";
        private const string EmailAttachmentsBase64 = "ea";
        private const string EmailAttachmentNames = "an";

        private const string AppDataKey = "dk";

        #endregion

        #region Create...

        /// <summary>
        /// Appends records in exactly the order written below. Ticks and counters are never empty,
        /// so their records appear in every request even when all optional sections are null.
        /// Example: LaunchCount 3 becomes the four bytes 'l', 'c', '3', 0.
        /// </summary>
        public static byte[] Create(CallRequest a_ServiceRequest)
        {
            var l_Bytes = new List<byte>();
           
            // Flag record: the qualifier plus the end byte, present only when the flag is true, so
            // absence stands for false.
            if (a_ServiceRequest.FirstStart)
            {
                l_Bytes.AddQualifier(FirstStart); //true booleans, no: endmark
                l_Bytes.EndMark();
            }

            if (a_ServiceRequest.IsTrial)
            {
                l_Bytes.AddQualifier(IsTrial); // true booleans, no: endmark
                l_Bytes.EndMark();
            }

            if (a_ServiceRequest.OwnIpReverseDnsLookup)
            {
                l_Bytes.AddQualifier(OwnDnsLookup); // true booleans, no: endmark
                l_Bytes.EndMark();
            }
            if (a_ServiceRequest.GetTimeTrialFirstInstallDate)
            {
                l_Bytes.AddQualifier(GetTimeTrialFirstInstallDate); // true booleans, no: endmark
                l_Bytes.EndMark();
            }


            // Decimal digit text contains no 0 byte, so the end mark stays unambiguous; even zero
            // ticks becomes "0" and is written.
            l_Bytes.AddStringWithEnd(FirstStartTimeUtc, a_ServiceRequest.FirstStartTimeUtc.Ticks.ToString(CultureInfo.InvariantCulture));
            // Account, app, version, platform, culture and language strings are dropped inside
            // AddStringWithEnd when they are null or empty.
            l_Bytes.AddStringWithEnd(AccountKey, a_ServiceRequest.AccountKey);
            l_Bytes.AddStringWithEnd(AppKey, a_ServiceRequest.AppKey);

            l_Bytes.AddStringWithEnd(AppVersion, a_ServiceRequest.AppVersion);
            l_Bytes.AddStringWithEnd(Platform, a_ServiceRequest.Platform);
            l_Bytes.AddStringWithEnd(Culture, a_ServiceRequest.Culture);
            l_Bytes.AddStringWithEnd(Language, a_ServiceRequest.Language);
            l_Bytes.AddStringWithEnd(LocalDateTimeUtc, a_ServiceRequest.LocalDateTimeUtc.Ticks.ToString(CultureInfo.InvariantCulture));
            // Example: a usage time of one second is 10,000,000 ticks and is written as
            // "ut10000000" followed by the end byte.
            l_Bytes.AddStringWithEnd(UsageTime, a_ServiceRequest.UsageTime.Ticks.ToString(CultureInfo.InvariantCulture));
            l_Bytes.AddStringWithEnd(DeviceUniqueId, a_ServiceRequest.DeviceUniqueId);
            l_Bytes.AddStringWithEnd(UserUniqueId, a_ServiceRequest.UserUniqueId);
            // Invariant culture keeps the digits free of group separators whatever the device
            // locale is, for example 1234 and not "1,234".
            l_Bytes.AddStringWithEnd(LaunchCount, a_ServiceRequest.LaunchCount.ToString(CultureInfo.InvariantCulture));
            l_Bytes.AddStringWithEnd(ActivateCount, a_ServiceRequest.ActivateCount.ToString(CultureInfo.InvariantCulture));
            l_Bytes.AddStringWithEnd(ResolutionWidth, a_ServiceRequest.ResolutionWidth.ToString(CultureInfo.InvariantCulture));
            l_Bytes.AddStringWithEnd(ResolutionHeight, a_ServiceRequest.ResolutionHeight.ToString(CultureInfo.InvariantCulture));

            // The outer check repeats the one inside AddStringWithEnd; the bytes produced are the
            // same either way.
            if (a_ServiceRequest.AppSettingCommits.IsNotNullOrEmpty())
            {
                l_Bytes.AddStringWithEnd(AppSettingCommits, a_ServiceRequest.AppSettingCommits);
            }

            // A null PlatformInfo writes nothing, so neither the os nor the runtime record
            // appears.
            if (a_ServiceRequest.PlatformInfo != null)
            {
                l_Bytes.AddStringWithEnd(OsVersion, a_ServiceRequest.PlatformInfo.OsVersion);
                l_Bytes.AddStringWithEnd(RuntimeVersion, a_ServiceRequest.PlatformInfo.RuntimeVersion);
            }

            if (a_ServiceRequest.DeviceInfo != null)
            {
                l_Bytes.AddStringWithEnd(DeviceFirmwareVersion,a_ServiceRequest.DeviceInfo.DeviceFirmwareVersion);
                l_Bytes.AddStringWithEnd(DeviceHardwareVersion, a_ServiceRequest.DeviceInfo.DeviceHardwareVersion);
                l_Bytes.AddStringWithEnd(DeviceManufacturer, a_ServiceRequest.DeviceInfo.DeviceManufacturer);
                l_Bytes.AddStringWithEnd(DeviceName, a_ServiceRequest.DeviceInfo.DeviceName);
                // Memory and processor count are written whenever DeviceInfo is present, even when
                // they are zero.
                l_Bytes.AddStringWithEnd(DeviceTotalMemoryMb, a_ServiceRequest.DeviceInfo.DeviceTotalMemoryMb.ToString(CultureInfo.InvariantCulture));
                l_Bytes.AddStringWithEnd(ProcessorCount, a_ServiceRequest.DeviceInfo.ProcessorCount.ToString(CultureInfo.InvariantCulture));
                
                // The enum goes out as its integer value; the member with value 0 is omitted, so
                // absence stands for 0.
                if ((int)a_ServiceRequest.DeviceInfo.ProcessorArchitecture != 0) //ordinal
                {
                    l_Bytes.AddStringWithEnd(ProcessorArchitecture, ((int)a_ServiceRequest.DeviceInfo.ProcessorArchitecture).ToString(CultureInfo.InvariantCulture));
                }

                // Same value-less flag form as the request flags at the top of the method.
                if (a_ServiceRequest.DeviceInfo.IsKeyboardPresent)
                {
                    l_Bytes.AddQualifier(IsKeyboardPresent); //true booleans, no: endmark
                    l_Bytes.EndMark();
                }
                if (a_ServiceRequest.DeviceInfo.IsLowMemoryDevice)
                {
                    l_Bytes.AddQualifier(IsLowMemoryDevice); // true booleans, no: endmark
                    l_Bytes.EndMark();
                }
            }

            // The only value in this method written as raw bytes rather than text; the outer check
            // repeats the one inside AddBytesWithEnd.
            if(a_ServiceRequest.ResponseEncryptionKey != null && a_ServiceRequest.ResponseEncryptionKey.Length > 0)
            {
                l_Bytes.AddBytesWithEnd(ResponseEncryptionKey, a_ServiceRequest.ResponseEncryptionKey);
            }

            // Every network value is optional: bandwidths are written only when positive, names
            // only when non-empty, and enum ordinals only when non-zero.
            if (a_ServiceRequest.NetworkInfo != null)
            {
                if ((int)a_ServiceRequest.NetworkInfo.InternetSource != 0) //ordinal
                {
                    l_Bytes.AddStringWithEnd(InternetSource, ((int)a_ServiceRequest.NetworkInfo.InternetSource).ToString(CultureInfo.InvariantCulture));
                }
                if (a_ServiceRequest.NetworkInfo.MobileBandwidthInKiloBit > 0)
                {
                    l_Bytes.AddStringWithEnd(MobileBandwidth, a_ServiceRequest.NetworkInfo.MobileBandwidthInKiloBit.ToString(CultureInfo.InvariantCulture));
                }
                if (a_ServiceRequest.NetworkInfo.WifiBandwidthInKiloBit > 0)
                {
                    l_Bytes.AddStringWithEnd(WifiBandwidth, a_ServiceRequest.NetworkInfo.WifiBandwidthInKiloBit.ToString(CultureInfo.InvariantCulture));
                }
                    
                if(a_ServiceRequest.NetworkInfo.MobileInterfaceDescription.IsNotNullOrEmpty())
                {
                    l_Bytes.AddStringWithEnd(MobileInterfaceDescription, a_ServiceRequest.NetworkInfo.MobileInterfaceDescription);
                }
                 if (a_ServiceRequest.NetworkInfo.MobileInterfaceName.IsNotNullOrEmpty())
                {
                    l_Bytes.AddStringWithEnd(MobileInterfaceName, a_ServiceRequest.NetworkInfo.MobileInterfaceName);
                }
                if (a_ServiceRequest.NetworkInfo.MobileOperator.IsNotNullOrEmpty())
                {
                    l_Bytes.AddStringWithEnd(MobileOperator, a_ServiceRequest.NetworkInfo.MobileOperator);
                }
                if (a_ServiceRequest.NetworkInfo.WifiName.IsNotNullOrEmpty())
                {
                    l_Bytes.AddStringWithEnd(WifiName, a_ServiceRequest.NetworkInfo.WifiName);
                }

                if ((int)a_ServiceRequest.NetworkInfo.MobileSubType != 0) //ordinal
                {
                    l_Bytes.AddStringWithEnd(MobileSubtype, ((int)a_ServiceRequest.NetworkInfo.MobileSubType).ToString(CultureInfo.InvariantCulture));
                }
            }
             
            // The qualified name, first message and first stack have no outer check here, but
            // AddStringWithEnd still drops them when they are empty; the other exception fields
            // are guarded explicitly.
            if (a_ServiceRequest.ExceptionLog != null)
            {
                l_Bytes.AddStringWithEnd(AssemblyQualifiedName, a_ServiceRequest.ExceptionLog.AssemblyQualifiedName);
                if (a_ServiceRequest.ExceptionLog.ActionsJson.IsNotNullOrEmpty())
                {
                    l_Bytes.AddStringWithEnd(ActionsJson, a_ServiceRequest.ExceptionLog.ActionsJson);
                }

                l_Bytes.AddStringWithEnd(Message1, a_ServiceRequest.ExceptionLog.Message1);
                l_Bytes.AddStringWithEnd(Stack1, a_ServiceRequest.ExceptionLog.Stack1);
                if (a_ServiceRequest.ExceptionLog.Source1.IsNotNullOrEmpty())
                {
                    l_Bytes.AddStringWithEnd(Source1, a_ServiceRequest.ExceptionLog.Source1);
                }
                if (a_ServiceRequest.ExceptionLog.Data1Json.IsNotNullOrEmpty())
                {
                    l_Bytes.AddStringWithEnd(Data1Json, a_ServiceRequest.ExceptionLog.Data1Json);
                }
                if (a_ServiceRequest.ExceptionLog.HelpLink1.IsNotNullOrEmpty())
                {
                    l_Bytes.AddStringWithEnd(HelpLink1, a_ServiceRequest.ExceptionLog.HelpLink1);
                }
                // A zero HResult is left out; a negative one such as -5 is written with its sign
                // as "-5".
                if (a_ServiceRequest.ExceptionLog.HResult1 != 0)
                {
                    l_Bytes.AddStringWithEnd(HResult1, a_ServiceRequest.ExceptionLog.HResult1.ToString(CultureInfo.InvariantCulture));
                }

                // The second and third slots are fully optional, so a log that holds one exception
                // writes no records with suffix 2 or 3.
                if (a_ServiceRequest.ExceptionLog.Message2.IsNotNullOrEmpty())
                {
                    l_Bytes.AddStringWithEnd(Message2, a_ServiceRequest.ExceptionLog.Message2);
                }
                if (a_ServiceRequest.ExceptionLog.Stack2.IsNotNullOrEmpty())
                {
                    l_Bytes.AddStringWithEnd(Stack2, a_ServiceRequest.ExceptionLog.Stack2);
                }
                if (a_ServiceRequest.ExceptionLog.Source2.IsNotNullOrEmpty())
                {
                    l_Bytes.AddStringWithEnd(Source2, a_ServiceRequest.ExceptionLog.Source2);
                }
                if (a_ServiceRequest.ExceptionLog.Data2Json.IsNotNullOrEmpty())
                {
                    l_Bytes.AddStringWithEnd(Data2Json, a_ServiceRequest.ExceptionLog.Data2Json);
                }
                if (a_ServiceRequest.ExceptionLog.HelpLink2.IsNotNullOrEmpty())
                {
                    l_Bytes.AddStringWithEnd(HelpLink2, a_ServiceRequest.ExceptionLog.HelpLink2);
                }
                if (a_ServiceRequest.ExceptionLog.HResult2 != 0)
                {
                    l_Bytes.AddStringWithEnd(HResult2, a_ServiceRequest.ExceptionLog.HResult2.ToString(CultureInfo.InvariantCulture));
                }


                if (a_ServiceRequest.ExceptionLog.Message3.IsNotNullOrEmpty())
                {
                    l_Bytes.AddStringWithEnd(Message3, a_ServiceRequest.ExceptionLog.Message3);
                }
                if (a_ServiceRequest.ExceptionLog.Stack3.IsNotNullOrEmpty())
                {
                    l_Bytes.AddStringWithEnd(Stack3, a_ServiceRequest.ExceptionLog.Stack3);
                }
                if (a_ServiceRequest.ExceptionLog.Source3.IsNotNullOrEmpty())
                {
                    l_Bytes.AddStringWithEnd(Source3, a_ServiceRequest.ExceptionLog.Source3);
                }
                if (a_ServiceRequest.ExceptionLog.Data3Json.IsNotNullOrEmpty())
                {
                    l_Bytes.AddStringWithEnd(Data3Json, a_ServiceRequest.ExceptionLog.Data3Json);
                }
                if (a_ServiceRequest.ExceptionLog.HelpLink3.IsNotNullOrEmpty())
                {
                    l_Bytes.AddStringWithEnd(HelpLink3, a_ServiceRequest.ExceptionLog.HelpLink3);
                }
                if (a_ServiceRequest.ExceptionLog.HResult3 != 0)
                {
                    l_Bytes.AddStringWithEnd(HResult3, a_ServiceRequest.ExceptionLog.HResult3.ToString(CultureInfo.InvariantCulture));
                }
            }

            // Only the non-empty email parts are written, and a list with zero items is treated
            // the same as null.
            if (a_ServiceRequest.EmailSend != null)
            {
                if (a_ServiceRequest.EmailSend.ServiceName.IsNotNullOrEmpty())
                {
                    l_Bytes.AddStringWithEnd(EmailServiceName, a_ServiceRequest.EmailSend.ServiceName);
                }
                if (a_ServiceRequest.EmailSend.Subject.IsNotNullOrEmpty())
                {
                    l_Bytes.AddStringWithEnd(EmailSubject, a_ServiceRequest.EmailSend.Subject);
                }
                if (a_ServiceRequest.EmailSend.Body.IsNotNullOrEmpty())
                {
                    l_Bytes.AddStringWithEnd(EmailBody, a_ServiceRequest.EmailSend.Body);
                }
                if (a_ServiceRequest.EmailSend.ToEmails != null && a_ServiceRequest.EmailSend.ToEmails.Count > 0)
                {
                    l_Bytes.AddStringWithEnd(ToEmails, a_ServiceRequest.EmailSend.ToEmails.SerializeJson());
                }
                if (a_ServiceRequest.EmailSend.CcEmails != null && a_ServiceRequest.EmailSend.CcEmails.Count > 0)
                {
                    l_Bytes.AddStringWithEnd(CcEmails, a_ServiceRequest.EmailSend.CcEmails.SerializeJson());
                }
                if (a_ServiceRequest.EmailSend.BccEmails != null && a_ServiceRequest.EmailSend.BccEmails.Count > 0)
                {
                    l_Bytes.AddStringWithEnd(BccEmails, a_ServiceRequest.EmailSend.BccEmails.SerializeJson());
                }
                // Attachment contents and attachment names are written as two independent lists,
                // each only when it has items.
                if (a_ServiceRequest.EmailSend.AttachmentsBase64 != null && a_ServiceRequest.EmailSend.AttachmentsBase64.Count > 0)
                {
                    l_Bytes.AddStringWithEnd(EmailAttachmentsBase64, a_ServiceRequest.EmailSend.AttachmentsBase64.SerializeJson());
                }
                if (a_ServiceRequest.EmailSend.AttachmentNames != null && a_ServiceRequest.EmailSend.AttachmentNames.Count > 0)
                {
                    l_Bytes.AddStringWithEnd(EmailAttachmentNames, a_ServiceRequest.EmailSend.AttachmentNames.SerializeJson());
                }
            }

            // The last record; omitted when the key is null or empty.
            if (a_ServiceRequest.AppDataKey.IsNotNullOrEmpty())
            {
                l_Bytes.AddStringWithEnd(AppDataKey, a_ServiceRequest.AppDataKey);
            }
            // The list is copied out to an array; the result has no header and no overall length
            // field.
            return l_Bytes.ToArray();
        }

        #endregion
    }
}
