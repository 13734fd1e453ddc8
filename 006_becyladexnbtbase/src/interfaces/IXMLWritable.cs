/*
 * Lets an object write itself to an XmlTextWriter and read itself from an XmlNode.
 */
using System.Xml;

namespace be.cyladex.nbtbase.interfaces
{
    public interface IXMLWritable
    {
        void WriteToXml(XmlTextWriter writer);
        void ReadFromXml(XmlNode xmlNode);
    }
}
