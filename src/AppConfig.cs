/*
 * Holds the two application settings, the default save directory and the serial port name, read
 * once from appSettings when an instance is built; the forms then read and overwrite them in
 * memory.
 */
using System.Collections.Specialized;
using System.Configuration;
using System.Xml.Serialization;

namespace ADM_Dataflow
{
    public class AppConfig
    {
        #region Private Data
        private string _DefaultDirectory;
        private string _ComPort;
        #endregion

        #region Primitive Properties
        public string DefaultDirectory
        {
            get { return _DefaultDirectory; }
            set { _DefaultDirectory = value; }
        }
        public string ComPort
        {
            get { return _ComPort; }
            set { _ComPort = value; }
        }
        #endregion

        #region Constructors
        // constructors filled from config file
        public AppConfig()
        {
            // Get the entire <appSettings> node
            NameValueCollection appConfig = ConfigurationManager.AppSettings;

            // Both keys must exist in appSettings: a missing key comes back null and ToString then
            // throws.
            this.DefaultDirectory = appConfig["DefaultDirectory"].ToString();
            this.ComPort = appConfig["ComPort"].ToString();
        }
        #endregion

    }
}
