using System;
using System.Data.SqlServerCe;

namespace LorleTec.Obnevio.AccessControl.Scanner.Data
{
	/// <summary>
	/// Represents a strongly-typed collection of <coderef target="ScannerPerformance" /> objects.
	/// </summary>
	public class ScannerPerformances : ScannerPerformancesBase
	{
		/// <summary>
		/// Get all ScannerPerformances from storage.
		/// </summary>
		/// <returns>A strongly-typed <coderef type="ScannerPerformances" /> collection of all retrieved <coderef type="ScannerPerformance" /> objects.</returns>
		public static ScannerPerformances Get()
		{
			ScannerPerformances scannerPerformances = new ScannerPerformances();

			SqlCeConnection connection = null;
			SqlCeDataReader reader = null;
			try
			{
				// initialize connection and command
				connection = new SqlCeConnection(ConnectionString);
				SqlCeCommand command = new SqlCeCommand(
					"SELECT * FROM ScannerPerformances",
					connection);
				command.CommandType = System.Data.CommandType.Text;

				// execute query
				connection.Open();
				// Rows come back in whatever order the table yields, since the query has no ORDER
				// BY.
				reader = command.ExecuteReader();

				// load data from reader
				while (reader.Read())
				{
					ScannerPerformance _scannerPerformance = ScannerPerformanceBase.CreateFromReader(reader);
					scannerPerformances.Add(_scannerPerformance);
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

			return scannerPerformances;
		}

		/// <summary>
		/// Inserts multiple instances of a ScannerPerformances collection.
		/// </summary>
		/// <param name="scannerPerformances">ScannerPerformances object being persisted.</param>
		/// <returns>Returns the persisted <coderef type="ScannerPerformances" /> collection.</returns>
		public static ScannerPerformances Insert(ScannerPerformances scannerPerformances)
		{
			for (int i = 0; i < scannerPerformances.Count; i++)
			{
				// Items are inserted one by one on separate connections; a failing item leaves the
				// ones before it stored.
				scannerPerformances[i] = ScannerPerformanceBase.Insert(scannerPerformances[i]);
			}

			return scannerPerformances;
		}
	}
}
