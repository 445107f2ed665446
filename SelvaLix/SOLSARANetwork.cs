/*
 * Base for platform network implementations: subclasses supply the Wi-Fi and scan operations, and
 * call OnScanChanged to raise ScanChanged for subscribers.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;

namespace SelvaLix
{
    public abstract class SOLSARANetwork : INetwork
    {
        protected virtual void OnScanChanged()
        {
            // The null check skips raising the event when no handler is attached.
            if (ScanChanged != null)
                ScanChanged(this, EventArgs.Empty);
        }

        public event EventHandler ScanChanged;

        public abstract void EnableWiFi(bool bEnable);
        public abstract bool GetIsWiFiOn();
        public abstract bool GetIsWiFi();
        public abstract bool GetIsSOLSARA();
        public abstract bool ScanSOLSARAList();
        public abstract List<WiFiModel> GetSOLSARAList();
        public abstract bool ConnectSOLSARA(string strSSID);
        public abstract int GetCurrentLinkSpeed();
    }
}
