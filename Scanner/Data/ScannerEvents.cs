using System;
using System.Data.SqlServerCe;

namespace LorleTec.Obnevio.AccessControl.Scanner.Data
{
	/// <summary>
	/// Represents a strongly-typed collection of <coderef target="ScannerEvent" /> objects.
	/// </summary>
	public class ScannerEvents : ScannerEventsBase
	{
		/// <summary>
		/// Get all ScannerEvents from storage.
		/// </summary>
		/// <returns>A strongly-typed <coderef type="ScannerEvents" /> collection of all retrieved <coderef type="ScannerEvent" /> objects.</returns>
		public static ScannerEvents Get()
		{
			// A fresh collection per call; an empty table yields an empty, non-null result.
			ScannerEvents scannerEvents = new ScannerEvents();

			SqlCeConnection connection = null;
			SqlCeDataReader reader = null;
			try
			{
				// initialize connection and command
				connection = new SqlCeConnection(ConnectionString);
				SqlCeCommand command = new SqlCeCommand(
					"SELECT * FROM ScannerEvents",
					connection);
				command.CommandType = System.Data.CommandType.Text;

				// execute query
				connection.Open();
				reader = command.ExecuteReader();

				// load data from reader
				while (reader.Read())
				{
					ScannerEvent _scannerEvent = ScannerEventBase.CreateFromReader(reader);
					scannerEvents.Add(_scannerEvent);
				}

				reader.Close();
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message, ex);
			}
			finally
			{
				// reader is null if the connection or query failed, and the empty catch absorbs
				// that.
				try { reader.Close(); }
				catch { }

				try { connection.Close(); }
				catch { }
			}

			return scannerEvents;
		}

		/// <summary>
		/// Inserts multiple instances of a ScannerEvents collection.
		/// </summary>
		/// <param name="scannerEvents">ScannerEvents object being persisted.</param>
		/// <returns>Returns the persisted <coderef type="ScannerEvents" /> collection.</returns>
		public static ScannerEvents Insert(ScannerEvents scannerEvents)
		{
			for (int i = 0; i < scannerEvents.Count; i++)
			{
				// Each link row is inserted on its own connection; a failing item leaves earlier
				// ones stored and skips the rest.
				scannerEvents[i] = ScannerEventBase.Insert(scannerEvents[i]);
			}

			return scannerEvents;
		}
	}
}
