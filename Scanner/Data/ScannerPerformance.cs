using System.Data.SqlServerCe;

namespace LorleTec.Obnevio.AccessControl.Scanner.Data
{
    /// <summary> 
    /// Class that represents a record in the 'ScannerPerformances' table 
    /// </summary> 
    public class ScannerPerformance : ScannerPerformanceBase
    {
    }
}
