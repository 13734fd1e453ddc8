using System.Collections.Generic;
using System.Linq;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.oledtable.oledtable;
using Xunit;
using Kind = be.cyladex.nbtbase.constants.Interfaces;

namespace Tests.InterfacesTests
{
    public class OledPageTests
    {
        // A page of the AURUS OLED panel dragged to another tab takes its eight buttons with it and
        // the pages in between shift by one; the editor places its buttons by the key map it gets
        // back, and a button that selects a page still selects the same page in the saved project.
        [Theory]
        [InlineData(0, 2, new[] { 1, 2, 0, 3 })]
        [InlineData(3, 1, new[] { 0, 3, 1, 2 })]
        public void MovedPageTakesItsButtonsAlong(int oldIndex, int newIndex, int[] order)
        {
            using (var project = new Installation())
            {
                var panel = (AURUS_OLED_Interface)project.Add((int)Kind.AURUS_OLED_4_S);
                OLEDPage[] pages = panel.mOledTable.mPages.ToArray();
                List<TTButton> buttons = Enumerable.Range(0, 32).Select(panel.GetButtonAtIndex).ToList();
                // The last button of page 3 selects page 0.
                buttons[31].SetSFncSet(new TTFncSet(216, 0, 1, 125, (byte)pages[0].Key));

                SortedList<int, int> keys = panel.MovePage(oldIndex, newIndex);

                for (int page = 0; page < 4; page++)
                {
                    Assert.Same(pages[order[page]], panel.mOledTable.mPages[page]);
                    for (int slot = 0; slot < 8; slot++)
                    {
                        Assert.Same(buttons[order[page] * 8 + slot], panel.GetButtonAtIndex(page * 8 + slot));
                        Assert.Equal(page * 8 + slot, keys[order[page] * 8 + slot]);
                    }
                }
                string selectPage = project.Save(panel).Single(l => l.StartsWith("-;k;216;"));
                Assert.Equal(System.Array.IndexOf(order, 0).ToString(), selectPage.Split(';')[6]);
            }
        }
    }
}
