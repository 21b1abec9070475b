namespace LorleTec.Obnevio.AccessControl.Scanner.Data
{
	/// <summary>
	/// Represents a strongly-typed collection of <coderef target="T" /> types.
	/// </summary>
	public class UnlimitedBarcodesBase : ObjectsBase<UnlimitedBarcode>
	{
		/// <summary>
		/// Represents an empty collection of UnlimitedBarcodes.
		/// </summary>
		public static UnlimitedBarcodes Empty = new UnlimitedBarcodes();
	}
}
