/*
 * A plain property bag for a request's outcome. FirstInstallDate and GlobalData are null unless a
 * caller assigns them.
 */
using System;
using System.Collections.Generic;

namespace ValreLin.Client
{
	public class ResponseData
	{
		public bool Success { get; set; }

		public string OwnIp { get; set; }

		public string OwnDnsName { get; set; }

		public string VersionUpdate { get; set; }

		public DateTime? FirstInstallDate { get; set; }

        public Dictionary<string, string> GlobalData { get; set; }

		public bool ShowSalesPromotion { get; set; }
	}
}
