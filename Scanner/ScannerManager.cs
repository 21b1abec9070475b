/*
 * Holds the paired scanner's identity, display data and scanning rules as static properties. The
 * whole application reads and writes this single shared copy.
 */
using System;
using System.Drawing;

namespace LorleTec.Obnevio.AccessControl.Scanner
{
    public static class ScannerManager
    {
        internal static Int32 ScannerId { get; set; }
        internal static Guid ScannerUid { get; set; }
        /// <summary>
        /// Name starts as an empty string, while the other strings start as null and the Guids
        /// start as Guid.Empty.
        /// </summary>
        internal static String Name { get; set; } = string.Empty;
        internal static String Description { get; set; }
        internal static String TicketSystemName { get; set; }
        internal static Boolean Online { get; set; }
        internal static Image Logo { get; set; }
        internal static Int32 SwacScanBufferStartMinutes { get; set; }
        internal static Int32 SwacScanBufferEndMinutes { get; set; }
        internal static Boolean AllowLegacyScans { get; set; }
        /// <summary>
        /// These flags default to false until something assigns them.
        /// </summary>
        internal static Boolean AllowOfflineScans { get; set; }   
        internal static Boolean AllowReentry { get; set; }
        internal static Boolean AllScannersScanAll { get; set; }
        /// <summary>
        /// The scanning mode: 1 Entry, 2 Exit.
        /// </summary>
        internal static Int32 Mode { get; set; }
        internal static String ScannerConfigPassword { get; set; }
        internal static Guid DeviceUID { get; set; }
        internal static Guid SystemUid { get; set; }
    }
}
