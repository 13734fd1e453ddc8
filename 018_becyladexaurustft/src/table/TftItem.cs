using System.Xml;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.aurustft.table
{
    /// <summary>
    /// An item of an AURUS TFT screen table: the device address on a page with its icon, or a
    /// regime item, or a manual item (the device of panel button mKey, with its name, action and
    /// level).
    /// </summary>
    public class TftItem
    {
        public int mPage;
        public TTAdres mAdres;
        public int mIcon;
        public int mRoom;
        /// <summary>The panel button of a manual item; -1 for other items.</summary>
        public int mKey = -1;
        public string mName = "";
        public byte mAction;
        public byte mLevel;

        public TftItem(int page, TTAdres address, int icon)
        {
            mPage = page;
            mAdres = address;
            mIcon = icon;
        }

        public TftItem Clone()
        {
            TftItem clone = (TftItem)MemberwiseClone();
            clone.mAdres = (TTAdres)mAdres.Clone();
            return clone;
        }

        internal void WriteToXml(XmlTextWriter writer)
        {
            writer.WriteStartElement("ITEM");
            writer.WriteAttributeString("page", mPage.ToString());
            writer.WriteAttributeString("icon", mIcon.ToString());
            writer.WriteAttributeString("room", mRoom.ToString());
            writer.WriteAttributeString("key", mKey.ToString());
            writer.WriteAttributeString("name", mName);
            writer.WriteAttributeString("action", mAction.ToString());
            writer.WriteAttributeString("level", mLevel.ToString());
            mAdres.WriteToXml(writer);
            writer.WriteEndElement();
        }

        internal static TftItem ReadFromXml(XmlNode node)
        {
            TftItem item = new TftItem(int.Parse(node.Attributes["page"].Value), new TTAdres(node.SelectSingleNode("ADRES")),
                int.Parse(node.Attributes["icon"].Value));
            item.mRoom = int.Parse(node.Attributes["room"].Value);
            item.mKey = int.Parse(node.Attributes["key"].Value);
            item.mName = node.Attributes["name"].Value;
            item.mAction = byte.Parse(node.Attributes["action"].Value);
            item.mLevel = byte.Parse(node.Attributes["level"].Value);
            return item;
        }
    }
}
