using System;
using System.Threading;

namespace Ixvenor
{
    /// <summary>
    /// The link types, numbered as the device library takes them.
    /// </summary>
    public enum ConnType
    {
        Gprs = 0,
        Wlan = 1
    };

    public enum ConnState
    {
        NotConnected,
        Connecting,
        ConnectSuccess,
        Disconnectiong
    };

    public class ConnectNotifyEventArgs : EventArgs
    {
        private ConnState connectResult;
        private ConnType connectType;

        public ConnectNotifyEventArgs(ConnState connectResult, ConnType connectType)
        {
            this.connectResult = connectResult;
            this.connectType = connectType;
        }

        public ConnState ConnectResult
        {
            get { return connectResult; }
        }

        public ConnType ConnectType
        {
            get { return connectType; }
        }
    }

    public delegate void ConnectNotifyEventHandler(object sender, ConnectNotifyEventArgs e);

    /// <summary>
    /// Connects and disconnects the device's network link and reports its state through
    /// ConnectNotify: once Start has been called, the state it finds and every change, a link
    /// that drops included. Notifications can come from a background thread.
    /// </summary>
    public class NetworkManager : DeviceWatcher
    {
        /// <summary>
        /// The link type last asked for.
        /// </summary>
        public static ConnType ConnectType { get; set; }

        public event ConnectNotifyEventHandler ConnectNotify;

        private readonly object sync = new object();

        /// <summary>
        /// The link last reported: a ConnType, -1 for none, or -2 before anything is reported.
        /// Reports are raised under the lock, so they come in the order the link changed.
        /// </summary>
        private int link = -2;

        protected override void Poll()
        {
            lock (sync)
            {
                int now = Device.GetNetworkConnection();
                if (now == link) return;
                link = now;
                if (now < 0)
                    Raise(ConnState.NotConnected, ConnectType);
                else
                    Raise(ConnState.ConnectSuccess, (ConnType)now);
            }
        }

        /// <summary>
        /// Reports Connecting at once, then asks the device off the calling thread and reports
        /// ConnectSuccess, or NotConnected if the device refuses.
        /// </summary>
        public void Connect(ConnType type)
        {
            ConnectType = type;
            Raise(ConnState.Connecting, type);
            ThreadPool.QueueUserWorkItem(delegate
            {
                lock (sync)
                {
                    bool connected = Device.ConnectNetwork((int)type) == 0;
                    link = connected ? (int)type : -1;
                    Raise(connected ? ConnState.ConnectSuccess : ConnState.NotConnected, type);
                }
            });
        }

        public void Disconnect()
        {
            lock (sync)
            {
                Raise(ConnState.Disconnectiong, ConnectType);
                Device.DisconnectNetwork();
                link = -1;
                Raise(ConnState.NotConnected, ConnectType);
            }
        }

        private void Raise(ConnState state, ConnType type)
        {
            ConnectNotifyEventHandler handler = ConnectNotify;
            if (handler != null)
                handler(this, new ConnectNotifyEventArgs(state, type));
        }
    }
}
