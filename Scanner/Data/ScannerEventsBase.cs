namespace LorleTec.Obnevio.AccessControl.Scanner.Data
{
	/// <summary>
	/// Represents a strongly-typed collection of <coderef target="T" /> types.
	/// </summary>
	public class ScannerEventsBase : ObjectsBase<ScannerEvent>
	{
		/// <summary>
		/// Represents an empty collection of ScannerEvents.
		/// </summary>
		public static ScannerEvents Empty = new ScannerEvents();
	}
}
