/*
 * Loads every row of the Gates table into a Gates collection, building each item with
 * Gate.CreateFromReader, and saves a whole collection by passing each element to Gate.Insert or
 * Gate.Update. Get opens its own connection and closes the reader and connection in finally. Any
 * failure is rethrown as a plain Exception that keeps the original as InnerException.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;

namespace LorleTec.Obnevio.AccessControl.Scanner.Data
{
    public class GatesBase : ObjectsBase<Gate>
    {
        /// <summary>
        /// A single instance created once when the type initializes and shared by every caller that
        /// reads Empty.
        /// </summary>
        public static Gates Empty = new Gates();
    }

    public class Gates : GatesBase
    {
        public static Gates Get()
        {
            Gates gates = new Gates();
            SqlCeConnection cn = null;
            SqlCeDataReader reader = null;

            try
            {
                cn = new SqlCeConnection(ConnectionString);
                SqlCeCommand cmd = new SqlCeCommand("SELECT * FROM Gates", cn);
                cmd.CommandType = CommandType.Text;
                cn.Open();
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    Gate item = Gate.CreateFromReader(reader);
                    gates.Add(item);
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                try
                {
                    reader.Close();
                }
                catch { }
                try
                {
                    cn.Close();
                }
                catch { }
            }

            return gates;
        }

        public static Gates Insert(Gates gates)
        {
            // Each slot is replaced with what Gate.Insert returns. If one call throws, earlier
            // slots are already replaced and later ones are left untouched.
            for (int i = 0; i < gates.Count; i++)
                gates[i] = Gate.Insert(gates[i]);
            return gates;
        }

        public static Gates Update(Gates gates)
        {
            for (int i = 0; i < gates.Count; i++)
                gates[i] = Gate.Update(gates[i]);
            return gates;
        }
    }
}
