/*
 * Persists barcode scan records in the Scans table of a SQL Server Compact database.
 * CreateFromReader turns the reader's current row into a Scan. GetByScanId and
 * GetByBarcodeSuccessful call it for the first row they read and return null when there is none.
 * Each method builds its own connection from ConnectionString, runs one parameterized command,
 * closes the connection in finally and rethrows failures as a plain Exception with the original
 * inside. Insert writes every column except ScanId and Exported, while Update writes all of them
 * to the row whose ScanId matches; both return the object they were given.
 */
#pragma warning disable 1591

using System;
using System.Data;
using System.Data.SqlServerCe;

namespace LorleTec.Obnevio.AccessControl.Scanner.Data {
	
	[Serializable()]
	public class ScanBase : ObjectBase {
		
		// Private members 
		internal int _scanId;
		internal string _barcode;
		internal bool _successful;
		internal string _message;
		/// <summary>
		/// Stored and compared exactly as read or assigned; this class does no time-zone
		/// conversion.
		/// </summary>
		internal DateTime _utcTime;
		/// <summary>
		/// Insert does not write this field; only Update stores it and only CreateFromReader reads
		/// it.
		/// </summary>
		internal bool _exported;
		internal int _barcodeTypeId;
		internal int _scannerMode;
		internal int _scanType;

	    // Public members
		#region Public Properties

	    public int ScanId
	    {
	        get { return _scanId; }
	        set { _scanId = value;}
	    }

	    public string Barcode
	    {
	        get { return _barcode; }
	        set { _barcode = value;}
	    }

	    public bool Successful
	    {
	        get { return _successful; }
	        set { _successful = value;}
	    }

	    public string Message
	    {
	        get { return _message; }
	        set { _message = value;}
	    }

	    public DateTime UtcTime
	    {
	        get { return _utcTime; }
	        set { _utcTime = value;}
	    }

	    public bool Exported
	    {
	        get { return _exported; }
	        set { _exported = value;}
	    }

	    public int BarcodeTypeId
	    {
	        get { return _barcodeTypeId; }
	        set { _barcodeTypeId = value;}
	    }

		public int ScannerMode
		{
		    get { return _scannerMode; }
		    set { _scannerMode = value; }
		}

		public int ScanType
		{
		    get { return _scanType; }
		    set { _scanType = value; }
		}
		#endregion

		#region Static Methods

	    /// <summary>
	    /// The caller must have positioned the reader on a row with Read. Each DBNull column leaves
	    /// its field at the default: 0 for ints, false for bools, null for strings and
	    /// DateTime.MinValue for the time. A missing column makes GetOrdinal fail.
	    /// </summary>
	    internal static Scan CreateFromReader(SqlCeDataReader reader) {
	        var instance = new Scan();

	        if (!reader.IsDBNull(reader.GetOrdinal("ScanId"))) {
	            instance._scanId = reader.GetInt32(reader.GetOrdinal("ScanId"));
	        }

	        if (!reader.IsDBNull(reader.GetOrdinal("Barcode"))) {
	            instance._barcode = reader.GetString(reader.GetOrdinal("Barcode"));
	        }

	        if (!reader.IsDBNull(reader.GetOrdinal("Successful"))) {
	            instance._successful = reader.GetBoolean(reader.GetOrdinal("Successful"));
	        }

	        if (!reader.IsDBNull(reader.GetOrdinal("Message"))) {
	            instance._message = reader.GetString(reader.GetOrdinal("Message"));
	        }

	        if (!reader.IsDBNull(reader.GetOrdinal("UtcTime"))) {
	            // UtcTime and Exported are set through their properties rather than their fields,
	            // but those setters only assign, so the result is the same.
	            instance.UtcTime = reader.GetDateTime(reader.GetOrdinal("UtcTime"));
	        }

	        if (!reader.IsDBNull(reader.GetOrdinal("Exported"))) {
	            instance.Exported = reader.GetBoolean(reader.GetOrdinal("Exported"));
	        }

	        if (!reader.IsDBNull(reader.GetOrdinal("BarcodeTypeId"))) {
	            instance._barcodeTypeId = reader.GetInt32(reader.GetOrdinal("BarcodeTypeId"));
	        }

	        if (!reader.IsDBNull(reader.GetOrdinal("ScannerMode")))
	        {
	            instance._scannerMode = reader.GetInt32(reader.GetOrdinal("ScannerMode"));
	        }

	        if (!reader.IsDBNull(reader.GetOrdinal("ScanType")))
	        {
	            instance._scanType = reader.GetInt32(reader.GetOrdinal("ScanType"));
	        }

	        return instance;
	    }
		#endregion

		#region Static Methods

	    /// <summary>
	    /// Deleting a ScanId that has no row affects zero rows and raises no error.
	    /// </summary>
	    public static void DeleteByScanId(int scanId) {
	        SqlCeConnection dataConnection = null;

	        try {
	            dataConnection = new SqlCeConnection(ConnectionString);
	            var dataCommand = new SqlCeCommand("DELETE FROM [Scans] WHERE [ScanId] = @ScanId", dataConnection);
	            dataCommand.CommandType = CommandType.Text;

	            dataCommand.Parameters.AddWithValue("@ScanId", scanId);

	            dataConnection.Open();
	            dataCommand.ExecuteNonQuery();
	        } catch (Exception ex) {
	            throw new Exception(ex.Message, ex);
	        } finally {
	            try {
	                // If the connection constructor threw, dataConnection is null and the
	                // exception from Close is swallowed, so the original error is what propagates.
	                dataConnection.Close();
	            } catch {
	            }
	        }
	    }

	    /// <summary>
	    /// Returns null when no scan has this id.
	    /// </summary>
	    public static Scan GetByScanId(int scanId) {
	        Scan returnValue = null;
	        SqlCeConnection dataConnection = null;
	        SqlCeDataReader reader = null;

	        try {
	            dataConnection = new SqlCeConnection(ConnectionString);
	            var dataCommand = new SqlCeCommand("SELECT * FROM [Scans] WHERE [ScanId] = @ScanId", dataConnection);
	            dataCommand.CommandType = CommandType.Text;

	            dataCommand.Parameters.AddWithValue("@ScanId", scanId);

	            dataConnection.Open();

	            reader = dataCommand.ExecuteReader();
	            if (reader.Read()) {
	                returnValue = CreateFromReader(reader);
	            }

	            reader.Close();
	        } catch (Exception ex) {
	            throw new Exception(ex.Message, ex);
	        } finally {
	            try {
	                // Closes the reader a second time so that the failure path is covered too. A
	                // null reader, or an error from closing again, is swallowed.
	                reader.Close();
	            } catch {
	            }

	            try {
	                dataConnection.Close();
	            } catch {
	            }
	        }

	        return returnValue;
	    }

		/// <summary>
		/// Returns the most recent scan of this barcode with the given Successful flag, because the
		/// query sorts by UTCTime descending and only the first row is read. For example, if a
		/// barcode has two successful scans, the later one comes back. The result is null when no
		/// such scan exists, and also whenever the barcode is listed in UnlimitedBarcodes, since
		/// the NOT IN condition then excludes every row.
		/// </summary>
		public static Scan GetByBarcodeSuccessful(string barcode, bool successful) {
		    Scan returnValue = null;
		    SqlCeConnection dataConnection = null;
		    SqlCeDataReader reader = null;

	        try {
			    dataConnection = new SqlCeConnection(ConnectionString);
			    var dataCommand = new SqlCeCommand("SELECT * FROM [Scans] WHERE [Barcode] = @Barcode AND [Successful] = @Successful and @Barcode not in (select Barcode from UnlimitedBarcodes) Order By UTCTime Desc", dataConnection);
    			dataCommand.CommandType = CommandType.Text;
				
				dataCommand.Parameters.AddWithValue("@Barcode", barcode);
				dataCommand.Parameters.AddWithValue("@Successful", successful);

    			dataConnection.Open();

				reader = dataCommand.ExecuteReader();
				if (reader.Read()) {
                		returnValue = CreateFromReader(reader); 
				}
					
                reader.Close();
		    } catch (Exception ex) {
		        throw new Exception(ex.Message, ex);
		    } finally {
		        try {
					reader.Close();
		        } catch {
		        }

                try {
                    dataConnection.Close();
                } catch {
                }
		    }

            return returnValue;
		}

		/// <summary>
		/// ScanId and Exported are left out of the column list, so their stored values come from
		/// the table definition. The passed object's _scanId is not read back afterwards and keeps
		/// whatever value it had.
		/// </summary>
		public static Scan Insert(Scan scan) {
		    SqlCeConnection dataConnection = null;

		    try {
				SqlCeCommand dataCommand = null;
                dataConnection = new SqlCeConnection(ConnectionString);
			    dataCommand =
			        new SqlCeCommand("INSERT INTO [Scans] ([Barcode], [Successful], [Message], [UtcTime], [BarcodeTypeId], [ScannerMode], [ScanType]) VALUES (@Barcode, @Successful, @Message, @UtcTime, @BarcodeTypeId, @ScannerMode, @ScanType)",
			                     dataConnection);
			    dataCommand.CommandType = CommandType.Text;

			    dataCommand.Parameters.AddWithValue("@Barcode", PrepareForSave(scan._barcode));
			    dataCommand.Parameters.AddWithValue("@Successful", PrepareForSave(scan._successful));
			    dataCommand.Parameters.AddWithValue("@Message", PrepareForSave(scan._message));
			    dataCommand.Parameters.AddWithValue("@UtcTime", PrepareForSave(scan._utcTime));
			    dataCommand.Parameters.AddWithValue("@BarcodeTypeId", PrepareForSave(scan._barcodeTypeId));
                dataCommand.Parameters.AddWithValue("@ScannerMode", PrepareForSave(scan._scannerMode));
                dataCommand.Parameters.AddWithValue("@ScanType", PrepareForSave(scan._scanType));

			    dataConnection.Open();
			    dataCommand.ExecuteNonQuery();
			} catch (Exception ex) {
			    throw new Exception(ex.Message, ex);
			} finally {
			    try {
			        dataConnection.Close();
			    } catch {}
			}

			// Returns the caller's instance unchanged; it does not reflect any value the database
			// assigned.
			return scan;		
		}

		/// <summary>
		/// Rewrites every column, including Exported, of the row whose ScanId equals scan._scanId.
		/// If no row matches, nothing changes and no error is raised.
		/// </summary>
		public static Scan Update(Scan scan) {
		    SqlCeConnection dataConnection = null;

			try {
				SqlCeCommand dataCommand = null;
                dataConnection = new SqlCeConnection(ConnectionString);
			    // The AddWithValue calls below bind to these placeholders rather than to the
			    // column names: ScannerMode takes @ScannerModeId, ScanType takes @ScanTypeId and
			    // the key takes @ScanID.
			    dataCommand =
			        new SqlCeCommand(
			            "UPDATE [Scans] SET [Barcode] = @Barcode, [Successful] = @Successful, [Message] = @Message, [UtcTime] = @UtcTime, [Exported] = @Exported, [BarcodeTypeId] = @BarcodeTypeId, [ScannerMode] = @ScannerModeId, [ScanType] = @ScanTypeId WHERE [ScanId] = @ScanID",
			            dataConnection);
				dataCommand.CommandType = CommandType.Text;

				dataCommand.Parameters.AddWithValue("@ScanId", PrepareForSave(scan._scanId));
				dataCommand.Parameters.AddWithValue("@Barcode", PrepareForSave(scan._barcode));
				dataCommand.Parameters.AddWithValue("@Successful", PrepareForSave(scan._successful));
				dataCommand.Parameters.AddWithValue("@Message", PrepareForSave(scan._message));
				dataCommand.Parameters.AddWithValue("@UtcTime", PrepareForSave(scan._utcTime));
				dataCommand.Parameters.AddWithValue("@Exported", PrepareForSave(scan._exported));
				dataCommand.Parameters.AddWithValue("@BarcodeTypeId", PrepareForSave(scan._barcodeTypeId));
                dataCommand.Parameters.AddWithValue("@ScannerModeId", PrepareForSave(scan._scannerMode));
                dataCommand.Parameters.AddWithValue("@ScanTypeID", PrepareForSave(scan._scanType));

                dataConnection.Open();
                dataCommand.ExecuteNonQuery();
            } catch (Exception ex) {
                throw new Exception(ex.Message, ex);
            } finally {
                try {
                    dataConnection.Close();
                } catch {
                }
            }

			return scan;		
		}
		#endregion

        #region Constructors

        public ScanBase() { }

        #endregion 
	}
}
