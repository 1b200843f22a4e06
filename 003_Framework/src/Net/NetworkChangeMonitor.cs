/*
 * Watches Android connectivity broadcasts and raises NetworkStatusChanged with a coarse
 * NetworkState. Start registers two forwarding receivers, one for connectivity changes and one for
 * phone-state and background-data-setting broadcasts. Both feed OnNetworkStatusChanged, which
 * re-reads the active network through UpdateNetworkStatus and compares the result with the cached
 * _state. Start and Stop must alternate, since each throws when called in the wrong state, and
 * GlobalObjects must be set up before Start.
 */
using System;
using Android.Content;
using Android.Net;
using Android.Net.Wifi;

namespace Framework.Net
{
    /// <summary>
    /// Forwards every broadcast it receives as ConnectionStatusChanged without looking at the
    /// intent, so one instance can serve several filters.
    /// </summary>
    [BroadcastReceiver()]
    public class NetworkStatusBroadcastReceiver : BroadcastReceiver
    {
        public event EventHandler ConnectionStatusChanged;

        public override void OnReceive(Context context, Intent intent)
        {
            if (ConnectionStatusChanged != null)
            {
                ConnectionStatusChanged(this, EventArgs.Empty);
            }
        }
    }


    public class NetworkChangeMonitor
    {
        /// <summary>
        /// Last computed state and the baseline OnNetworkStatusChanged compares against; it holds
        /// the enum's default value until the first update.
        /// </summary>
        private NetworkState _state;
        private NetworkStatusBroadcastReceiver _broadcastReceiverCon = null;
        private NetworkStatusBroadcastReceiver _broadcastReceiverTel = null;

        /// <summary>
        /// When true, every broadcast raises NetworkStatusChanged even if the state is unchanged.
        /// </summary>
        public bool ReportAnyChange { get; set; }

        public NetworkState State
        {
            // Refreshes on each read; because this overwrites _state, a read made after the
            // network changes but before the broadcast arrives leaves no difference to detect, so
            // that broadcast is reported only when ReportAnyChange is set.
            get
            {
                UpdateNetworkStatus();
                return _state;
            }
        }

        public void UpdateNetworkStatus()
        {
            this._state = NetworkState.Unknown;

            var activeConnection = ((ConnectivityManager)Android.App.Application.Context.GetSystemService(Context.ConnectivityService)).ActiveNetworkInfo;
            // Connecting counts as connected, and any connected type other than Wifi, e.g.
            // Ethernet, is reported as MobileConnected.
            if ((activeConnection != null) && activeConnection.IsConnectedOrConnecting)
            {
                _state = activeConnection.Type == ConnectivityType.Wifi ? NetworkState.WifiConnected : NetworkState.MobileConnected;
            }
            else
            {
                _state = NetworkState.Disconnected;
            }
        }

        public event Action<NetworkState> NetworkStatusChanged;

        public void Start()
        {
            if (_broadcastReceiverCon != null)
            {
                throw new InvalidOperationException("Network status monitoring already active.");
            }

            _broadcastReceiverCon = new NetworkStatusBroadcastReceiver();
            _broadcastReceiverCon.ConnectionStatusChanged += OnNetworkStatusChanged;

            _broadcastReceiverTel = new NetworkStatusBroadcastReceiver();
            _broadcastReceiverTel.ConnectionStatusChanged += BroadcastReceiverTelOnConnectionStatusChanged;

            GlobalObjects.CurrentContext.RegisterReceiver(_broadcastReceiverCon, new IntentFilter(ConnectivityManager.ConnectivityAction));
            // The same receiver is registered for this filter and the next one, so the single
            // unregister call in Stop removes it from both.
            GlobalObjects.CurrentContext.RegisterReceiver(_broadcastReceiverTel, new IntentFilter("android.intent.action.PHONE_STATE"));
            GlobalObjects.CurrentContext.RegisterReceiver(_broadcastReceiverTel, new IntentFilter(ConnectivityManager.ActionBackgroundDataSettingChanged));
        }

        private void BroadcastReceiverTelOnConnectionStatusChanged(object a_Sender, EventArgs a_EventArgs)
        {
            OnNetworkStatusChanged(a_Sender, a_EventArgs);
        }

        public void Stop()
        {
            if (_broadcastReceiverCon == null)
            {
                throw new InvalidOperationException("Network status monitoring not active.");
            }

            Android.App.Application.Context.UnregisterReceiver(_broadcastReceiverCon);
            _broadcastReceiverCon.ConnectionStatusChanged -= OnNetworkStatusChanged;
            _broadcastReceiverCon = null;

            if (_broadcastReceiverTel != null)
            {
                Android.App.Application.Context.UnregisterReceiver(_broadcastReceiverTel);
                _broadcastReceiverTel.ConnectionStatusChanged -= BroadcastReceiverTelOnConnectionStatusChanged;
                _broadcastReceiverTel = null;
            }
        }

        private void OnNetworkStatusChanged(object sender, EventArgs e)
        {
            var oldState = _state;
            this.UpdateNetworkStatus();

            if (ReportAnyChange || (oldState != this._state))
            {
                if (NetworkStatusChanged != null)
                {
                    NetworkStatusChanged(_state);
                }
            }
        }
    }
}
