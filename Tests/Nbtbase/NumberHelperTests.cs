/*
 * Checks that NumberHelper reads a number out of typed text, refuses text with no digits, and
 * writes numbers and bytes in a fixed format.
 */
using System;
using System.Globalization;
using System.Threading;
using be.cyladex.nbtbase.classes;
using Xunit;

namespace Tests.Nbtbase
{
    public class NumberHelperTests
    {
        [Theory]
        [InlineData("21.5 °C", 21.5)]
        [InlineData("21,5", 21.5)]
        [InlineData("57 Lx", 57)]
        [InlineData("-3", -3)]
        public void TypedTextGivesTheNumberInIt(string text, double expected)
        {
            Assert.Equal(expected, NumberHelper.GetDoubleFromText(text));
        }

        [Fact]
        public void TextWithoutANumberIsRefused()
        {
            Assert.Throws<FormatException>(() => NumberHelper.GetDoubleFromText("°C"));
        }

        [Fact]
        public void FileNumbersDoNotFollowThePcCulture()
        {
            CultureInfo old = Thread.CurrentThread.CurrentCulture;
            // nl-BE uses a comma as its decimal separator, so "0.5" proves the current culture is
            // ignored.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("nl-BE");
            try
            {
                Assert.Equal("0.5", NumberHelper.FloatToCultureInvariantString(0.5f));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = old;
            }
            // The bytes come out least significant first: 0x01020304 gives 04 03 02 01.
            Assert.Equal(new byte[] { 0x04, 0x03, 0x02, 0x01 }, NumberHelper.IntToByteArray(0x01020304));
        }
    }
}
