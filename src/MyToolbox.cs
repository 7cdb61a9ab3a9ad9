namespace YoubiiTube
{
    using System;
    using System.IO;
    using System.Xml.Linq;

    /// <summary>
    /// The program's settings: one XML file in the folder that AppData() names. The last search
    /// is an element under the root, the favourites are the children of YT_ID, each named "x" +
    /// video ID with its title in the attribute "title".
    /// </summary>
    public static class MyToolbox
    {
        public static string settingsXml = AppData() + "settings.xml";

        /// <summary>
        /// The program's own folder under the roaming application data folder, ending with a
        /// separator; made when missing.
        /// </summary>
        public static string AppData()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "YoubiiTube") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            return folder;
        }

        private static XDocument LoadSettings(string xmlFile)
        {
            return File.Exists(xmlFile) ? XDocument.Load(xmlFile) : new XDocument(new XElement("settings"));
        }

        /// <summary>
        /// The element of that name under the file's root, made (with the attribute, when one is
        /// named) and saved when missing.
        /// </summary>
        public static XElement SetXElement(string xmlFile, string name, string attributeName, string attributeValue)
        {
            XDocument doc = LoadSettings(xmlFile);
            XElement element = doc.Root.Element(name);
            if (element == null)
            {
                element = new XElement(name);
                if (attributeName != string.Empty)
                {
                    element.SetAttributeValue(attributeName, attributeValue);
                }
                doc.Root.Add(element);
                doc.Save(xmlFile);
            }
            return element;
        }

        public static void SaveXmlSetting(string key, string value)
        {
            XDocument doc = LoadSettings(settingsXml);
            doc.Root.SetElementValue(key, value);
            doc.Save(settingsXml);
        }

        public static string ReadXmlSetting(string key, string defaultValue)
        {
            return (string)LoadSettings(settingsXml).Root.Element(key) ?? defaultValue;
        }

        /// <summary>
        /// Keeps a favourite under YT_ID, once per video.
        /// </summary>
        public static void SaveToYT_ID(string name, string attributeName, string attributeValue)
        {
            XElement root = SetXElement(settingsXml, "YT_ID", "", "");
            if (root.Element(name) == null)
            {
                root.Add(new XElement(name, new XAttribute(attributeName, attributeValue)));
                root.Document.Save(settingsXml);
            }
        }

        public static void DeleteYT_ID(string name)
        {
            XElement root = SetXElement(settingsXml, "YT_ID", "", "");
            root.Elements(name).Remove();
            root.Document.Save(settingsXml);
        }
    }
}
