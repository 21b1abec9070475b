/*
 * Reads and writes the ServiceSettings table, which the code treats as one settings record: a
 * development URL, a production URL and a flag choosing between them. Get reads the first row
 * returned, and CreateFromReader derives selectedServiceURL from the flag at that moment. Update
 * writes the three stored columns to every row of the table and returns the same object. Each call
 * opens and closes its own connection from ObjectBase.ConnectionString and rethrows any failure as
 * a plain Exception wrapping the original.
 */
#pragma warning disable 1591

using System.Data.SqlServerCe;

namespace LorleTec.Obnevio.AccessControl.Scanner.Data
{
    [System.Serializable()]
    public class ServiceSettingsBase : ObjectBase
    {    
        // Private members 
        internal string _devServiceURL;
        internal string _prodServiceURL;
        internal bool _connectToDev;
        /// <summary>
        /// This field is not a column: CreateFromReader computes it and Update never saves it.
        /// </summary>
        internal string _selectedServiceURL;
        
        // Public members
        #region Public Properties

        public string devServiceURL {
            get { return _devServiceURL; } 
            set { _devServiceURL = value;}
        }

        public string prodServiceURL {
            get { return _prodServiceURL; } 
            set { _prodServiceURL = value;}
        }
        
        public bool connectToDev {
            get { return _connectToDev; } 
            set { _connectToDev = value;}
        }
        
        /// <summary>
        /// Assigning this property changes neither connectToDev nor the stored URLs. Changing
        /// connectToDev later does not recompute it; only a fresh Get does.
        /// </summary>
        public string selectedServiceURL
        {
            get { return _selectedServiceURL; }
            set { _selectedServiceURL = value; }
        }
        #endregion
        
        #region Static Methods

        internal static ServiceSettings CreateFromReader(SqlCeDataReader reader)
        {
            ServiceSettings instance = new ServiceSettings();

            if (!reader.IsDBNull(reader.GetOrdinal("DevServiceURL")))
            {
                instance._devServiceURL = reader.GetString(reader.GetOrdinal("DevServiceURL"));
            }

            if (!reader.IsDBNull(reader.GetOrdinal("ProdServiceURL")))
            {
                instance._prodServiceURL = reader.GetString(reader.GetOrdinal("ProdServiceURL"));
            }

            if (!reader.IsDBNull(reader.GetOrdinal("ConnectToDev"))) {
                instance._connectToDev = reader.GetBoolean(reader.GetOrdinal("ConnectToDev"));
            }

            // If ConnectToDev is true, the development URL is chosen. If it is false or NULL, the
            // field stays false and the production URL is chosen, which may itself be null if that
            // column was NULL.
            if(instance._connectToDev)
            {
                instance._selectedServiceURL = instance._devServiceURL;
            }
            else
            {
                instance._selectedServiceURL = instance._prodServiceURL;
            }
            return instance;
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Returns null when the table has no rows. The query has no ORDER BY, so if several rows
        /// exist, the database decides which one is read first and used.
        /// </summary>
        public static ServiceSettings Get()
        {
            ServiceSettings returnValue = null;
            System.Data.SqlServerCe.SqlCeConnection dataConnection = null;
            System.Data.SqlServerCe.SqlCeDataReader reader = null;

            try
            {
                dataConnection = new System.Data.SqlServerCe.SqlCeConnection(
                    ObjectBase.ConnectionString);
                System.Data.SqlServerCe.SqlCeCommand dataCommand =
                    new System.Data.SqlServerCe.SqlCeCommand("SELECT * FROM [ServiceSettings]", dataConnection);
                dataCommand.CommandType = System.Data.CommandType.Text;

                dataConnection.Open();

                reader = dataCommand.ExecuteReader();
                if (reader.Read())
                {
                    returnValue = CreateFromReader(reader);
                }

                reader.Close();
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message, ex);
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
                    dataConnection.Close();
                }
                catch
                {
                }
            }

            return returnValue;
        }

        /// <summary>
        /// The statement has no WHERE clause, so every row in the table receives these values. On
        /// an empty table nothing is written and no error is raised. The derived selectedServiceURL
        /// is not stored.
        /// </summary>
        public static ServiceSettings Update(ServiceSettings servicesettings)
		{
			System.Data.SqlServerCe.SqlCeConnection dataConnection = null;
			
			try {
				System.Data.SqlServerCe.SqlCeCommand dataCommand = null;
				dataConnection = new System.Data.SqlServerCe.SqlCeConnection(
						ObjectBase.ConnectionString);
				dataCommand =
				    new System.Data.SqlServerCe.SqlCeCommand(
				        "UPDATE [ServiceSettings] SET [DevServiceURL] = @DevServiceURL, [ProdServiceURL] = @ProdServiceUrl, [ConnectToDev] = @ConnectToDev",
				        dataConnection);
				dataCommand.CommandType = System.Data.CommandType.Text;

				dataCommand.Parameters.AddWithValue("@DevServiceURL", ObjectBase.PrepareForSave(servicesettings._devServiceURL));
				dataCommand.Parameters.AddWithValue("@ProdServiceURL", ObjectBase.PrepareForSave(servicesettings._prodServiceURL));
				dataCommand.Parameters.AddWithValue("@ConnectToDev", ObjectBase.PrepareForSave(servicesettings._connectToDev));

				dataConnection.Open();
				dataCommand.ExecuteNonQuery();
			} catch (System.Exception ex) {
				throw new System.Exception(ex.Message, ex);
			} finally {
				try {
					dataConnection.Close();
				} catch {}
			}
			
			return servicesettings;		
		}
		#endregion

        #region Constructors

        public ServiceSettingsBase()
        {
        }

        #endregion 
    }
}
