// STAND-IN for Windows' device database (WMI, System.Management), which Mono does not implement:
// only the members the panel calls. Windows' device list is not here, so every query finds no
// device.
using System;

namespace System.Management
{
    public class ManagementObjectSearcher : IDisposable
    {
        public ManagementObjectSearcher(string queryString) { }

        public ManagementObjectCollection Get() => new ManagementObjectCollection();

        public void Dispose() { }
    }

    public class ManagementObjectCollection
    {
        public int Count => 0;
    }
}
