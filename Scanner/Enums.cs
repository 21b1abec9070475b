namespace LorleTec.Obnevio.AccessControl.Scanner
{
    /// <summary>
    /// The scanner modes are 1 and 2; a scan in Entry mode of an already admitted ticket is a
    /// Reentry.
    /// </summary>
    public enum ScanType
    {
        Unknown = 0,
        Entry = 1,
        Exit = 2,
        Reentry = 3
    }

    /// <summary>
    /// The names stored in the ScannerModes table, by mode id.
    /// </summary>
    public enum ScannerModeNameType
    {
        Entry = 1,
        Exit = 2
    }

    public enum ScanValidationStatus
    {
        Unknown,
        Valid,
        Invalid,
        Reentry,
        Error
    }

    public enum DevicePowerState
    {
        D0 = 0,
        D1 = 1,
        D2 = 2,
        D3 = 3,
        D4 = 4
    }

    public enum SHIC_FEATURE
    {
        AUTOSUGGEST = 2
    }
}
