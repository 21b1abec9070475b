namespace LorleTec.Obnevio.AccessControl.Scanner.Data
{
	/// <summary>
	/// Represents a strongly-typed collection of <coderef target="T" /> types.
	/// </summary>
	public class ScannersBase : ObjectsBase<Scanner>
	{
		/// <summary>
		/// Represents an empty collection of Scanners.
		/// </summary>
		public static Scanners Empty = new Scanners();
	}
}
