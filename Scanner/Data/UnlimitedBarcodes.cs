using System;
using System.Data.SqlServerCe;

namespace LorleTec.Obnevio.AccessControl.Scanner.Data
{
	/// <summary>
	/// Represents a strongly-typed collection of <coderef target="UnlimitedBarcode" /> objects.
	/// </summary>
	public class UnlimitedBarcodes : UnlimitedBarcodesBase
	{
		/// <summary>
		/// Get all UnlimitedBarcodes from storage.
		/// </summary>
		/// <returns>A strongly-typed <coderef type="UnlimitedBarcodes" /> collection of all retrieved <coderef type="UnlimitedBarcode" /> objects.</returns>
		public static UnlimitedBarcodes Get()
		{
			// Returns an empty collection rather than null when the table has no rows.
			UnlimitedBarcodes unlimitedBarcodes = new UnlimitedBarcodes();

			SqlCeConnection connection = null;
			SqlCeDataReader reader = null;
			try
			{
				// initialize connection and command
				connection = new SqlCeConnection(ConnectionString);
				SqlCeCommand command = new SqlCeCommand(
					"SELECT * FROM UnlimitedBarcodes",
					connection);
				command.CommandType = System.Data.CommandType.Text;

				// execute query
				connection.Open();
				reader = command.ExecuteReader();

				// load data from reader
				while (reader.Read())
				{
					UnlimitedBarcode _unlimitedBarcode = UnlimitedBarcodeBase.CreateFromReader(reader);
					unlimitedBarcodes.Add(_unlimitedBarcode);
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

			return unlimitedBarcodes;
		}

		/// <summary>
		/// Get UnlimitedBarcodes from storage by OrderLineItemId.
		/// </summary>
		/// <param name="OrderLineItemId"><i>System.Int32</i>: <coderef target="UnlimitedBarcode.OrderLineItemId" /> to get object(s) by.</param>
		/// <returns>A strongly-typed <coderef type="UnlimitedBarcodes" /> collection of all retrieved <coderef type="UnlimitedBarcode" /> objects matching supplied keys.</returns>
		public static UnlimitedBarcodes GetByOrderLineItemId(int OrderLineItemId)
		{
			UnlimitedBarcodes unlimitedBarcodes = new UnlimitedBarcodes();

			SqlCeConnection connection = null;
			SqlCeDataReader reader = null;
			try
			{
				// initialize connection and command
				connection = new SqlCeConnection(ConnectionString);
				SqlCeCommand command = new SqlCeCommand(
					"SELECT * FROM UnlimitedBarcodes WHERE OrderLineItemId = @OrderLineItemId", 
					connection);
				command.CommandType = System.Data.CommandType.Text;
				// The parameter is an int here while the column is read as Int64 elsewhere, so ids
				// above Int32.MaxValue cannot be looked up through this method.
				command.Parameters.AddWithValue("@OrderLineItemId", OrderLineItemId);

				// execute query
				connection.Open();
				reader = command.ExecuteReader();

				// load data from reader
				while (reader.Read())
				{
					UnlimitedBarcode _unlimitedBarcode = UnlimitedBarcodeBase.CreateFromReader(reader);
					unlimitedBarcodes.Add(_unlimitedBarcode);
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

			return unlimitedBarcodes;
		}

		/// <summary>
		/// Inserts multiple instances of a UnlimitedBarcodes collection.
		/// </summary>
		/// <param name="_unlimitedBarcodes">UnlimitedBarcodes object being persisted.</param>
		/// <returns>Returns the persisted <coderef type="UnlimitedBarcodes" /> collection.</returns>
		public static UnlimitedBarcodes Insert(UnlimitedBarcodes _unlimitedBarcodes)
		{
			for (int i = 0; i < _unlimitedBarcodes.Count; i++)
			{
				// Each barcode is inserted on its own connection; an error stops the loop with
				// earlier rows already stored.
				_unlimitedBarcodes[i] = UnlimitedBarcodeBase.Insert(_unlimitedBarcodes[i]);
			}

			return _unlimitedBarcodes;
		}

		/// <summary>
		/// Updates multiple instances of a UnlimitedBarcodes collection.
		/// </summary>
		/// <param name="_unlimitedBarcodes">UnlimitedBarcodes object being updated.</param>
		/// <returns>Returns the updated <coderef type="UnlimitedBarcodes" /> collection.</returns>
		public static UnlimitedBarcodes Update(UnlimitedBarcodes _unlimitedBarcodes)
		{
			for (int i = 0; i < _unlimitedBarcodes.Count; i++)
			{
				// Updates commit one by one; a failure leaves earlier items updated and later ones
				// untouched.
				_unlimitedBarcodes[i] = UnlimitedBarcodeBase.Update(_unlimitedBarcodes[i]);
			}

			return _unlimitedBarcodes;
		}
	}
}
