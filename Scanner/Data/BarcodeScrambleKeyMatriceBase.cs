/*
 * Maps one row of the BarcodeScrambleKeyMatrices table in the local SQL Server Compact database to
 * four integer fields, and provides static operations on that row. CreateFromReader fills an
 * instance from the reader's current row, and GetByBarcodeScrambleKeyMatrixId uses it to return
 * the first match or null. Insert, Update and DeleteByBarcodeScrambleKeyMatrixId each open their
 * own connection from the inherited ConnectionString, run one parameterized statement and close
 * the connection in a finally block. A failure inside the try is rethrown as a plain Exception
 * that keeps the original message and holds the original as its inner exception.
 */
using System;
using System.Data;
using LorleTec.Obnevio.AccessControl.Scanner;
using System.Data.SqlServerCe;

namespace LorleTec.Obnevio.AccessControl.Scanner.Data
{
	/// <summary>
	///		Strongly-typed class that represents a single record of table 'BarcodeScrambleKeyMatrices'.
	/// </summary>
	/// <remarks>This is the base for the BarcodeScrambleKeyMatrice business object.</remarks>
	public class BarcodeScrambleKeyMatriceBase : ObjectBase
	{
		/// <summary>
		/// Update and Delete use this key only in the WHERE clause. Insert writes it exactly as
		/// given, so an instance whose key was never set is inserted with key 0.
		/// </summary>
		internal int _barcodeScrambleKeyMatrixId;

		/// <value>A <i>System.Int32</i> value.</value>
		public int BarcodeScrambleKeyMatrixId
		{
			get { return _barcodeScrambleKeyMatrixId; }
			set
			{
				_barcodeScrambleKeyMatrixId = value;
			}
		}

		internal int _matrixId;

		/// <summary>
		/// This is the Id of the matrix using the rule
		/// </summary>
		/// <value>A <i>System.Int32</i> value.</value>
		public int MatrixId
		{
			get { return _matrixId; }
			set
			{
				_matrixId = value;
			}
		}

		internal int _search;

		/// <value>A <i>System.Int32</i> value.</value>
		public int Search
		{
			get { return _search; }
			set
			{
				_search = value;
			}
		}

		internal int _replace;

		/// <value>A <i>System.Int32</i> value.</value>
		public int Replace
		{
			get { return _replace; }
			set
			{
				_replace = value;
			}
		}

		/// <summary>
		/// Builds an instance from the row the reader is currently on, so the caller must already
		/// have called Read and got true. Each column is looked up by name. A DBNull column is
		/// skipped and its field keeps the default 0, so a NULL Search reads as 0 and cannot be
		/// told apart from a stored 0.
		/// </summary>
		internal static BarcodeScrambleKeyMatrice CreateFromReader(SqlCeDataReader reader)
		{
			BarcodeScrambleKeyMatrice _retVal = new BarcodeScrambleKeyMatrice();

			if (!reader.IsDBNull(reader.GetOrdinal("BarcodeScrambleKeyMatrixId")))
				_retVal._barcodeScrambleKeyMatrixId = reader.GetInt32(reader.GetOrdinal("BarcodeScrambleKeyMatrixId"));

			if (!reader.IsDBNull(reader.GetOrdinal("MatrixId")))
				_retVal._matrixId = reader.GetInt32(reader.GetOrdinal("MatrixId"));

			if (!reader.IsDBNull(reader.GetOrdinal("Search")))
				_retVal._search = reader.GetInt32(reader.GetOrdinal("Search"));

			if (!reader.IsDBNull(reader.GetOrdinal("Replace")))
				_retVal._replace = reader.GetInt32(reader.GetOrdinal("Replace"));

			return _retVal;
		}

		/// <summary>
		/// Deletes a single instance of BarcodeScrambleKeyMatrice.
		/// </summary>
		public static void DeleteByBarcodeScrambleKeyMatrixId(int barcodeScrambleKeyMatrixId)
		{
			SqlCeConnection connection = null;
			try
			{
				// initialize connection and command
				connection = new SqlCeConnection(ConnectionString);
				// Deletes every row whose key matches. When no row matches, the statement affects
				// nothing and no exception is raised.
				SqlCeCommand command = new SqlCeCommand(
					"DELETE FROM BarcodeScrambleKeyMatrices WHERE BarcodeScrambleKeyMatrixId = @BarcodeScrambleKeyMatrixId", 
					connection);
				command.CommandType = CommandType.Text;
				command.Parameters.AddWithValue("@BarcodeScrambleKeyMatrixId", barcodeScrambleKeyMatrixId);

				// execute query
				connection.Open();
				command.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				// Open and SQL errors are all wrapped in a plain Exception with the same message.
				// Callers must look at InnerException to reach the original exception type.
				throw new Exception(ex.Message, ex);
			}
			finally
			{
				// If the connection constructor threw, connection is still null and Close throws.
				// The empty catch swallows that error, so the exception wrapped in the catch block
				// is the one that propagates.
				try { connection.Close(); }
				catch { }
			}
		}

		/// <summary>
		/// Gets a single instance of BarcodeScrambleKeyMatrice based on its key fields.
		/// </summary>
		public static BarcodeScrambleKeyMatrice GetByBarcodeScrambleKeyMatrixId(int barcodeScrambleKeyMatrixId)
		{
			BarcodeScrambleKeyMatrice _retVal = null;

			SqlCeConnection connection = null;
			SqlCeDataReader reader = null;
			try
			{
				// initialize connection and command
				connection = new SqlCeConnection(ConnectionString);
				SqlCeCommand command = new SqlCeCommand(
					"SELECT * FROM BarcodeScrambleKeyMatrices WHERE BarcodeScrambleKeyMatrixId = @BarcodeScrambleKeyMatrixId", 
					connection);
				command.CommandType = CommandType.Text;
				command.Parameters.AddWithValue("@BarcodeScrambleKeyMatrixId", barcodeScrambleKeyMatrixId);

				// execute query
				connection.Open();
				reader = command.ExecuteReader();

				// Only the first row is read. If the key matches nothing, _retVal stays null and
				// null is returned.
				if (reader.Read())
				{
					_retVal = CreateFromReader(reader);
				}

				// The reader is closed here on success and again in finally. That second Close
				// sits in its own try, so any error from it is ignored, including the one raised
				// when reader is still null because the command failed.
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

			return _retVal;
		}

		/// <summary>
		/// Inserts a BarcodeScrambleKeyMatrice instance.
		/// </summary>
		public static BarcodeScrambleKeyMatrice Insert(BarcodeScrambleKeyMatrice barcodeScrambleKeyMatrice)
		{
			SqlCeConnection connection = null;
			try
			{
				// initialize connection and command
				SqlCeCommand command = null;
				connection = new SqlCeConnection(ConnectionString);

				command = new SqlCeCommand("INSERT INTO BarcodeScrambleKeyMatrices (BarcodeScrambleKeyMatrixId, MatrixId, Search, Replace) VALUES (@BarcodeScrambleKeyMatrixId, @MatrixId, @Search, @Replace)", connection);
				command.CommandType = CommandType.Text;
				// PrepareForSave gets boxed ints, which are neither null, Guid nor DateTime, so
				// every value passes through unchanged. For example, a Search of 0 is stored as 0,
				// not as NULL.
				command.Parameters.AddWithValue("@BarcodeScrambleKeyMatrixId", PrepareForSave(barcodeScrambleKeyMatrice._barcodeScrambleKeyMatrixId));
				command.Parameters.AddWithValue("@MatrixId", PrepareForSave(barcodeScrambleKeyMatrice._matrixId));
				command.Parameters.AddWithValue("@Search", PrepareForSave(barcodeScrambleKeyMatrice._search));
				command.Parameters.AddWithValue("@Replace", PrepareForSave(barcodeScrambleKeyMatrice._replace));

				// execute query
				connection.Open();
				command.ExecuteNonQuery();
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

			// Returns the same instance that was passed in; nothing is read back from the
			// database.
			return barcodeScrambleKeyMatrice;
		}

		/// <summary>
		/// Updates a BarcodeScrambleKeyMatrice instance.
		/// </summary>
		public static BarcodeScrambleKeyMatrice Update(BarcodeScrambleKeyMatrice barcodeScrambleKeyMatrice)
		{
			SqlCeConnection connection = null;
			try
			{
				// initialize connection and command
				SqlCeCommand command = null;
				connection = new SqlCeConnection(ConnectionString);

				// Only MatrixId, Search and Replace are written. The key selects the row and
				// cannot be changed through Update. If no row has that key, nothing is updated and
				// no error is raised, because the affected-row count is ignored.
				command = new SqlCeCommand("UPDATE BarcodeScrambleKeyMatrices SET MatrixId = @MatrixId, Search = @Search, Replace = @Replace WHERE BarcodeScrambleKeyMatrixId = @BarcodeScrambleKeyMatrixId", connection);
				command.CommandType = CommandType.Text;
				command.Parameters.AddWithValue("@BarcodeScrambleKeyMatrixId", PrepareForSave(barcodeScrambleKeyMatrice._barcodeScrambleKeyMatrixId));
				command.Parameters.AddWithValue("@MatrixId", PrepareForSave(barcodeScrambleKeyMatrice._matrixId));
				command.Parameters.AddWithValue("@Search", PrepareForSave(barcodeScrambleKeyMatrice._search));
				command.Parameters.AddWithValue("@Replace", PrepareForSave(barcodeScrambleKeyMatrice._replace));

				// execute query
				connection.Open();
				command.ExecuteNonQuery();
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

			return barcodeScrambleKeyMatrice;
		}	}
}
