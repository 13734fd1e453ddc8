/*
 * Reads the Index of the ListBox's selected CmbObject. It returns false with key -1 when there is
 * no selection or the item is of another type, because the resulting exception is caught.
 */
using System;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.prosoft.avsoft.avsoft.forms.Extensions
{
    public static class ListBoxEx
    {
        public static bool TryGetKeyOfSelectedItem(this ListBox listBox, out int key)
        {
            key = -1;
            try
            {
                key = ((CmbObject)listBox.SelectedItem).Index;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
