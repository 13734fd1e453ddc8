using System.Xml;

namespace be.cyladex.dalitable.dalitable
{
    /// <summary>
    /// The DALI devices of a DALI interface: a number of universes of a number of devices each.
    /// A dimmer of the interface is one device, its place on the interface counting through the
    /// universes (place = universe x devices per universe + short address). The diagnostics page
    /// of the central unit carries a DIMMER element with the universe and the short address of
    /// each DALI dimmer, which the diagnostics read back into a DaliDimmer.
    /// </summary>
    public class DaliTable
    {
        private const string DIMMER_ELEMENT = "DIMMER";

        private readonly int mUniverses;
        private readonly int mDevicesPerUniverse;

        public DaliTable(int universes, int devicesPerUniverse)
        {
            mUniverses = universes;
            mDevicesPerUniverse = devicesPerUniverse;
        }

        public int Universes
        {
            get { return mUniverses; }
        }

        public int DevicesPerUniverse
        {
            get { return mDevicesPerUniverse; }
        }

        /// <summary>
        /// Writes the DIMMER element of the dimmer at place index on the interface.
        /// </summary>
        public void WriteDaliDimmer(int index, XmlWriter writer)
        {
            writer.WriteStartElement(DIMMER_ELEMENT);
            writer.WriteAttributeString("universe", (index / mDevicesPerUniverse).ToString());
            writer.WriteAttributeString("address", (index % mDevicesPerUniverse).ToString());
            writer.WriteEndElement();
        }

        /// <summary>
        /// The DALI dimmer a DIMMER element describes; null for any other node.
        /// </summary>
        public DaliDimmer? ReadNbtDimmer(XmlNode node)
        {
            if (node == null || node.Name != DIMMER_ELEMENT)
                return null;
            return new DaliDimmer(int.Parse(node.Attributes["universe"].Value), int.Parse(node.Attributes["address"].Value));
        }
    }
}
