namespace LorleTec.Obnevio.AccessControl.Scanner.Data
{
	/// <summary>
	/// Represents a strongly-typed collection of <coderef target="T" /> types.
	/// </summary>
	public class EventsBase : ObjectsBase<Event>
	{
		/// <summary>
		/// Represents an empty collection of Events.
		/// </summary>
		public static Events Empty = new Events();
	}
}
