/*
 * Loads every key/value pair under appSettings in an App.config file beside the running assembly
 * into one shared NameValueCollection. The static constructor does this once, before Settings is
 * first used.
 */
using System.Collections.Specialized;
using System.Reflection;
using System.IO;
using System.Xml;

namespace LorleTec.Obnevio.AccessControl.Scanner
{
    public static class MobileConfiguration
    {
        public static NameValueCollection Settings;
        static MobileConfiguration()
        {
            // CodeBase is a URI string, so it is wrapped in Uri and LocalPath is taken to get a
            // file path whose directory is the application folder.
            string appPath = Path.GetDirectoryName(new System.Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
            string appConfigPath = Path.Combine(appPath, "App.config");
            if (!File.Exists(appConfigPath))
            {
                // Because this throws from a static constructor, callers see a
                // TypeInitializationException on first access.
                throw new FileNotFoundException(string.Format("Application configuration file '{0}' not found.", appConfigPath));
            }

            // Read XML file
            XmlDocument doc = new XmlDocument();
            doc.Load(appConfigPath);

            // Read application setting nodes
            XmlNodeList nodeList = doc.GetElementsByTagName("appSettings");
            Settings = new NameValueCollection();

            foreach (XmlNode node in nodeList)
            {
                foreach (XmlNode appSetting in node.ChildNodes)
                {
                    // Each child node must carry both attributes, or this throws. A repeated key
                    // is appended as a second value rather than replacing the first.
                    Settings.Add(appSetting.Attributes["key"].Value, appSetting.Attributes["value"].Value);
                }
            }
        }
    }
}
