using System.Data.SqlServerCe;

namespace LorleTec.Obnevio.AccessControl.Scanner.Data
{
    /// <summary> 
    /// Collection of BarcodeScrambleKeyMatrice objects
    /// </summary> 
    public class BarcodeScrambleKeyMatricesBase : ObjectsBase<BarcodeScrambleKeyMatrice>
    {

        //Static property that is an empty collection of BarcodeScrambleKeyMatrice objects
        public static BarcodeScrambleKeyMatrices Empty = new BarcodeScrambleKeyMatrices();
    }
}
