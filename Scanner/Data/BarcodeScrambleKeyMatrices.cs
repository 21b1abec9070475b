/*
 * Loads and saves BarcodeScrambleKeyMatrice records in a SQL Server Compact database through
 * static methods on the collection type. Get and GetByMatrixId each open their own connection from
 * the inherited ConnectionString, run one fixed query, turn every row into an element with
 * BarcodeScrambleKeyMatrice.CreateFromReader and return the filled collection. GetCount fetches
 * only a row count. Insert and Update run no SQL of their own; they hand each element to the
 * single-record methods.
 */
using System;
using System.Data.SqlServerCe;

namespace LorleTec.Obnevio.AccessControl.Scanner.Data
{
    /// <summary> 
    /// Collection of BarcodeScrambleKeyMatrice objects
    /// </summary> 
    public class BarcodeScrambleKeyMatrices : BarcodeScrambleKeyMatricesBase
    {
        /// <summary>
        /// Returns every row of the table as a new collection, and an empty table gives an empty
        /// collection rather than null. The query has no ORDER BY, so the database decides the row
        /// order.
        /// </summary>
        public static BarcodeScrambleKeyMatrices Get()
        {
            BarcodeScrambleKeyMatrices barcodeScrambleKeyMatrices = new BarcodeScrambleKeyMatrices();
            SqlCeConnection sqlCeConnection = null;
            SqlCeDataReader reader = null;
            try
            {
                sqlCeConnection = new SqlCeConnection(ConnectionString);
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = sqlCeConnection;
                cmd.CommandText = "SELECT * FROM BarcodeScrambleKeyMatrices";
                cmd.CommandType = System.Data.CommandType.Text;
                
                sqlCeConnection.Open();
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    BarcodeScrambleKeyMatrice barcodeScrambleKeyMatrice = BarcodeScrambleKeyMatrice.CreateFromReader(reader);
                    barcodeScrambleKeyMatrices.Add(barcodeScrambleKeyMatrice);
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                // The rethrow keeps the message and nests the original SqlCeException as
                // InnerException. A caller that filters on a specific exception type has to look
                // at InnerException.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // If the connection or command failed before ExecuteReader, reader is still null
                // here, and the empty catch absorbs that so the connection below is still closed.
                // After a normal run this is a second Close on a reader that is already closed.
                try { reader.Close(); }
                catch { }
                try { sqlCeConnection.Close(); }
                catch { }
            }
            return barcodeScrambleKeyMatrices;
        }

        public static int GetCount()
        {
            int count = 0;
            SqlCeConnection sqlCeConnection = null;
            try
            {
                sqlCeConnection = new SqlCeConnection(ConnectionString);
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = sqlCeConnection;
                // ExecuteScalar reads the first column of the single row that COUNT(1) produces,
                // so the alias is never read. An empty table gives 0.
                cmd.CommandText = "SELECT COUNT(1) BarcodeScrambleKeyMatrixCount FROM BarcodeScrambleKeyMatrices";
                cmd.CommandType = System.Data.CommandType.Text;

                sqlCeConnection.Open();
                count = (int)cmd.ExecuteScalar();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                try { sqlCeConnection.Close(); }
                catch { }
            }
            return count;
        }

        /// <summary>
        /// Collects every row whose MatrixId equals the argument. Several matches give several
        /// elements, and no match gives an empty collection, not null.
        /// </summary>
        public static BarcodeScrambleKeyMatrices GetByMatrixId(int matrixId)
        {
            BarcodeScrambleKeyMatrices barcodeScrambleKeyMatrices = new BarcodeScrambleKeyMatrices();
            SqlCeConnection sqlCeConnection = null;
            SqlCeDataReader reader = null;
            try
            {
                sqlCeConnection = new SqlCeConnection(ConnectionString);
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = sqlCeConnection;
                cmd.CommandText = "SELECT * FROM BarcodeScrambleKeyMatrices WHERE MatrixId = @MatrixId";
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.Parameters.AddWithValue("@MatrixId", PrepareForSave(matrixId));

                sqlCeConnection.Open();
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    BarcodeScrambleKeyMatrice barcodeScrambleKeyMatrice = BarcodeScrambleKeyMatrice.CreateFromReader(reader);
                    barcodeScrambleKeyMatrices.Add(barcodeScrambleKeyMatrice);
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
                try { sqlCeConnection.Close(); }
                catch { }
            }
            return barcodeScrambleKeyMatrices;
        }

        /// <summary>
        /// Passes each element to BarcodeScrambleKeyMatrice.Insert in index order and overwrites
        /// that slot with the returned object. The caller's collection is therefore changed in
        /// place and also returned. If one call throws, the loop stops, earlier slots already hold
        /// returned objects and later ones are untouched.
        /// </summary>
        public static BarcodeScrambleKeyMatrices Insert(BarcodeScrambleKeyMatrices barcodeScrambleKeyMatrices)
        {
            for (int i = 0; i < barcodeScrambleKeyMatrices.Count; i++)
            {
                barcodeScrambleKeyMatrices[i] = BarcodeScrambleKeyMatrice.Insert(barcodeScrambleKeyMatrices[i]);
            }
            return barcodeScrambleKeyMatrices;
        }

        /// <summary>
        /// Uses the same in-place loop as Insert, calling BarcodeScrambleKeyMatrice.Update for each
        /// element. An empty collection makes no calls.
        /// </summary>
        public static BarcodeScrambleKeyMatrices Update(BarcodeScrambleKeyMatrices barcodeScrambleKeyMatrices)
        {
            for (int i = 0; i < barcodeScrambleKeyMatrices.Count; i++)
            {
                barcodeScrambleKeyMatrices[i] = BarcodeScrambleKeyMatrice.Update(barcodeScrambleKeyMatrices[i]);
            }
            return barcodeScrambleKeyMatrices;
        }

    }
}
