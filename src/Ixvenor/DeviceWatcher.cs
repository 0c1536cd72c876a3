using System;
using System.Threading;

namespace Ixvenor
{
    /// <summary>
    /// Reads the device on a background thread, once at Start and then every half second, until
    /// Stop. Events raised from Poll come on that thread.
    /// </summary>
    public abstract class DeviceWatcher
    {
        private Thread thread;
        private ManualResetEvent stopping;

        /// <summary>
        /// Reads the device once and raises the watcher's event when what it reads has changed.
        /// </summary>
        protected abstract void Poll();

        public void Start()
        {
            if (thread != null) return;
            stopping = new ManualResetEvent(false);
            thread = new Thread(delegate ()
            {
                do
                {
                    Poll();
                } while (!stopping.WaitOne(500));
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            if (thread == null) return;
            stopping.Set();
            thread.Join();
            thread = null;
        }
    }
}
