using System;
using System.Collections.Generic;

namespace SelvaLix
{
    /// <summary>
    /// Platform Wi-Fi contract; ScanChanged signals that GetSOLSARAList may now return different
    /// results.
    /// </summary>
    public interface INetwork
    {
        event EventHandler ScanChanged;
        bool GetIsWiFi();
        bool GetIsSOLSARA();
        List<WiFiModel> GetSOLSARAList();
    }
}
