/*
 * Sets the device's local clock from a managed DateTime. It copies each date and time field into a
 * sequentially laid-out SYSTEMTIME struct and passes that struct by reference to the native
 * SetLocalTime export of Coredll.dll.
 */
using System;
using System.Runtime.InteropServices;

namespace LorleTec.Obnevio.AccessControl.Scanner
{
    public class DateTimeManager
    {   
        /// <summary>
        /// Sequential layout keeps the eight ushort fields in declaration order, which is the order
        /// the native call reads them in.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SYSTEMTIME
        {
            public ushort wYear;
            public ushort wMonth;
            public ushort wDayOfWeek;
            public ushort wDay;
            public ushort wHour;
            public ushort wMinute;
            public ushort wSecond;
            public ushort wMilliseconds;
            public void FromDateTime(DateTime time)
            {
                wYear = (ushort)time.Year;
                wMonth = (ushort)time.Month;
                // DayOfWeek casts to 0 for Sunday through 6 for Saturday.
                wDayOfWeek = (ushort)time.DayOfWeek;
                wDay = (ushort)time.Day;
                wHour = (ushort)time.Hour;
                wMinute = (ushort)time.Minute;
                wSecond = (ushort)time.Second;
                wMilliseconds = (ushort)time.Millisecond;
            }
            public DateTime ToDateTime()
            {
                // wDayOfWeek is not used here. A default struct, with zero month and day, makes
                // the DateTime constructor throw ArgumentOutOfRangeException.
                return new DateTime(wYear, wMonth, wDay, wHour, wMinute, wSecond, wMilliseconds);
            }
            public static DateTime ToDateTime(SYSTEMTIME time)
            {
                return time.ToDateTime();
            }
        }
        [DllImport("Coredll.dll")]
        private extern static bool SetLocalTime(ref SYSTEMTIME st);
        public static void SetLocalScannerDateTime(DateTime dt)
        {
            SYSTEMTIME st = new SYSTEMTIME();
            st.FromDateTime(dt);
            SetLocalTime(ref st);
        }
    }
}
