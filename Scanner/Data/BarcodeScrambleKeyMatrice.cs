/*
 * Record type whose fields and database operations all come from BarcodeScrambleKeyMatriceBase.
 */
namespace LorleTec.Obnevio.AccessControl.Scanner.Data
{
	public class BarcodeScrambleKeyMatrice : BarcodeScrambleKeyMatriceBase
	{
	}
}
