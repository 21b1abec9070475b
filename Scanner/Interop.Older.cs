using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

// ReSharper disable InconsistentNaming

namespace LorleTec.Obnevio.AccessControl.Scanner
{
    /// <summary>
    /// Thin wrappers over coredll and aygshell calls. The return codes of the native calls are not
    /// checked here.
    /// </summary>
    public class Interop
    {
        /// <summary>
        /// The POWER_NAME device is the power manager device. The driver
        /// for the device sets the system power level in response to IOCTL_POWER_SET function from
        /// the Power Manager. </summary>
        const int POWER_NAME = 0x00000001; // Power Manager

        /// <summary>
        /// Retrieves a handle to the top-level window whose class name and window name match the 
        /// specified strings. This function does not search child windows. This function does 
        /// not perform a case-sensitive search.
        /// </summary>
        /// <param name="lpClassName">Class name.</param>
        /// <param name="lpWindowName">Window name.</param>
        /// <returns>
        /// If the function succeeds, the returned value is a handle to the window that has
        /// the specified class name and window name.
        /// If the function fails, the returned value is NULL. To get extended error information, call GetLastError.
        /// </returns>
        [DllImport("coredll.dll")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Enables or disables mouse and keyboard input to the specified window or control. 
        /// When input is disabled, the window does not receive input such as mouse clicks 
        /// and key presses.
        /// </summary>
        /// <param name="hwnd">The window handle.</param>
        /// <param name="bEnable">Non-zero to enable the window; 0 to disable the window.</param>
        /// <returns>Zero if the function fails.</returns>
        [DllImport("coredll.dll")]
        private static extern bool EnableWindow(IntPtr hwnd, bool bEnable);

        /// <summary>
        /// Shows or hides a window.
        /// </summary>
        /// <param name="hwnd">The window handle.</param>
        /// <param name="visible">The visibility state.</param>
        /// <returns>Zero if the window was hidden.</returns>
        [DllImport("coredll.dll")]
        private static extern IntPtr ShowWindow(IntPtr hwnd, int visible);

        /// <summary>
        /// The SetDevicePower method turns a device on or off, or sets a device into one of six
        /// power-consumption states. </summary>
        /// <param name="pvDevice">A NULL-terminated unicode string containing the name of the hardware device.</param>
        /// <param name="dwDeviceFlags">If this is POWER_NAME, then the device name is relative to "\Device".
        /// It can also be absolute.</param>
        /// <param name="DeviceState">Device state.</param>
        /// <returns>If the method succeeds, the return value is ERROR_SUCCESS.
        /// The default power level is set to D4. If the method fails, the return value is one of the following:
        /// ERROR_GEN_FAILURE, ERROR_INVALID_FUNCTION, ERROR_INVALID_PARAMETER, ERROR_NOT_SUPPORTED, ERROR_INVALID_PARAMETER.
        /// To retrieve extended error information, call GetLastError.</returns>
        [DllImport("coredll")]
        private static extern int SetDevicePower(string pvDevice, int dwDeviceFlags, DevicePowerState deviceState);

        /// <summary>
        /// Toggles input context by an application. 
        /// </summary>
        /// <param name="hwnd">Handle to a window, typically the active window, that is concerned about the change.</param>
        /// <param name="dwFeature">
        /// Specifies the input context feature being changed by an application. 
        /// </param>
        /// <param name="lpValue">
        /// A Pointer to a Boolean variable that specifies whether the 
        /// input context feature is being enabled or disabled: TRUE = enabled, FALSE = disabled.
        /// </param>
        /// <returns>ERROR
        /// If the function succeeds, the return value is 0.
        /// If the function fails, the return value is the Win32 error code.</returns>
        [DllImport("aygshell.dll")]
        private static extern int SHSetInputContext(IntPtr hwnd, SHIC_FEATURE dwFeature, [MarshalAs(UnmanagedType.Bool)] ref Boolean  lpValue);

        /// <summary>
        /// Turns on/off LockScreen: taskbar, start button, and devicepanel
        /// </summary>
        /// <param name="locked">True to lockscreen/hide taskbar false to show taskbar.</param>
        public static void LockScreen(bool locked)
        {
            // The null window name matches any title, so the search is by class name alone.
            var hWnd = FindWindow("HHTaskBar", null);
            
            // When no taskbar window exists, the call does nothing in either direction.
            if (!hWnd.Equals(IntPtr.Zero))
            {
                var state = 1;
                if (locked)
                {
                    // In the ShowWindow convention 0 hides the window and 1 shows it normally.
                    state = 0;
                    ShowWindow(hWnd, state);
                    // The taskbar is also disabled, so it cannot take taps even if something makes
                    // it visible again.
                    EnableWindow(hWnd, false);
                }
                else
                {
                    ShowWindow(hWnd, state);
                    EnableWindow(hWnd, true);
                }
            }
        }

        /// <summary>
        /// Acts only on the device named BKL1:, relative to \Device because POWER_NAME is passed.
        /// </summary>
        public static void SetDevicePower(DevicePowerState deviceState)
        {
            // Set the backlight power state
            SetDevicePower("BKL1:", POWER_NAME, deviceState);
        }

        public static void SetAutoSuggest(Control window, bool enabled)
        {
            // enabled is a copy passed by ref, so any value the shell writes back is not seen by
            // the caller. Reading window.Handle creates the handle if it does not exist yet.
            SHSetInputContext(window.Handle, SHIC_FEATURE.AUTOSUGGEST, ref enabled);
        }
    }
}
