using System;
using System.Runtime.InteropServices;

namespace Ixvenor
{
    /// <summary>
    /// Thin P/Invoke wrappers over the terminal's native device library: the GSM modem, the WLAN
    /// radio, the network link and the battery.
    /// </summary>
    public static class Device
    {
        /// <summary>
        /// 1 while the GSM modem is powered.
        /// </summary>
        [DllImport("Device.dll", EntryPoint = "GetGsmPowerStatus")]
        public static extern int GetGsmPowerStatus();

        /// <summary>
        /// GSM signal quality from 0 to 31, or 99 when there is none.
        /// </summary>
        [DllImport("Device.dll", EntryPoint = "GetGsmSignalStrength")]
        public static extern int GetGsmSignalStrength();

        /// <summary>
        /// 1 while the WLAN radio is powered.
        /// </summary>
        [DllImport("Device.dll", EntryPoint = "GetWlanPowerStatus")]
        public static extern int GetWlanPowerStatus();

        /// <summary>
        /// WLAN signal in dBm, or 0 when there is none.
        /// </summary>
        [DllImport("Device.dll", EntryPoint = "GetWlanSignalStrength")]
        public static extern int GetWlanSignalStrength();

        /// <summary>
        /// Brings up a link of the given ConnType in place of any other; returns 0 on success.
        /// </summary>
        [DllImport("Device.dll", EntryPoint = "ConnectNetwork")]
        public static extern int ConnectNetwork(int connType);

        [DllImport("Device.dll", EntryPoint = "DisconnectNetwork")]
        public static extern int DisconnectNetwork();

        /// <summary>
        /// The ConnType of the link that stands, or -1 when there is none.
        /// </summary>
        [DllImport("Device.dll", EntryPoint = "GetNetworkConnection")]
        public static extern int GetNetworkConnection();

        /// <summary>
        /// acLineStatus is 1 on AC power; batteryLifePercent runs from 0 to 100.
        /// </summary>
        [DllImport("Device.dll", EntryPoint = "GetPowerStatus")]
        public static extern int GetPowerStatus(ref int acLineStatus, ref int batteryLifePercent);
    }
}
