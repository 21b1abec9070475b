/*
 * Adds only a public parameterless constructor to ServiceSettingsBase, which supplies all settings
 * data and access.
 */
namespace LorleTec.Obnevio.AccessControl.Scanner.Data
{

    [System.Serializable()]
    public class ServiceSettings : ServiceSettingsBase
    {
        #region Constructors

        public ServiceSettings()
        {
        }

        #endregion 
    }
}
