using System;
using System.Data.SqlServerCe;

namespace LorleTec.Obnevio.AccessControl.Scanner.Data
{
	/// <summary>
	/// Represents a strongly-typed collection of <coderef target="Event" /> objects.
	/// </summary>
	public class Events : EventsBase
	{
		/// <summary>
		/// Get all Events from storage.
		/// </summary>
		/// <returns>A strongly-typed <coderef type="Events" /> collection of all retrieved <coderef type="Event" /> objects.</returns>
		public static Events Get()
		{
			Events _events = new Events();

			SqlCeConnection connection = null;
			SqlCeDataReader reader = null;
			try
			{
				// initialize connection and command
				connection = new SqlCeConnection(ConnectionString);
				SqlCeCommand command = new SqlCeCommand(
					"SELECT * FROM Events",
					connection);
				command.CommandType = System.Data.CommandType.Text;

				// execute query
				connection.Open();
				// Every column is selected and mapped by name in EventBase.CreateFromReader, so
				// renaming a column breaks loading.
				reader = command.ExecuteReader();

				// load data from reader
				while (reader.Read())
				{
					Event _event = EventBase.CreateFromReader(reader);
					_events.Add(_event);
				}

				reader.Close();
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message, ex);
			}
			finally
			{
				try { reader.Close(); }
				catch { }

				try { connection.Close(); }
				catch { }
			}

			return _events;
		}

		/// <summary>
		/// Inserts multiple instances of a Events collection.
		/// </summary>
		/// <param name="_events">Events object being persisted.</param>
		/// <returns>Returns the persisted <coderef type="Events" /> collection.</returns>
		public static Events Insert(Events _events)
		{
			for (int i = 0; i < _events.Count; i++)
			{
				// Each event is inserted on its own connection; a failure partway leaves earlier
				// events committed.
				_events[i] = EventBase.Insert(_events[i]);
			}

			return _events;
		}

		/// <summary>
		/// Updates multiple instances of a Events collection.
		/// </summary>
		/// <param name="_events">Events object being updated.</param>
		/// <returns>Returns the updated <coderef type="Events" /> collection.</returns>
		public static Events Update(Events _events)
		{
			for (int i = 0; i < _events.Count; i++)
			{
				// Updates run one at a time with no transaction; an exception stops the loop after
				// earlier events are already updated.
				_events[i] = EventBase.Update(_events[i]);
			}

			return _events;
		}
	}
}
