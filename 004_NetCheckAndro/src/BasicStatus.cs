/*
 * Holds one snapshot of the device's connectivity: the active internet source, Wi-Fi and mobile
 * state, and mobile network details. HasChange compares another snapshot with this one and rates
 * the first difference it finds. The rating depends on the active source. On Wi-Fi, Wi-Fi identity
 * and state count as service changes, while Wi-Fi speed and mobile fields count as basic ones. On
 * any other source, only mobile fields are checked, and every difference among them is a service
 * change.
 */
using System;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;

using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;

using Framework;
using Framework.Net;

using Debug = System.Diagnostics.Debug;
using Console = System.Console;

namespace NetCheck.Andro
{
	public class BasicStatus
	{
		public InternetSource InternetSource { get; set; }
		public DeviceStatus WifiStatus { get; set; }
		public DeviceStatus MobileStatus { get; set; }
		public string WifiSpeed { get; set; }
		public string WifiName { get; set; }
		public string WifiIp { get; set; }
		public bool MobileDataDisabled { get; set; }
		public string MobileName { get; set; }

		/// <summary>
		/// Starts non-null, so HasChange can read its subtype and technology without a null check
		/// unless the field is reassigned.
		/// </summary>
		public MobileInfoDataItem MobileInfo = new MobileInfoDataItem();

		/// <summary>
		/// Checks fields in a fixed order and returns at the first mismatch, logging the value this
		/// instance holds. Because the source is checked first, a source difference is always
		/// ServiceChange. Example: both snapshots on Wi-Fi with the same name, IP and status but
		/// different speed gives BasicChange. The argument must not be null.
		/// </summary>
		public ChangeStatus HasChange(BasicStatus a_BasicStatus)
		{
			if (a_BasicStatus.InternetSource != InternetSource)
			{
				Lib.Log("Internet Source Changed: " + InternetSource);
				return ChangeStatus.ServiceChange;
			}
			if (InternetSource == InternetSource.Wifi)
			{
				if (a_BasicStatus.WifiName != WifiName)
				{
					Lib.Log("WifiName Changed: " + WifiName);
					return ChangeStatus.ServiceChange;
				}
				if (a_BasicStatus.WifiIp != WifiIp)
				{
					Lib.Log("Wifi IP Changed: " + WifiIp);
					return ChangeStatus.ServiceChange;
				}
				if (a_BasicStatus.WifiStatus != WifiStatus)
				{
					Lib.Log("Wifi Status Changed: " + WifiStatus);
					return ChangeStatus.ServiceChange;
				}
				// Speed and every field below it only yield BasicChange while on Wi-Fi.
				if (a_BasicStatus.WifiSpeed != WifiSpeed)
				{
					Lib.Log("Wifi Speed Changed: " + WifiSpeed);
					return ChangeStatus.BasicChange;
				}
				if (a_BasicStatus.MobileDataDisabled != MobileDataDisabled)
				{
					Lib.Log("Mobile Data Status Changed: " + MobileDataDisabled);
					return ChangeStatus.BasicChange;
				}
				if (a_BasicStatus.MobileStatus != MobileStatus)
				{
					Lib.Log("Mobile Status Changed: " + MobileStatus);
					return ChangeStatus.BasicChange;
				}
				if (a_BasicStatus.MobileName != MobileName)
				{
					Lib.Log("Mobile Name Changed: " + MobileName);
					return ChangeStatus.BasicChange;
				}
				if (a_BasicStatus.MobileInfo.MobileSubType != MobileInfo.MobileSubType)
				{
					Lib.Log("Mobile Subtype Changed: " + MobileInfo.MobileSubType);
					return ChangeStatus.BasicChange;
				}
				if (a_BasicStatus.MobileInfo.MobileTechnology != MobileInfo.MobileTechnology)
				{
					Lib.Log("Mobile Technology Changed: " + MobileInfo.MobileTechnology);
					return ChangeStatus.BasicChange;
				}
				return ChangeStatus.NoChange;
			}
			else
			{
				// Off Wi-Fi, the Wi-Fi fields are ignored entirely, so a Wi-Fi name or speed
				// difference here returns NoChange.
				if (a_BasicStatus.MobileDataDisabled != MobileDataDisabled)
				{
					Lib.Log("Mobile Data Status Changed: " + MobileDataDisabled);
					return ChangeStatus.ServiceChange;
				}
				if (a_BasicStatus.MobileStatus != MobileStatus)
				{
					Lib.Log("Mobile Status Changed: " + MobileStatus);
					return ChangeStatus.ServiceChange;
				}
				if (a_BasicStatus.MobileName != MobileName)
				{
					Lib.Log("Mobile Name Changed: " + MobileName);
					return ChangeStatus.ServiceChange;
				}
				if (a_BasicStatus.MobileInfo.MobileSubType != MobileInfo.MobileSubType)
				{
					Lib.Log("Mobile Subtype Changed: " + MobileInfo.MobileSubType);
					return ChangeStatus.ServiceChange;
				}
				if (a_BasicStatus.MobileInfo.MobileTechnology != MobileInfo.MobileTechnology)
				{
					Lib.Log("Mobile Technology Changed: " + MobileInfo.MobileTechnology);
					return ChangeStatus.ServiceChange;
				}
				return ChangeStatus.NoChange;
			}
		}
	}
	
}
