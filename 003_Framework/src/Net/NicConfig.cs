/*
 * Holds one snapshot of the device's network state: which interface kind carries internet, DNS
 * flags, and availability, names, bandwidth and mobile details per interface kind. NicInfo.GetNics
 * fills a fresh snapshot, and NicInfo keeps one long-lived instance that it updates from each new
 * snapshot. CopyAndReportChange does the update property by property, handing each differing value
 * to an optional NicConfigItemChange callback before overwriting it. Equality is by value over
 * every property, with the Ethernet name list compared in order by ListEquals. GetHashCode mixes
 * the same properties, so snapshots that compare equal also hash alike.
 */
using System;
using System.Collections.Generic;
using MobileSubType = ValreLin.MessageObjects.MobileSubType;

namespace Framework.Net
{
    public class NicConfig
    {
        /// <summary>
        /// Created once and never replaced, so it is never null; the EthernetInterfaceNames
        /// property hands out this same list, and CopyAndReportChange refills it in place rather
        /// than swapping it.
        /// </summary>
        private readonly List<string> _EthernetInterfaceNames = new List<string>();

        /// <summary>
        /// NicInfo treats NicType.Unknown here as having no internet connection.
        /// </summary>
        public NicType InternetSource { get; set; }

        public bool DnsIsChecked { get; set; }

        public bool DnsAvailable { get; set; }

        public List<string> EthernetInterfaceNames
        {
            get { return (_EthernetInterfaceNames); }
        }

        public bool EthernetAvailable { get; set; }

        public string WirelessInterfaceName { get; set; }

        public bool WirelessAvailable { get; set; }

        /// <summary>
        /// Kilobits per second; NicInfo.GetNics fills it from the Wi-Fi link speed in Mbps
        /// multiplied by 1000.
        /// </summary>
        public int WirelessBandwidthInKiloBit { get; set; }

        public string MobileInterfaceName { get; set; }

        public bool MobileAvailable { get; set; }

        public string MobileInterfaceDescription { get; set; }

        /// <summary>
        /// NicInfo compares this, along with MobileTechnology and MobileSubType, when deciding
        /// whether to raise its mobile-parameter event.
        /// </summary>
        public int MobileBandwidthInKiloBit { get; set; }

        public MobileType MobileType { get; set; }

        public MobileSubType MobileSubType { get; set; }

        public MobileTechnology MobileTechnology { get; set; }

        public string MobileOperator { get; set; }

        /// <summary>
        /// Brings this instance up to date with a_NewNicConfig, which must not be null. Each
        /// property is compared in a fixed order, from InternetSource first to MobileOperator last.
        /// Only values that differ are reported and assigned, so passing an equal snapshot changes
        /// nothing and calls nothing. Afterwards this instance equals a_NewNicConfig, but it
        /// remains a separate object whose Ethernet list is its own.
        /// </summary>
        public void CopyAndReportChange(NicConfig a_NewNicConfig, NicConfigItemChange a_NicConfigItemChangeCallback = null)
        {
            // Inside this class the two-argument Equals resolves to the static object.Equals,
            // which compares the boxed enum values rather than references.
            if (!Equals(a_NewNicConfig.InternetSource, InternetSource))
            {
                // The callback runs before the assignment, so during the callback this instance
                // still shows the old value.
                ReportChange(a_NicConfigItemChangeCallback, NicConfigProperty.InternetSource, InternetSource, a_NewNicConfig.InternetSource);
                InternetSource = a_NewNicConfig.InternetSource;
            }

            if (!a_NewNicConfig.DnsIsChecked.Equals(DnsIsChecked))
            {
                ReportChange(a_NicConfigItemChangeCallback, NicConfigProperty.DnsIsChecked, DnsIsChecked, a_NewNicConfig.DnsIsChecked);
                DnsIsChecked = a_NewNicConfig.DnsIsChecked;
            }
            if (!a_NewNicConfig.DnsAvailable.Equals(DnsAvailable))
            {
                ReportChange(a_NicConfigItemChangeCallback, NicConfigProperty.DnsAvailable, DnsAvailable, a_NewNicConfig.DnsAvailable);
                DnsAvailable = a_NewNicConfig.DnsAvailable;
            }

            // The old value passed to the callback is this instance's live list. It is cleared and
            // refilled as soon as the callback returns, so a callback that needs the old names
            // later must copy them.
            if (!ListEquals(a_NewNicConfig.EthernetInterfaceNames, EthernetInterfaceNames))
            {
                ReportChange(a_NicConfigItemChangeCallback, NicConfigProperty.EthernetInterfaceName, EthernetInterfaceNames, a_NewNicConfig.EthernetInterfaceNames);
                EthernetInterfaceNames.Clear();
                EthernetInterfaceNames.AddRange(a_NewNicConfig.EthernetInterfaceNames);
            }
            if (!a_NewNicConfig.EthernetAvailable.Equals(EthernetAvailable))
            {
                ReportChange(a_NicConfigItemChangeCallback, NicConfigProperty.EthernetAvailable, EthernetAvailable, a_NewNicConfig.EthernetAvailable);
                EthernetAvailable = a_NewNicConfig.EthernetAvailable;
            }

            // object.Equals on strings compares text and handles null on both sides: null to null
            // is no change, while null to a name is a change.
            if (!Equals(a_NewNicConfig.WirelessInterfaceName, WirelessInterfaceName))
            {
                ReportChange(a_NicConfigItemChangeCallback, NicConfigProperty.WirelessInterfaceName, WirelessInterfaceName, a_NewNicConfig.WirelessInterfaceName);
                WirelessInterfaceName = a_NewNicConfig.WirelessInterfaceName;
            }
            if (!a_NewNicConfig.WirelessAvailable.Equals(WirelessAvailable))
            {
                ReportChange(a_NicConfigItemChangeCallback, NicConfigProperty.WirelessAvailable, WirelessAvailable, a_NewNicConfig.WirelessAvailable);
                WirelessAvailable = a_NewNicConfig.WirelessAvailable;
            }
            if (a_NewNicConfig.WirelessBandwidthInKiloBit != WirelessBandwidthInKiloBit)
            {
                ReportChange(a_NicConfigItemChangeCallback, NicConfigProperty.WirelessBandwidthInKiloBit, WirelessBandwidthInKiloBit, a_NewNicConfig.WirelessBandwidthInKiloBit);
                WirelessBandwidthInKiloBit = a_NewNicConfig.WirelessBandwidthInKiloBit;
            }

            if (!Equals(a_NewNicConfig.MobileInterfaceName, MobileInterfaceName))
            {
                ReportChange(a_NicConfigItemChangeCallback, NicConfigProperty.MobileInterfaceName, MobileInterfaceName, a_NewNicConfig.MobileInterfaceName);
                MobileInterfaceName = a_NewNicConfig.MobileInterfaceName;
            }
            if (!a_NewNicConfig.MobileAvailable.Equals(MobileAvailable))
            {
                ReportChange(a_NicConfigItemChangeCallback, NicConfigProperty.MobileAvailable, MobileAvailable, a_NewNicConfig.MobileAvailable);
                MobileAvailable = a_NewNicConfig.MobileAvailable;
            }
            if (!Equals(a_NewNicConfig.MobileInterfaceDescription, MobileInterfaceDescription))
            {
                ReportChange(a_NicConfigItemChangeCallback, NicConfigProperty.MobileInterfaceDescription, MobileInterfaceDescription, a_NewNicConfig.MobileInterfaceDescription);
                MobileInterfaceDescription = a_NewNicConfig.MobileInterfaceDescription;
            }
            if (a_NewNicConfig.MobileBandwidthInKiloBit != MobileBandwidthInKiloBit)
            {
                ReportChange(a_NicConfigItemChangeCallback, NicConfigProperty.MobileBandwidthInKiloBit, MobileBandwidthInKiloBit, a_NewNicConfig.MobileBandwidthInKiloBit);
                MobileBandwidthInKiloBit = a_NewNicConfig.MobileBandwidthInKiloBit;
            }
            if (!Equals(a_NewNicConfig.MobileType, MobileType))
            {
                ReportChange(a_NicConfigItemChangeCallback, NicConfigProperty.MobileType, MobileType, a_NewNicConfig.MobileType);
                MobileType = a_NewNicConfig.MobileType;
            }
            if (!Equals(a_NewNicConfig.MobileSubType, MobileSubType))
            {
                ReportChange(a_NicConfigItemChangeCallback, NicConfigProperty.MobileSubType, MobileSubType, a_NewNicConfig.MobileSubType);
                MobileSubType = a_NewNicConfig.MobileSubType;
            }
            if (!Equals(a_NewNicConfig.MobileTechnology, MobileTechnology))
            {
                ReportChange(a_NicConfigItemChangeCallback, NicConfigProperty.MobileTechnology, MobileTechnology, a_NewNicConfig.MobileTechnology);
                MobileTechnology = a_NewNicConfig.MobileTechnology;
            }
            // MobileOperator comes last, so a callback sees its change after every other
            // property's.
            if (!Equals(a_NewNicConfig.MobileOperator, MobileOperator))
            {
                ReportChange(a_NicConfigItemChangeCallback, NicConfigProperty.MobileOperator, MobileOperator, a_NewNicConfig.MobileOperator);
                MobileOperator = a_NewNicConfig.MobileOperator;
            }
        }

        /// <summary>
        /// Compares two lists element by element in order, using each element's own Equals. Two
        /// null lists count as equal, and one null list against a non-null one does not. For
        /// example, ["eth0","eth1"] against ["eth1","eth0"] returns false at index 0, and two empty
        /// lists return true.
        /// </summary>
        public static bool ListEquals<T>(IList<T> list1, IList<T> list2)
        {
            if (list1 == null && list2 != null)
            {
                return false;
            }

            if (list1 != null && list2 == null)
            {
                return false;
            }

            if (list1 == null) // (list2 == null)
            {
                return true;
            }

            if (list1.Count != list2.Count)
            {
                return false;
            }

            for (int index = 0; index < list1.Count; index++)
            {
                if (!list1[index].Equals(list2[index]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Does nothing without a callback; otherwise it calls the callback synchronously with the
        /// property and the boxed old and new values.
        /// </summary>
        private void ReportChange(NicConfigItemChange a_NicConfigItemChangeCallback, NicConfigProperty a_NicConfigProperty, object a_OldValue, object a_NewValue)
        {
            if (a_NicConfigItemChangeCallback != null)
            {
                a_NicConfigItemChangeCallback(a_NicConfigProperty, a_OldValue, a_NewValue);
            }
        }

        /// <summary>
        /// The exact type check means an instance of any class derived from NicConfig never equals
        /// a plain NicConfig here.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != typeof(NicConfig))
            {
                return false;
            }
            return Equals((NicConfig)obj);
        }

        /// <summary>
        /// Compares the same properties in the same way as CopyAndReportChange, so
        /// CopyAndReportChange reports no change exactly when this returns true.
        /// </summary>
        public bool Equals(NicConfig other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return Equals(other.InternetSource, InternetSource)
                && other.DnsIsChecked.Equals(DnsIsChecked)
                && other.DnsAvailable.Equals(DnsAvailable)
                && ListEquals(other.EthernetInterfaceNames, EthernetInterfaceNames)
                && other.EthernetAvailable.Equals(EthernetAvailable)
                && Equals(other.WirelessInterfaceName, WirelessInterfaceName)
                && other.WirelessAvailable.Equals(WirelessAvailable)
                && other.WirelessBandwidthInKiloBit == WirelessBandwidthInKiloBit
                && Equals(other.MobileInterfaceName, MobileInterfaceName)
                && other.MobileAvailable.Equals(MobileAvailable)
                && Equals(other.MobileInterfaceDescription, MobileInterfaceDescription)
                && other.MobileBandwidthInKiloBit == MobileBandwidthInKiloBit
                && Equals(other.MobileType, MobileType)
                && Equals(other.MobileSubType, MobileSubType)
                && Equals(other.MobileTechnology, MobileTechnology)
                && Equals(other.MobileOperator, MobileOperator);
        }

        /// <summary>
        /// Each step multiplies the running value by 397 and XORs in the next property's hash, with
        /// wrap-around allowed. For example, if the running value is 1 and DnsAvailable is true
        /// (bool hash 1), the result is 397 ^ 1 = 396. Null strings add 0. The properties are all
        /// mutable, so the hash follows the current values.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked // custom overflow is OK
            {
                var hashCode = InternetSource.GetHashCode();
                hashCode = (hashCode * 397) ^ DnsAvailable.GetHashCode();
                hashCode = (hashCode * 397) ^ DnsIsChecked.GetHashCode();
                // The list adds only its count, so lists equal by content give the same hash.
                hashCode = (hashCode * 397) ^ EthernetInterfaceNames.Count;
                hashCode = (hashCode * 397) ^ EthernetAvailable.GetHashCode();
                hashCode = (hashCode * 397) ^ (WirelessInterfaceName != null ? WirelessInterfaceName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ WirelessAvailable.GetHashCode();
                hashCode = (hashCode * 397) ^ WirelessBandwidthInKiloBit;
                hashCode = (hashCode * 397) ^ (MobileInterfaceName != null ? MobileInterfaceName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ MobileAvailable.GetHashCode();
                hashCode = (hashCode * 397) ^ (MobileInterfaceDescription != null ? MobileInterfaceDescription.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ MobileBandwidthInKiloBit;
                hashCode = (hashCode * 397) ^ MobileType.GetHashCode();
                hashCode = (hashCode * 397) ^ MobileSubType.GetHashCode();
                hashCode = (hashCode * 397) ^ MobileTechnology.GetHashCode();
                hashCode = (hashCode * 397) ^ (MobileOperator != null ? MobileOperator.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
