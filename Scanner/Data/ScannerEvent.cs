using System.Data.SqlServerCe;

namespace LorleTec.Obnevio.AccessControl.Scanner.Data
{
    /// <summary> 
    /// Class that represents a record in the 'ScannerEvents' table 
    /// </summary> 
    public class ScannerEvent : ScannerEventBase
    {
    }
}
