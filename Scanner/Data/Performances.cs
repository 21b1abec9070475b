/*
 * Loads Performance rows from the SQL Server Compact database into a Performances list and writes
 * lists back item by item. Each reader method opens its own connection, runs one fixed query,
 * turns every row into a Performance through Performance.CreateFromReader and closes reader and
 * connection in finally. The three queries differ only in which rows they pick: all of them, those
 * linked for scanning, or those linked ones that have not ended. Insert and Update pass each
 * element to the matching Performance method and keep the result in its place.
 */
using System;
using System.Data.SqlServerCe;

namespace LorleTec.Obnevio.AccessControl.Scanner.Data
{
    public class PerformancesBase : ObjectsBase<Performance>
    {
        /// <summary>
        /// One shared instance: every user of Empty gets the same object, so adding to it changes
        /// it for all of them.
        /// </summary>
        public static Performances Empty = new Performances();
    }
    public class Performances : PerformancesBase
    {
        public static Performances Get()
        {
            // Reads every row of the Performances table in no set order, since there is no ORDER
            // BY. An empty table gives an empty list, not null.
            Performances returnValue = new Performances();
            SqlCeConnection cn = null;
            SqlCeDataReader reader = null;

            try
            {
                cn = new SqlCeConnection(ConnectionString);

                SqlCeCommand cmd = new SqlCeCommand("SELECT * FROM Performances", cn);
                cmd.CommandType = System.Data.CommandType.Text;

                cn.Open();
                reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    Performance item = Performance.CreateFromReader(reader);

                    returnValue.Add(item);
                }

                reader.Close();
            }
            catch (Exception ex)
            {
                // Keeps the same message and puts the original in InnerException, so callers can
                // still reach the SqlCeException details.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Each close has its own empty catch. If opening failed, reader is still null and
                // the call throws, and that must neither hide the exception from the try block nor
                // skip closing cn. On the normal path the reader is already closed.
                try
                {
                    reader.Close();
                }
                catch
                {
                }

                // cn is null when the SqlCeConnection constructor threw; the empty catch covers
                // that too.
                try
                {
                    cn.Close();
                }
                catch
                {
                }
            }

            return returnValue;
        }

        public static Performances GetScannablePerformances()
        {
            Performances returnValue = new Performances();

            SqlCeConnection cn = null;
            SqlCeDataReader reader = null;

            try
            {
                cn = new SqlCeConnection(ConnectionString);

                // Three branches are joined by UNION, which drops duplicate rows. They pick
                // performances linked in ScannerPerformances, performances whose event is in
                // ScannerEvents, and performances of events in Events when some Scanners row has
                // AllScannersScanAll = 1. Example: performance 7, linked directly and also through
                // its event 3, comes back once. When no Scanners row has the flag, the third
                // branch adds nothing.
                SqlCeCommand cmd = new SqlCeCommand("SELECT Performances.*" +
                                                        " FROM Performances " +
                                                        " INNER JOIN ScannerPerformances ON Performances.PerformanceId = ScannerPerformances.PerformanceId" +
                                                        " UNION" +
                                                        " SELECT Performances.*" +
                                                        " FROM Performances" +
                                                        " INNER JOIN ScannerEvents ON Performances.EventId = ScannerEvents.EventId" +
                                                        " UNION" +
                                                        " SELECT DISTINCT Performances.*" +
                                                        " FROM Performances" +
                                                        " INNER JOIN Events CROSS JOIN Scanners" +
                                                        " ON Performances.EventId = Events.EventId" +
                                                        " WHERE Scanners.AllScannersScanAll = 1" +
                                                        "", cn);
                cmd.CommandType = System.Data.CommandType.Text;

                cn.Open();
                reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    Performance item = Performance.CreateFromReader(reader);

                    returnValue.Add(item);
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
                catch
                {
                }

                try
                {
                    cn.Close();
                }
                catch
                {
                }
            }

            return returnValue;
        }

        public static Performances GetCurrent()
        {
            Performances returnValue = new Performances();

            SqlCeConnection cn = null;
            SqlCeDataReader reader = null;

            try
            {
                cn = new SqlCeConnection(ConnectionString);

                // Only the first two branches, each keeping rows whose EndDate is at or after the
                // current UTC time; there is no AllScannersScanAll branch here. Example: at 14:00
                // UTC, a performance ending at 14:00 is kept and one ending at 13:59 is not.
                SqlCeCommand cmd = new SqlCeCommand("SELECT Performances.*" +
                                                        " FROM Performances " +
                                                        " INNER JOIN ScannerPerformances ON Performances.PerformanceId = ScannerPerformances.PerformanceId" +
                                                        " where EndDate >= @EndDate1" +
                                                        " UNION" +
                                                        " SELECT Performances.*" +
                                                        " FROM Performances" +
                                                        " INNER JOIN ScannerEvents ON Performances.EventId = ScannerEvents.EventId" +
                                                        " where EndDate >= @EndDate2" +
                                                        "", cn);
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.Parameters.AddWithValue("@EndDate1", DateTime.UtcNow);
                cmd.Parameters.AddWithValue("@EndDate2", DateTime.UtcNow);

                cn.Open();
                reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    Performance item = Performance.CreateFromReader(reader);

                    returnValue.Add(item);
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
                catch
                {
                }

                try
                {
                    cn.Close();
                }
                catch
                {
                }
            }

            return returnValue;
        }

        public static Performances Insert(Performances performances)
        {
            // Replaces each element with what Performance.Insert returns and hands back the same
            // list object, not a copy. If one call throws, the elements before it are already
            // replaced and the rest are not.
            for (int i = 0; i < performances.Count; i++)
            {
                performances[i] = Performance.Insert(performances[i]);
            }

            return performances;
        }

        public static Performances Update(Performances performances)
        {
            // Same pattern as Insert, using Performance.Update.
            for (int i = 0; i < performances.Count; i++)
            {
                performances[i] = Performance.Update(performances[i]);
            }

            return performances;
        }
    }
}
