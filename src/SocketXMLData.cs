/*
 * Builds XML request messages as strings: a single HEADER element whose "function" attribute names
 * the request and whose other attributes carry its arguments. Each method builds a fresh
 * XmlDocument, so calls share no state and may come in any order.
 */
using System.Xml;

namespace Eastern_Front_Launcher
{
    public class SocketXMLData
    {
        public SocketXMLData()
        {

        }
        
        public string RequestLatestVersion()
        {
            XmlDocument docXML = new XmlDocument();

            XmlElement headerElement = docXML.CreateElement("HEADER");
            headerElement.SetAttribute("function", "EF_RequestLatestVersion");
            docXML.AppendChild(headerElement);

            // No XML declaration node is added, so the string is just the self-closing HEADER
            // element.
            return docXML.OuterXml;
        }
        public string CheckVersion(string versionMajor, string versionMinor)
        {
            XmlDocument docXML = new XmlDocument();
            XmlElement headerElement = docXML.CreateElement("HEADER");
            
            headerElement.SetAttribute("function", "EF_CheckVersion");
            // Version parts are passed as strings and stored as given, with no numeric check.
            headerElement.SetAttribute("major", versionMajor);
            headerElement.SetAttribute("minor", versionMinor);
            docXML.AppendChild(headerElement);

            return docXML.OuterXml;
        }
        public string CheckDevLogin(string username, string password)
        {
            XmlDocument docXML = new XmlDocument();
            XmlElement headerElement = docXML.CreateElement("HEADER");

            headerElement.SetAttribute("function", "EF_CheckDevLogin");
            // Characters such as quotes or ampersands in the credentials are escaped when OuterXml
            // serializes the document.
            headerElement.SetAttribute("username", username);
            headerElement.SetAttribute("password", password);
            docXML.AppendChild(headerElement);

            return docXML.OuterXml;
        }
        
    }
}
