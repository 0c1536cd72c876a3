using System;

namespace Ixvenor
{
    public class PowerNotifyEventArgs : EventArgs
    {
        private int acLineStatus;
        private int batteryLifePercent;

        public PowerNotifyEventArgs(int acLineStatus, int batteryLifePercent)
        {
            this.acLineStatus = acLineStatus;
            this.batteryLifePercent = batteryLifePercent;
        }

        /// <summary>
        /// 1 on AC power.
        /// </summary>
        public int ACLineStatus
        {
            get { return acLineStatus; }
        }

        public int BatteryLifePercent
        {
            get { return batteryLifePercent; }
        }
    }

    public delegate void PowerNotifyEventHandler(object sender, PowerNotifyEventArgs e);

    /// <summary>
    /// Once started, reports the device's AC line status and battery percent through PowerNotify:
    /// what it finds at start and every change. Notifications come from a background thread.
    /// </summary>
    public class PowerManager : DeviceWatcher
    {
        public event PowerNotifyEventHandler PowerNotify;

        private int acLineStatus = -1;
        private int batteryLifePercent = -1;

        protected override void Poll()
        {
            int ac = 0, percent = 0;
            Device.GetPowerStatus(ref ac, ref percent);
            if (ac == acLineStatus && percent == batteryLifePercent) return;
            acLineStatus = ac;
            batteryLifePercent = percent;
            PowerNotifyEventHandler handler = PowerNotify;
            if (handler != null)
                handler(this, new PowerNotifyEventArgs(ac, percent));
        }
    }
}
