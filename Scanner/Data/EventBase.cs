/*
 * Maps rows of the Events table in a SQL Server Compact database to Event objects and writes them
 * back. CreateFromReader copies the EventId and Name columns of the reader's current row into a
 * new Event, and GetByEventId uses it for the first row its query returns. Each static method
 * opens its own connection from ObjectBase.ConnectionString and runs one parameterized command. It
 * closes the connection in a finally block and rethrows any failure as a plain Exception that
 * keeps the original as its inner exception. Insert and Update pass field values through
 * ObjectBase.PrepareForSave and return the object they were given.
 */
#pragma warning disable 1591

using System;

namespace LorleTec.Obnevio.AccessControl.Scanner.Data {
	
	[Serializable()]
	public class EventBase : ObjectBase {
		
		// Private members 
		internal int _eventId;
		internal string _name;
		
		// Public members
		#region Public Properties
		
		public int EventId {
			get { return _eventId; } 
			set { _eventId = value;}
		} 
		
		public string Name {
			get { return _name; } 
			set { _name = value;}
		} 
		#endregion

		#region Static Methods

	    /// <summary>
	    /// Reads the reader's current row, so the caller must already have called Read and got
	    /// true. A DBNull column leaves its field at the default, 0 for the id and null for the
	    /// name. A column missing from the result set makes GetOrdinal fail.
	    /// </summary>
	    internal static Event CreateFromReader(System.Data.SqlServerCe.SqlCeDataReader reader) {
	        var instance = new Event();

	        if (!reader.IsDBNull(reader.GetOrdinal("EventId"))) {
	            instance._eventId = reader.GetInt32(reader.GetOrdinal("EventId"));
	        }

	        if (!reader.IsDBNull(reader.GetOrdinal("Name"))) {
	            instance._name = reader.GetString(reader.GetOrdinal("Name"));
	        }

	        return instance;
	    }
		#endregion

		#region Static Methods

	    /// <summary>
	    /// An id with no matching row is not an error; ExecuteNonQuery simply affects zero rows.
	    /// </summary>
	    public static void DeleteByEventId(int eventId) {
	        System.Data.SqlServerCe.SqlCeConnection dataConnection = null;

	        try {
	            dataConnection = new System.Data.SqlServerCe.SqlCeConnection(
	                ObjectBase.ConnectionString);
	            var dataCommand =
	                new System.Data.SqlServerCe.SqlCeCommand(
	                    "DELETE FROM [Events] WHERE [EventId] = @EventId", dataConnection);
	            dataCommand.CommandType = System.Data.CommandType.Text;

	            dataCommand.Parameters.AddWithValue("@EventId", eventId);

	            dataConnection.Open();
	            dataCommand.ExecuteNonQuery();
	        } catch (System.Exception ex) {
	            // Callers see System.Exception with the provider's message, and the provider
	            // exception is kept as InnerException.
	            throw new System.Exception(ex.Message, ex);
	        } finally {
	            try {
	                // If the connection constructor threw, dataConnection is still null here, and
	                // the resulting exception is swallowed by the empty catch, so the first error
	                // is the one that propagates.
	                dataConnection.Close();
	            } catch {
	            }
	        }
	    }

		/// <summary>
		/// Returns null when no row has this id, and only the first row read is used.
		/// </summary>
		public static Event GetByEventId(int eventId) {
		    Event returnValue = null;
		    System.Data.SqlServerCe.SqlCeConnection dataConnection = null;
		    System.Data.SqlServerCe.SqlCeDataReader reader = null;

	        try {
                dataConnection = new System.Data.SqlServerCe.SqlCeConnection(
                    ObjectBase.ConnectionString);
                var dataCommand =
                    new System.Data.SqlServerCe.SqlCeCommand("SELECT * FROM [Events] WHERE [EventId] = @EventId", dataConnection);
                dataCommand.CommandType = System.Data.CommandType.Text;

                dataCommand.Parameters.AddWithValue("@EventId", eventId);

                dataConnection.Open();

                reader = dataCommand.ExecuteReader();
                if (reader.Read()) {
                    returnValue = CreateFromReader(reader);
                }

                reader.Close();
	        } catch (System.Exception ex) {
	            throw new System.Exception(ex.Message, ex);
	        } finally {
	            try {
	                // The reader is closed here as well as in the try block, which covers the
	                // failure path. An exception from this second close, including the one from a
	                // null reader when ExecuteReader never ran, is swallowed.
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
		/// EventId is written from the object rather than generated, so the caller chooses the key
		/// for the new row.
		/// </summary>
		public static Event Insert(Event _event) {
		    System.Data.SqlServerCe.SqlCeConnection dataConnection = null;

		    try {
				System.Data.SqlServerCe.SqlCeCommand dataCommand = null;
                dataConnection = new System.Data.SqlServerCe.SqlCeConnection(
                    ObjectBase.ConnectionString);
                dataCommand =
                    new System.Data.SqlServerCe.SqlCeCommand("INSERT INTO [Events] ([EventId], [Name]) VALUES (@EventId, @Name)", dataConnection);
                dataCommand.CommandType = System.Data.CommandType.Text;

				dataCommand.Parameters.AddWithValue("@EventId", ObjectBase.PrepareForSave(_event._eventId));
				dataCommand.Parameters.AddWithValue("@Name", ObjectBase.PrepareForSave(_event._name));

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

			// The same instance comes back; nothing is read back from the database into it.
			return _event;		
		}

		/// <summary>
		/// Only Name is written, and the row is found by EventId. If no row has that id, nothing
		/// changes and no error is raised.
		/// </summary>
		public static Event Update(Event _event) {
		    System.Data.SqlServerCe.SqlCeConnection dataConnection = null;

			try {
				System.Data.SqlServerCe.SqlCeCommand dataCommand = null;
                dataConnection = new System.Data.SqlServerCe.SqlCeConnection(
                    ObjectBase.ConnectionString);
                dataCommand =
                    new System.Data.SqlServerCe.SqlCeCommand("UPDATE [Events] SET [Name] = @Name WHERE [EventId] = @EventId", dataConnection);
				dataCommand.CommandType = System.Data.CommandType.Text;

                dataCommand.Parameters.AddWithValue("@EventId", ObjectBase.PrepareForSave(_event._eventId));
                dataCommand.Parameters.AddWithValue("@Name", ObjectBase.PrepareForSave(_event._name));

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

			return _event;		
		}
		#endregion

        #region Constructors

        public EventBase() { }

        #endregion 
	}
}
