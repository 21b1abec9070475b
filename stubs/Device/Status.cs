// Stand-in for the Windows Mobile system state API (battery strength only): the level is read
// from /sys/class/power_supply on Linux; without a battery it is the highest. Changed is never raised.
using System;
using System.IO;

namespace Microsoft.WindowsMobile.Status
{
    public enum SystemProperty
    {
        PowerBatteryStrength
    }

    /// <summary>
    /// Numbered 0 to 4 here, unlike Windows Mobile, where each level's value is the lowest
    /// percentage of its band (Low is 21), so casts to int differ.
    /// </summary>
    public enum BatteryLevel
    {
        VeryLow,
        Low,
        Medium,
        High,
        VeryHigh
    }

    public class ChangeEventArgs : EventArgs
    {
    }

    public delegate void ChangeEventHandler(object sender, ChangeEventArgs args);

    public class SystemState
    {
        /// <summary>
        /// Ignores the property, unlike Windows Mobile, which watches it.
        /// </summary>
        public SystemState(SystemProperty property)
        {
        }

        public event ChangeEventHandler Changed;

        public static BatteryLevel PowerBatteryStrength
        {
            get
            {
                int capacity = ReadBatteryCapacity();
                if (capacity < 0) return BatteryLevel.VeryHigh;
                if (capacity <= 20) return BatteryLevel.VeryLow;
                if (capacity <= 40) return BatteryLevel.Low;
                if (capacity <= 60) return BatteryLevel.Medium;
                if (capacity <= 80) return BatteryLevel.High;
                return BatteryLevel.VeryHigh;
            }
        }

        /// <summary>The first battery's charge in percent, or -1 when there is no battery.</summary>
        private static int ReadBatteryCapacity()
        {
            try
            {
                const string root = "/sys/class/power_supply";
                if (!Directory.Exists(root))
                    return -1;
                foreach (string dir in Directory.GetDirectories(root))
                {
                    string typeFile = Path.Combine(dir, "type");
                    string capacityFile = Path.Combine(dir, "capacity");
                    if (!File.Exists(typeFile) || !File.Exists(capacityFile))
                        continue;
                    if (File.ReadAllText(typeFile).Trim() != "Battery")
                        continue;
                    int capacity;
                    if (int.TryParse(File.ReadAllText(capacityFile).Trim(), out capacity))
                        return capacity;
                }
            }
            catch (Exception)
            {
            }
            return -1;
        }
    }
}
