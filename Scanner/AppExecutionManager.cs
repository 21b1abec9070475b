/*
 * Creates a named Win32 event from the application name to learn whether this is the first running
 * copy. The handle stays open until Dispose, so later copies see the event already exists.
 */
using System;
using System.Runtime.InteropServices;

// ReSharper disable InconsistentNaming

namespace LorleTec.Obnevio.AccessControl.Scanner
{
    internal class AppExecutionManager : IDisposable
    {
        [DllImport("Coredll.dll", SetLastError = true)]
        private static extern IntPtr CreateEvent(IntPtr alwaysZero,
                                                 bool manualReset,
                                                 bool initialState,
                                                 string name);

        [DllImport("Coredll.dll", SetLastError = true)]
        private static extern int CloseHandle(IntPtr handle);

        private bool _isFirstInstance;
        private IntPtr _eventHandle = IntPtr.Zero;

        public AppExecutionManager(string appName)
        {
            _eventHandle = CreateEvent(IntPtr.Zero, true, false, appName + "Event");
            // The code is 0 only when CreateEvent made a new event. A name that already exists, or
            // a failed call, gives a nonzero code and therefore false.
            _isFirstInstance = (Marshal.GetLastWin32Error() == 0);
        }

        public bool IsFirstInstance
        {
            get {
                return _isFirstInstance;
            }
        }

        public void Dispose()
        {
            // A zero handle means CreateEvent failed, so there is nothing to close.
            if (_eventHandle != IntPtr.Zero)
            {
                CloseHandle(_eventHandle);
            }
        }

    }
}
