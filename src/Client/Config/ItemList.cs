/*
 * Loads the user's settings lazily from an XML file in the application-data folder and writes them
 * back on SaveConfig. The first call to InstanceOf reads the file, or starts from defaults when no
 * file exists. Later calls return the same object until ConfigFile is changed, which drops the
 * cached copy.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace PELDEBEX.Client.Config
{
    /// <summary>
    /// The user's settings, kept in a file in the user's settings folder.
    /// </summary>
    public class ItemList
    {
        private static string s_configFile = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PELDEBEX", "config.xml");
        private static ItemList s_instance;

        /// <summary>The settings file; pointing it at another file reads that file on next use.</summary>
        public static string ConfigFile
        {
            get => s_configFile;
            set
            {
                s_configFile = value;
                // Clearing the cache makes the next InstanceOf read the new file instead of
                // returning settings from the old one.
                s_instance = null;
            }
        }

        public static CalendarConfig Calendar => InstanceOf().CalendarConfig;

        public CalendarConfig CalendarConfig { get; set; } = new CalendarConfig();

        public static ItemList InstanceOf()
        {
            if (s_instance == null)
            {
                s_instance = new ItemList();
                if (File.Exists(s_configFile))
                {
                    using (FileStream stream = File.OpenRead(s_configFile))
                    {
                        // The deserialized object replaces the default one, so settings missing
                        // from the file keep their property defaults.
                        s_instance = (ItemList) new XmlSerializer(typeof(ItemList)).Deserialize(stream);
                    }
                }
            }
            return s_instance;
        }

        public void SaveConfig()
        {
            // Creates the settings folder on first save; File.Create then overwrites any earlier
            // file.
            Directory.CreateDirectory(Path.GetDirectoryName(s_configFile));
            using (FileStream stream = File.Create(s_configFile))
            {
                new XmlSerializer(typeof(ItemList)).Serialize(stream, this);
            }
        }
    }
}
