using System;
using System.Data.SqlServerCe;

namespace LorleTec.Obnevio.AccessControl.Scanner.Data
{
	/// <summary>
	/// Represents a strongly-typed collection of <coderef target="Scanner" /> objects.
	/// </summary>
	public class Scanners : ScannersBase
	{
		/// <summary>
		/// Get all Scanners from storage.
		/// </summary>
		/// <returns>A strongly-typed <coderef type="Scanners" /> collection of all retrieved <coderef type="Scanner" /> objects.</returns>
		public static Scanners Get()
		{
			// The collection is built fresh on each call; an empty table returns an empty
			// collection, never null.
			Scanners scanners = new Scanners();

			SqlCeConnection connection = null;
			SqlCeDataReader reader = null;
			try
			{
				// initialize connection and command
				connection = new SqlCeConnection(ConnectionString);
				SqlCeCommand command = new SqlCeCommand(
					"SELECT * FROM Scanners",
					connection);
				command.CommandType = System.Data.CommandType.Text;

				// execute query
				connection.Open();
				reader = command.ExecuteReader();

				// load data from reader
				while (reader.Read())
				{
					Scanner _scanner = ScannerBase.CreateFromReader(reader);
					scanners.Add(_scanner);
				}

				reader.Close();
			}
			catch (Exception ex)
			{
				// The rethrow keeps the message and holds the original as InnerException, but
				// callers see only the base Exception type.
				throw new Exception(ex.Message, ex);
			}
			finally
			{
				// If the connection failed before ExecuteReader, reader is still null; the empty
				// catch swallows that and any double-close error.
				try { reader.Close(); }
				catch { }

				try { connection.Close(); }
				catch { }
			}

			return scanners;
		}

		/// <summary>
		/// Get count of Scanners from storage.
		/// </summary>
		/// <returns>A <i>System.Int32</i> containing the count of <coderef type="Scanner" /> objects.</returns>
		public static int GetCount()
		{
			int count = 0;

			SqlCeConnection connection = null;
			try
			{
				// initialize connection and command
				connection = new SqlCeConnection(ConnectionString);
				SqlCeCommand command = new SqlCeCommand(
					"SELECT COUNT(1) ScannerCount FROM Scanners",
					connection);
				command.CommandType = System.Data.CommandType.Text;

				// execute query
				connection.Open();
				// ExecuteScalar returns COUNT as a boxed int here; casting to int would throw if
				// the provider returned another numeric type.
				count = (int)command.ExecuteScalar();
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message, ex);
			}
			finally
			{
				try { connection.Close(); }
				catch { }
			}

			return count;
		}

		/// <summary>
		/// Get Scanners from storage by ScannerUid.
		/// </summary>
		/// <param name="scannerUid"><i>System.Guid</i>: <coderef target="Scanner.scannerUid" /> to get object(s) by.</param>
		/// <returns>A strongly-typed <coderef type="Scanners" /> collection of all retrieved <coderef type="Scanner" /> objects matching supplied keys.</returns>
		public static Scanners GetByScannerUid(Guid scannerUid)
		{
			Scanners scanners = new Scanners();

			SqlCeConnection connection = null;
			SqlCeDataReader reader = null;
			try
			{
				// initialize connection and command
				connection = new SqlCeConnection(ConnectionString);
				SqlCeCommand command = new SqlCeCommand(
					"SELECT * FROM Scanners WHERE ScannerUid = @ScannerUid",
					connection);
				command.CommandType = System.Data.CommandType.Text;
				// The Guid is passed as given; Guid.Empty is not converted to DBNull on reads, so
				// it simply matches no row unless one holds that value.
				command.Parameters.AddWithValue("@ScannerUid", scannerUid);

				// execute query
				connection.Open();
				reader = command.ExecuteReader();

				// load data from reader
				while (reader.Read())
				{
					Scanner _scanner = ScannerBase.CreateFromReader(reader);
					scanners.Add(_scanner);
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

			return scanners;
		}

		/// <summary>
		/// Inserts multiple instances of a Scanners collection.
		/// </summary>
		/// <param name="scanners">Scanners object being persisted.</param>
		/// <returns>Returns the persisted <coderef type="Scanners" /> collection.</returns>
		public static Scanners Insert(Scanners scanners)
		{
			// Each item is written on its own connection with no shared transaction, so a failure
			// midway leaves earlier rows inserted.
			for (int i = 0; i < scanners.Count; i++)
			{
				scanners[i] = ScannerBase.Insert(scanners[i]);
			}

			return scanners;
		}

		/// <summary>
		/// Updates multiple instances of a Scanners collection.
		/// </summary>
		/// <param name="scanners">Scanners object being updated.</param>
		/// <returns>Returns the updated <coderef type="Scanners" /> collection.</returns>
		public static Scanners Update(Scanners scanners)
		{
			for (int i = 0; i < scanners.Count; i++)
			{
				// As with Insert, each update commits on its own; an exception stops the loop with
				// earlier items already updated.
				scanners[i] = ScannerBase.Update(scanners[i]);
			}

			return scanners;
		}
	}
}
