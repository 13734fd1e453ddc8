using be.cyladex.oledtable.oledtable;
using Xunit;

namespace Tests.OledTable
{
    public class OLEDTableTests
    {
        // Page 1 in the panel's first orientation (2 columns, 4 rows): buttons 2 and 3 form a
        // pair side by side, button 4 has an icon. Turned to 4 columns and 2 rows, each button
        // keeps its place on screen, so the pair lies one above the other.
        [Fact]
        public void TurnedAroundTableIsMadeReadyForTransmit()
        {
            var table = new OLEDTable();
            table.setVertical(true);
            OLEDButton master = table.getButton(8 + 2);
            OLEDButton slave = table.getButton(8 + 3);
            OLEDButton lamp = table.getButton(8 + 4);
            master.mCoupled = OLEDButton.COUPLE_RIGHT;
            slave.mCoupled = OLEDButton.COUPLE_SLAVE;
            lamp.setImage("light03");

            table.setVertical(false);

            Assert.Same(master, table.mPages[1].mButtons[1]);
            Assert.Same(slave, table.mPages[1].mButtons[5]);
            Assert.Same(lamp, table.mPages[1].mButtons[2]);
            Assert.Equal(OLEDButton.COUPLE_BELOW, master.mCoupled);

            OLEDTable sent = table.getTableForTransmit("Mess_Alarm_icon");
            sent.CheckTable();

            Assert.Equal(4, table.mPages.Length);
            Assert.Equal(6, sent.mPages.Length);
            Assert.False(sent.getVertical());
            Assert.All(sent.mPages, p => Assert.False(p.getVertical()));
            Assert.All(sent.mPages[5].mButtons, b => Assert.False(b.mVertical));
            Assert.Equal("Mess_Alarm_icon", sent.mPages[4].mButtons[0].mImageName);
            Assert.Equal("light03", sent.mPages[1].mButtons[2].mImageName);
            Assert.Equal(5, sent.mPages[1].mButtons[1].getSlaveIndex(1));
            Assert.NotSame(master, sent.mPages[1].mButtons[1]);
            Assert.Null(table.mPages[0].mButtons[0].mImageName);
        }

        // A page moved to another index (AURUS_OLED_Interface.MovePage) is still found by the key
        // a "select page" function stores; a key no page holds stays as it is.
        [Theory]
        [InlineData(0, 2)]
        [InlineData(255, 255)]
        public void PageKeyGivesTheCurrentIndex(int key, int index)
        {
            var table = new OLEDTable();
            OLEDPage[] p = table.mPages;
            table.mPages = new[] { p[1], p[2], p[0], p[3] };

            Assert.Equal(index, table.GetPageIndexForKey(key));
        }

        // The pair a master button takes over, in both orientations; buttons that lead no pair
        // have none.
        [Theory]
        [InlineData(true, 2, OLEDButton.COUPLE_RIGHT, 3)]
        [InlineData(false, 2, OLEDButton.COUPLE_BELOW, 6)]
        [InlineData(true, 2, OLEDButton.COUPLE_NONE, -1)]
        public void CoupledButtonIsTheOtherHalfOfThePair(bool vertical, int button, int coupled, int other)
        {
            var table = new OLEDTable();
            table.setVertical(vertical);
            table.mPages[3].mButtons[button].mCoupled = coupled;

            OLEDButton found = table.getCoupledButton(3, button);

            if (other < 0)
                Assert.Null(found);
            else
                Assert.Same(table.mPages[3].mButtons[other], found);
        }

        // CheckTable marks the second half of each pair and undoes what cannot be a pair: a
        // right coupling at the end of a row, a pair off the page, a slave mark with no master.
        [Theory]
        [InlineData(true, 0, OLEDButton.COUPLE_RIGHT, 1, OLEDButton.COUPLE_RIGHT, OLEDButton.COUPLE_SLAVE)]
        [InlineData(true, 1, OLEDButton.COUPLE_RIGHT, 2, OLEDButton.COUPLE_NONE, OLEDButton.COUPLE_NONE)]
        [InlineData(false, 3, OLEDButton.COUPLE_RIGHT, 4, OLEDButton.COUPLE_NONE, OLEDButton.COUPLE_NONE)]
        [InlineData(true, 6, OLEDButton.COUPLE_BELOW, 7, OLEDButton.COUPLE_NONE, OLEDButton.COUPLE_NONE)]
        [InlineData(true, 5, OLEDButton.COUPLE_SLAVE, 7, OLEDButton.COUPLE_NONE, OLEDButton.COUPLE_NONE)]
        public void CheckTableKeepsOnlyRealPairs(bool vertical, int button, int coupled, int other, int expected, int otherExpected)
        {
            var table = new OLEDTable();
            table.setVertical(vertical);
            table.mPages[0].mButtons[button].mCoupled = coupled;

            table.CheckTable();

            Assert.Equal(expected, table.mPages[0].mButtons[button].mCoupled);
            Assert.Equal(otherExpected, table.mPages[0].mButtons[other].mCoupled);
        }
    }
}
