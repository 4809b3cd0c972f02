using System.Xml;

namespace PELVEDEX.Utility.Configuration
{
    /// <summary>
    /// Reads a settings file whose root element holds one element per section, each holding one
    /// element per key:
    /// &lt;Settings&gt;&lt;General&gt;&lt;InstallationKey&gt;...&lt;/InstallationKey&gt;&lt;/General&gt;&lt;/Settings&gt;.
    /// </summary>
    public static class ConfigurationSettings
    {
        private static XmlDocument settingsDocument = new XmlDocument();

        /// <summary>
        /// Loads the file; a missing or malformed file throws and leaves the earlier settings.
        /// </summary>
        public static void Initialize(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            settingsDocument = doc;
        }

        public static SettingsReader AppSettings
        {
            get { return new SettingsReader(settingsDocument); }
        }

        public class SettingsReader
        {
            private readonly XmlDocument document;

            internal SettingsReader(XmlDocument document)
            {
                this.document = document;
            }

            /// <summary>
            /// The text of the key's element inside the section's element, or null when either is absent.
            /// </summary>
            public string this[string section, string key]
            {
                get
                {
                    XmlElement sectionElement = document.DocumentElement == null ? null : document.DocumentElement[section];
                    XmlElement keyElement = sectionElement == null ? null : sectionElement[key];
                    return keyElement == null ? null : keyElement.InnerText;
                }
            }
        }
    }
}
