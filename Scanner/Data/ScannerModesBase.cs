using System.Data.SqlServerCe;

namespace LorleTec.Obnevio.AccessControl.Scanner.Data
{
    /// <summary> 
    /// Collection of ScannerMode objects
    /// </summary> 
    public class ScannerModesBase : ObjectsBase<ScannerMode>
    {
        //Static property that is an empty collection of ScannerMode objects
        public static ScannerModes Empty = new ScannerModes();
    }
}
