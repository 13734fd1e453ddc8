/*
 * Writes one DALI dimmer into an XML element and reads it back through a second table, checking
 * that the universe and address survive the round trip. The flat dimmer number 2 * 64 + 17 is
 * expected back as universe 2 and address 17, and the reader is built with zero sizes, so reading
 * cannot depend on the writer's table. Reading the wrapping ITEM element itself gives no dimmer.
 */
using System.IO;
using System.Xml;
using be.cyladex.dalitable.dalitable;
using Xunit;

namespace Tests.DaliTable
{
    public class DaliTableTests
    {
        [Fact]
        public void ADimmerWrittenOnTheDiagnosticsPageIsReadBackWithItsUniverseAndAddress()
        {
            var table = new be.cyladex.dalitable.dalitable.DaliTable(4, 64);
            var text = new StringWriter();
            using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("ITEM");
                table.WriteDaliDimmer(2 * 64 + 17, writer);
                writer.WriteEndElement();
            }
            var document = new XmlDocument();
            document.LoadXml(text.ToString());

            DaliDimmer? dimmer = new be.cyladex.dalitable.dalitable.DaliTable(0, 0).ReadNbtDimmer(document.DocumentElement.FirstChild);

            Assert.Equal(2, dimmer.Value.Universe);
            Assert.Equal(17, dimmer.Value.Address);
            Assert.Null(table.ReadNbtDimmer(document.DocumentElement));
        }
    }
}
