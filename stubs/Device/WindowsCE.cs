// Stand-in for the OpenNETCF Windows CE device-management events: network connect/disconnect
// exist but are never raised.
using System;

namespace OpenNETCF.WindowsCE
{
    public static class DeviceManagement
    {
        public static event Action NetworkConnected;
        public static event Action NetworkDisconnected;
    }
}
