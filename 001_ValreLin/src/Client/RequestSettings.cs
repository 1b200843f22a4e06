/*
 * A plain property bag of request options. Unset booleans stay false and an unset TrialTimeSpan
 * stays null.
 */
using System;

namespace ValreLin.Client
{
	public class RequestSettings
	{
		public string AccountKey { get; set; }

		public string AppKey { get; set; }

		public string AppVersion { get; set; }

		public TimeSpan? TrialTimeSpan { get; set; }

		public bool SimulateTrial { get; set; }

        public bool DoNotUseBackgroundTransferIfOffline { get; set; }

        public bool OwnIpDnsLookup { get; set; }
	}
}
