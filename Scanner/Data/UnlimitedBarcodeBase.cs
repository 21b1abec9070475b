/*
 * Maps a row of the UnlimitedBarcodes table in the local database to a 64-bit order line item id
 * and a barcode string, with static load, delete, insert and update operations. Each operation
 * opens its own connection from the inherited ConnectionString, runs one parameterized statement
 * and closes the connection in a finally block. Failures are rethrown as a plain Exception with
 * the original as its inner exception. GetByOrderLineItemId goes through CreateFromReader and
 * returns only the first matching row.
 */
using System;
using System.Data;
using LorleTec.Obnevio.AccessControl.Scanner;
using System.Data.SqlServerCe;

namespace LorleTec.Obnevio.AccessControl.Scanner.Data
{
	/// <summary>
	///		Strongly-typed class that represents a single record of table 'UnlimitedBarcodes'.
	/// </summary>
	/// <remarks>This is the base for the UnlimitedBarcode business object.</remarks>
	public class UnlimitedBarcodeBase : ObjectBase
	{
		internal long _orderLineItemId;

		/// <value>A <i>System.Int64</i> value.</value>
		public long OrderLineItemId
		{
			get { return _orderLineItemId; }
			set
			{
				_orderLineItemId = value;
			}
		}

		/// <summary>
		/// A null barcode means none. CreateFromReader leaves it null for a DBNull column, and
		/// Insert and Update turn a null back into DBNull through PrepareForSave.
		/// </summary>
		internal string _barcode;

		/// <value>A <i>System.String</i> value.</value>
		public string Barcode
		{
			get { return _barcode; }
			set
			{
				_barcode = value;
			}
		}

		/// <summary>
		/// Reads the current row of a reader that Read has already advanced. The id column is
		/// looked up as orderLineItemId. A DBNull id leaves 0 and a DBNull barcode leaves null.
		/// </summary>
		internal static UnlimitedBarcode CreateFromReader(SqlCeDataReader reader)
		{
			UnlimitedBarcode _retVal = new UnlimitedBarcode();

			if (!reader.IsDBNull(reader.GetOrdinal("orderLineItemId")))
				_retVal._orderLineItemId = reader.GetInt64(reader.GetOrdinal("orderLineItemId"));

			if (!reader.IsDBNull(reader.GetOrdinal("Barcode")))
				_retVal._barcode = reader.GetString(reader.GetOrdinal("Barcode"));

			return _retVal;
		}

		/// <summary>
		/// Deletes a single instance of UnlimitedBarcode.
		/// </summary>
		public static void DeleteByOrderLineItemId(long orderLineItemId)
		{
			SqlCeConnection connection = null;
			try
			{
				// initialize connection and command
				connection = new SqlCeConnection(ConnectionString);
				// Removes every row with this id, not just one. An id that is not present deletes
				// nothing and raises no error.
				SqlCeCommand command = new SqlCeCommand(
					"DELETE FROM UnlimitedBarcodes WHERE orderLineItemId = @orderLineItemId", 
					connection);
				command.CommandType = CommandType.Text;
				command.Parameters.AddWithValue("@orderLineItemId", orderLineItemId);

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
				// connection is still null if its constructor threw. The empty catch keeps the
				// resulting error from replacing the wrapped exception.
				try { connection.Close(); }
				catch { }
			}
		}

		/// <summary>
		/// Gets a single instance of UnlimitedBarcode based on its key fields.
		/// </summary>
		public static UnlimitedBarcode GetByOrderLineItemId(long orderLineItemId)
		{
			UnlimitedBarcode _retVal = null;

			SqlCeConnection connection = null;
			SqlCeDataReader reader = null;
			try
			{
				// initialize connection and command
				connection = new SqlCeConnection(ConnectionString);
				SqlCeCommand command = new SqlCeCommand(
					"SELECT * FROM UnlimitedBarcodes WHERE orderLineItemId = @orderLineItemId", 
					connection);
				command.CommandType = CommandType.Text;
				command.Parameters.AddWithValue("@orderLineItemId", orderLineItemId);

				// execute query
				connection.Open();
				reader = command.ExecuteReader();

				// When several rows share the id, only the first one the reader returns is used.
				// When none match, null is returned.
				if (reader.Read())
				{
					_retVal = CreateFromReader(reader);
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

			return _retVal;
		}

		/// <summary>
		/// Inserts a UnlimitedBarcode instance.
		/// </summary>
		public static UnlimitedBarcode Insert(UnlimitedBarcode _unlimitedBarcode)
		{
			SqlCeConnection connection = null;
			try
			{
				// initialize connection and command
				SqlCeCommand command = null;
				connection = new SqlCeConnection(ConnectionString);

				command = new SqlCeCommand("INSERT INTO UnlimitedBarcodes (OrderLineItemId, Barcode) VALUES (@OrderLineItemId, @Barcode)", connection);
				command.CommandType = CommandType.Text;
				// The long id is boxed and passes through PrepareForSave unchanged. Only a null
				// barcode is turned into DBNull, so a row with no barcode is stored as NULL.
				command.Parameters.AddWithValue("@OrderLineItemId", PrepareForSave(_unlimitedBarcode._orderLineItemId));
				command.Parameters.AddWithValue("@Barcode", PrepareForSave(_unlimitedBarcode._barcode));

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

			return _unlimitedBarcode;
		}

		/// <summary>
		/// Updates a UnlimitedBarcode instance.
		/// </summary>
		public static UnlimitedBarcode Update(UnlimitedBarcode _unlimitedBarcode)
		{
			SqlCeConnection connection = null;
			try
			{
				// initialize connection and command
				SqlCeCommand command = null;
				connection = new SqlCeConnection(ConnectionString);

				// Only Barcode is changed, and the id only selects the rows. Every row that shares
				// the id gets the same barcode.
				command = new SqlCeCommand("UPDATE UnlimitedBarcodes SET Barcode = @Barcode WHERE OrderLineItemId = @OrderLineItemId", connection);
				command.CommandType = CommandType.Text;
				command.Parameters.AddWithValue("@OrderLineItemId", PrepareForSave(_unlimitedBarcode._orderLineItemId));
				command.Parameters.AddWithValue("@Barcode", PrepareForSave(_unlimitedBarcode._barcode));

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

			return _unlimitedBarcode;
		}	}
}
