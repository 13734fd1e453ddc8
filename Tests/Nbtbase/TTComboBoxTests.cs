/*
 * Exercises TTComboBox, a combo box whose items carry integer keys. The tests cover selecting by
 * key, the change event, the rule that a lone item is selected and the box disabled, and checking
 * the items against a list of Functions values. The class runs in the WinForms collection because
 * it creates controls.
 */
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.usercontrols;
using Xunit;

namespace Tests.Nbtbase
{
    [Collection(WinFormsCollection.Name)]
    public class TTComboBoxTests
    {
        [Fact]
        public void SelectKeyPicksTheItemWithThatKey()
        {
            using (var combo = new TTComboBox())
            {
                combo.AddItems(new[] { new CmbObject(1, "one"), new CmbObject(5, "five"), new CmbObject(9, "nine") });
                int changes = 0;
                // Counts SelectedKeyChanged so the test can show that one SelectKey call raises it
                // exactly once.
                combo.SelectedKeyChanged += (s, e) => changes++;

                combo.SelectKey(5);
                Assert.Equal(5, combo.SelectedKey);
                Assert.Equal("five", combo.SelectedItem.ToString());
                Assert.Equal(1, changes);
                Assert.True(combo.Enabled);

                // A key with no item leaves nothing selected, which is reported as -1.
                combo.SelectKey(7);
                Assert.Equal(-1, combo.SelectedKey);
            }
        }

        [Fact]
        public void ASingleItemIsSelectedWhateverTheKeyAndTheBoxIsDisabled()
        {
            using (var combo = new TTComboBox())
            {
                combo.AddItem(4, "four");
                // With only one item, the unknown key 99 is ignored and that item is selected
                // anyway.
                combo.SelectKey(99);

                Assert.Equal(4, combo.SelectedKey);
                Assert.False(combo.Enabled);
            }
        }

        [Fact]
        public void TheListIsCheckedByKey()
        {
            using (var combo = new TTComboBox())
            {
                combo.AddItem((int)Functions.RELAY, "REL");
                combo.AddItem((int)Functions.DIMMER, "DIM");

                Assert.True(combo.ContainsKey((int)Functions.DIMMER));
                Assert.False(combo.ContainsKey((int)Functions.MOTOR));
                // With RELAY and DIMMER in the box, a list of MOTOR alone needs an update, but
                // MOTOR with DIMMER does not, even though the box has no MOTOR item.
                Assert.True(combo.ItemListNeedsUpdate(new List<Functions> { Functions.MOTOR }));
                Assert.False(combo.ItemListNeedsUpdate(new List<Functions> { Functions.MOTOR, Functions.DIMMER }));
            }
        }
    }
}
