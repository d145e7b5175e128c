using System;
using System.IO;
using System.Xml;
using Install_UI.Frame;

namespace Install_UI
{
    /// <summary>
    /// Reads the installed product's OptionInfo.xml.
    /// </summary>
    public class XmlHandle
    {
        private XmlDocument xmlDocument = new XmlDocument();

        /// <summary>
        /// Sets path to OptionInfo.xml under the product's registered Path; returns whether that file
        /// exists. path stays as it was when no Path is registered.
        /// </summary>
        public bool GetOptionInfoXmlPath(ref string path)
        {
            string installedPath = TALRETECFinish.GetInstalledPath();

            if (string.IsNullOrEmpty(installedPath))
            {
                return false;
            }

            path = Path.Combine(installedPath, TALRETECPrepare.binOptionInfoFilePath);
            return File.Exists(path);
        }

        public bool LoadXml(string path)
        {
            try
            {
                xmlDocument.Load(path);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The attribute of the node at the XPath nodePath; false when the node or the attribute is missing.
        /// </summary>
        public bool GetAttributeValue(string nodePath, string attributeName, ref string value)
        {
            XmlAttribute attribute = xmlDocument.SelectSingleNode(nodePath)?.Attributes?[attributeName];

            if (attribute == null)
            {
                return false;
            }

            value = attribute.Value;
            return true;
        }
    }
}
