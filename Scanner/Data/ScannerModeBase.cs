/*
 * Reads and writes rows of the ScannerModes table, whose name column is called ScannerMode but is
 * exposed here as ScannerModeName. CreateFromReader builds a ScannerMode from the reader's current
 * row. GetByScannerModeId uses it for the first matching row, and when no row matches it returns a
 * new, unsaved mode with id 1 named "Entry" instead of null. As in the other data classes, each
 * method opens its own connection from ObjectBase.ConnectionString, runs one parameterized
 * statement, closes the connection in finally and rethrows any failure as a plain Exception that
 * wraps the original. Insert and Update return the instance passed in.
 */
#pragma warning disable 1591

using System;

namespace LorleTec.Obnevio.AccessControl.Scanner.Data {
	
	[Serializable()]
	public class ScannerModeBase : ObjectBase {
		
		// Private members 
		internal int _scannerModeId;
		internal string _scannerModeName;
		
		// Public members
		#region Public Properties
		
		public int ScannerModeId {
			get { return _scannerModeId; } 
			set { _scannerModeId = value;}
		} 
		
		public string ScannerModeName {
			get { return _scannerModeName; } 
			set { _scannerModeName = value;}
		} 
		#endregion

		#region Static Methods

	    /// <summary>
	    /// The caller must already have moved the reader onto a row. A DBNull id leaves 0 and a
	    /// DBNull name leaves null, both set through the properties, whose setters only assign.
	    /// </summary>
	    internal static ScannerMode CreateFromReader(System.Data.SqlServerCe.SqlCeDataReader reader) {
	        var instance = new ScannerMode();

	        if (!reader.IsDBNull(reader.GetOrdinal("ScannerModeId"))) {
	            instance.ScannerModeId = reader.GetInt32(reader.GetOrdinal("ScannerModeId"));
	        }

	        // The stored column is ScannerMode, while the property is ScannerModeName; Insert and
	        // Update use the same mapping.
	        if (!reader.IsDBNull(reader.GetOrdinal("ScannerMode"))) {
	            instance.ScannerModeName = reader.GetString(reader.GetOrdinal("ScannerMode"));
	        }

	        return instance;
	    }
		#endregion

		#region Static Methods

	    /// <summary>
	    /// An id with no matching row affects zero rows and raises no error.
	    /// </summary>
	    public static void DeleteByScannerModeId(int scannerModeId) {
	        System.Data.SqlServerCe.SqlCeConnection dataConnection = null;

	        try {
	            dataConnection = new System.Data.SqlServerCe.SqlCeConnection(
	                ObjectBase.ConnectionString);
	            var dataCommand =
	                new System.Data.SqlServerCe.SqlCeCommand(
	                    "DELETE FROM [ScannerModes] WHERE [ScannerModeId] = @ScannerModeId", dataConnection);
	            dataCommand.CommandType = System.Data.CommandType.Text;

	            dataCommand.Parameters.AddWithValue("@ScannerModeId", scannerModeId);

	            dataConnection.Open();
	            dataCommand.ExecuteNonQuery();
	        } catch (System.Exception ex) {
	            throw new System.Exception(ex.Message, ex);
	        } finally {
	            try {
	                dataConnection.Close();
	            } catch {
	            }
	        }
	    }

		/// <summary>
		/// A successful query never yields null here, because a missing row falls back to the
		/// built-in mode. For example, asking for an id that has no row returns ScannerModeId 1 and
		/// ScannerModeName "Entry", and this call does not store that fallback in the table. Errors
		/// from the query still propagate as a wrapped Exception.
		/// </summary>
		public static ScannerMode GetByScannerModeId(int scannerModeId) {
            ScannerMode returnValue = null;
		    System.Data.SqlServerCe.SqlCeConnection dataConnection = null;
		    System.Data.SqlServerCe.SqlCeDataReader reader = null;

	        try {
                dataConnection = new System.Data.SqlServerCe.SqlCeConnection(
                    ObjectBase.ConnectionString);
                var dataCommand =
                    new System.Data.SqlServerCe.SqlCeCommand("SELECT * FROM [ScannerModes] WHERE [ScannerModeId] = @scannerModeId", dataConnection);
                dataCommand.CommandType = System.Data.CommandType.Text;

                dataCommand.Parameters.AddWithValue("@ScannerModeId", scannerModeId);

                dataConnection.Open();

                reader = dataCommand.ExecuteReader();
                if (reader.Read()) {
                    returnValue = CreateFromReader(reader);
                } else {
                    // The fallback is a fresh object built in code. It is not read from the table,
                    // even if a row with id 1 exists under another name.
                    returnValue = new ScannerMode {ScannerModeId = 1, ScannerModeName = "Entry"};
                }

                reader.Close();
	        } catch (System.Exception ex) {
	            throw new System.Exception(ex.Message, ex);
	        } finally {
	            try {
	                // Closes the reader again so that the failure path is covered. A null reader,
	                // which happens when ExecuteReader never ran, is ignored through the empty
	                // catch.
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
		/// The caller supplies ScannerModeId, so the new row's key is whatever the object holds,
		/// including 0 if it was never set.
		/// </summary>
		public static ScannerMode Insert(ScannerMode _scannerMode) {
		    System.Data.SqlServerCe.SqlCeConnection dataConnection = null;

		    try {
				System.Data.SqlServerCe.SqlCeCommand dataCommand = null;
                dataConnection = new System.Data.SqlServerCe.SqlCeConnection(
                    ObjectBase.ConnectionString);
                dataCommand =
                    new System.Data.SqlServerCe.SqlCeCommand("INSERT INTO [ScannerModes] ([ScannerModeId], [ScannerMode]) VALUES (@ScannerModeId, @ScannerModeName)", dataConnection);
                dataCommand.CommandType = System.Data.CommandType.Text;

				dataCommand.Parameters.AddWithValue("@ScannerModeId", ObjectBase.PrepareForSave(_scannerMode.ScannerModeId));
				dataCommand.Parameters.AddWithValue("@ScannerModeName", ObjectBase.PrepareForSave(_scannerMode.ScannerModeName));

                dataConnection.Open();
                dataCommand.ExecuteNonQuery();
            } catch (System.Exception ex) {
                throw new System.Exception(ex.Message, ex);
            } finally {
                try {
                    dataConnection.Close();
                } catch {
                }
            }

			return _scannerMode;		
		}

		/// <summary>
		/// Only the name is changed, in the row found by ScannerModeId. If no row has that id,
		/// nothing is written and no error is raised.
		/// </summary>
		public static ScannerMode Update(ScannerMode _scannerMode) {
		    System.Data.SqlServerCe.SqlCeConnection dataConnection = null;

			try {
				System.Data.SqlServerCe.SqlCeCommand dataCommand = null;
                dataConnection = new System.Data.SqlServerCe.SqlCeConnection(
                    ObjectBase.ConnectionString);
                dataCommand =
                    new System.Data.SqlServerCe.SqlCeCommand("UPDATE [ScannerModes] SET [ScannerMode] = @ScannerModeName WHERE [ScannerModeId] = @ScannerModeId", dataConnection);
				dataCommand.CommandType = System.Data.CommandType.Text;

                dataCommand.Parameters.AddWithValue("@ScannerModeId", ObjectBase.PrepareForSave(_scannerMode.ScannerModeId));
                dataCommand.Parameters.AddWithValue("@ScannerModeName", ObjectBase.PrepareForSave(_scannerMode.ScannerModeName));

                dataConnection.Open();
                dataCommand.ExecuteNonQuery();
            } catch (System.Exception ex) {
                throw new System.Exception(ex.Message, ex);
            } finally {
                try {
                    dataConnection.Close();
                } catch {
                }
            }

			return _scannerMode;		
		}
		#endregion

        #region Constructors

        public ScannerModeBase() { }

        #endregion 
	}
}
