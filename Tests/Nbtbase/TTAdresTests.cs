/*
 * Checks TTAdres, an address made of a central, a function and a number. The tests cover turning
 * its hash code and basic hash code back into an address, ordering under CompareTo and under the
 * screen comparer, and which addresses Equals treats as the same. They also check that the
 * project-line string and the XML element read back and what the screen bytes look like. Each test
 * builds addresses with the three-part constructor and inspects the public fields Centrale, mFnc
 * and mNr.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using be.cyladex.nbtbase.classes;
using Xunit;

namespace Tests.Nbtbase
{
    public class TTAdresTests
    {
        [Theory]
        [InlineData(2, 20, 300)]
        [InlineData(0, 1, -1)]
        public void TheHashCodeGivesTheAddressBack(byte cen, byte fnc, short nr)
        {
            // The hash code alone must carry all three parts, and the second case uses number -1
            // to show that the sign of the short survives the round trip.
            var back = new TTAdres(new TTAdres(cen, fnc, nr).GetHashCode());

            Assert.Equal(cen, back.Centrale);
            Assert.Equal(fnc, back.mFnc);
            Assert.Equal(nr, back.mNr);
        }

        [Fact]
        public void TheBasicHashCodeGivesCentralAndNumberBack()
        {
            // The basic hash code, cast to short, is passed with function 20, and the rebuilt
            // address still yields central 9 and number 0x123, so that one value carries both of
            // them.
            var back = new TTAdres(20, (short)new TTAdres(9, 20, 0x123).GetBasicHashCode());

            Assert.Equal(9, back.Centrale);
            Assert.Equal(0x123, back.mNr);
        }

        [Fact]
        public void AddressesSortByCentralFunctionAndNumber()
        {
            // Listed in ascending order: central decides first, function breaks a tie on central,
            // and number breaks a tie on both, so each neighbouring pair must compare below one
            // way and above the other.
            var ordered = new[] { new TTAdres(0, 1, 2), new TTAdres(0, 1, 7), new TTAdres(0, 2, 1), new TTAdres(1, 1, 1) };
            for (int i = 1; i < ordered.Length; i++)
            {
                Assert.True(ordered[i - 1].CompareTo(ordered[i]) < 0);
                Assert.True(ordered[i].CompareTo(ordered[i - 1]) > 0);
            }

            // The screen order puts function 6 with the motors (103) and sorts on function first.
            var list = new List<TTAdres> { new TTAdres(0, 103, 5), new TTAdres(1, 20, 1), new TTAdres(0, 6, 2) };
            list.Sort(TTAdres.sortTFT());
            Assert.Equal(new[] { "1-20-1", "0-6-2", "0-103-5" }, list.Select(a => a.ToString()));
        }

        /// <summary>
        /// Equals is looser than field equality: for function 20, central 2 number 5 matches
        /// central 0 number 0x2005 in either order but central 3 does not, and function 6 matches
        /// 103 on the same central and number but not across centrals or against function 1.
        /// </summary>
        [Theory]
        [InlineData(0, 1, 5, 0, 1, 5, true)]
        [InlineData(0, 1, 5, 0, 1, 6, false)]
        [InlineData(2, 20, 5, 0, 20, 0x2005, true)]
        [InlineData(0, 20, 0x2005, 2, 20, 5, true)]
        [InlineData(3, 20, 5, 0, 20, 0x2005, false)]
        [InlineData(1, 6, 7, 1, 103, 7, true)]
        [InlineData(1, 6, 7, 2, 103, 7, false)]
        [InlineData(1, 6, 7, 1, 1, 7, false)]
        public void EqualsMatchesSensorAndMotorAddressesLoosely(byte c1, byte f1, short n1, byte c2, byte f2, short n2, bool equal)
        {
            Assert.Equal(equal, new TTAdres(c1, f1, n1).Equals(new TTAdres(c2, f2, n2)));
        }

        [Fact]
        public void Central255IsStoredAsZeroAndTheNbtStringReadsBack()
        {
            // Central 255 is kept as 0, which the NBT string shows; a number field that does not
            // parse gives the address 0-0-0 rather than throwing.
            var adres = new TTAdres(255, 20, 12);

            Assert.Equal("0;20;12;", adres.GetNbtString());
            // The reading constructor takes the split fields and the index of the first one, here
            // 0.
            Assert.Equal(adres, new TTAdres(adres.GetNbtString().Split(';'), 0));
            Assert.Equal("0-0-0", new TTAdres("0;20;x;".Split(';'), 0).ToString());
        }

        [Fact]
        public void TheXmlFormReadsBack()
        {
            var text = new StringWriter();
            using (var writer = new XmlTextWriter(text))
            {
                new TTAdres(2, 20, 12).WriteToXml(writer);
            }
            var doc = new XmlDocument();
            // The writer is disposed before the text is read, so the ADRES element is complete.
            doc.LoadXml(text.ToString());

            Assert.Equal("ADRES", doc.DocumentElement.Name);
            Assert.Equal("2-20-12", new TTAdres(doc.DocumentElement).ToString());
        }

        [Fact]
        public void TheScreenBytesAreCentralAndNumberThenTheScreenFunction()
        {
            // Address 1-6-5 gives 0x05 and 0x10 for number and central and then 103, so function 6
            // goes to the screen as 103, the same pairing the screen sort uses.
            Assert.Equal(new byte[] { 0x05, 0x10, 103 }, new TTAdres(1, 6, 5).GetScreenBytes());
        }
    }
}
