/*
 * Record type whose fields and database operations all come from UnlimitedBarcodeBase.
 */
namespace LorleTec.Obnevio.AccessControl.Scanner.Data
{
	public class UnlimitedBarcode : UnlimitedBarcodeBase
	{
	}
}
