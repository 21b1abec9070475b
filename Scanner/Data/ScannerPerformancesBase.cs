namespace LorleTec.Obnevio.AccessControl.Scanner.Data
{
	/// <summary>
	/// Represents a strongly-typed collection of <coderef target="T" /> types.
	/// </summary>
	public class ScannerPerformancesBase : ObjectsBase<ScannerPerformance>
	{
		/// <summary>
		/// Represents an empty collection of ScannerPerformances.
		/// </summary>
		public static ScannerPerformances Empty = new ScannerPerformances();
	}
}
