using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.usercontrols;
using be.cyladex.prosoft.forms;
using be.cyladex.resources.Resources;
using NBTTABLE;

namespace be.cyladex.prosoft.Classes
{
    /// <summary>
    /// What the function editors (FormLMD, FormTwoFnc, FormFlag …) share: the room and icon
    /// lists of a screen device, a labelled function selector for each function set of the
    /// function (its New and Edit buttons open the editor of the function it points to), and the
    /// end of an edit (the project is marked unsaved and the list shows the function).
    /// </summary>
    public static class FunctionEditorSupport
    {
        /// <summary>
        /// Icons a screen device can have: 0 none, then those DoipTable.GetIconName names.
        /// </summary>
        private const int ICON_COUNT = 8;

        /// <summary>
        /// Fills the combo with the rooms of the table (room 0 is "no room") and selects room.
        /// </summary>
        public static void FillRooms(ComboBox cmbRoom, DoipTable table, int room)
        {
            cmbRoom.Items.Clear();
            foreach (KeyValuePair<int, Room> entry in table.rooms)
                cmbRoom.Items.Add(new CmbObject(entry.Key, entry.Value.IsDummyRoom ? "-" : entry.Value.Name));
            Select(cmbRoom, room);
        }

        /// <summary>
        /// Fills the combo with the icons (0 none) and selects icon.
        /// </summary>
        public static void FillIcons(ComboBox cmbIcon, DoipTable table, int icon)
        {
            cmbIcon.Items.Clear();
            cmbIcon.Items.Add(new CmbObject(0, new System.Resources.ResourceManager("be.cyladex.resources.Resources.ProsoftNames", typeof(ProsoftNames).Assembly).GetString("ICON_None")));
            for (int i = 1; i < ICON_COUNT; i++)
            {
                string name = table.GetIconName(i);
                if (name != "")
                    cmbIcon.Items.Add(new CmbObject(i, name));
            }
            Select(cmbIcon, icon);
        }

        /// <summary>
        /// Selects the item with this index; none when there is no such item.
        /// </summary>
        public static void Select(ComboBox cmb, int index)
        {
            cmb.SelectedIndex = -1;
            for (int i = 0; i < cmb.Items.Count; i++)
            {
                CmbObject item = cmb.Items[i] as CmbObject;
                if (item != null && item.Index == index)
                {
                    cmb.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// The index of the selected item; fallback when nothing is selected.
        /// </summary>
        public static int GetSelected(ComboBox cmb, int fallback)
        {
            CmbObject item = cmb.SelectedItem as CmbObject;
            return item == null ? fallback : item.Index;
        }

        /// <summary>
        /// Adds a caption and a function selector for the function set to the panel. The
        /// selector shows the set of function parentFnc (parentFunction and parentIndex give it
        /// the delay it shows, where it has one); its New and Edit buttons open the editors,
        /// after which it shows the table again. GetTTFncSet() of the selector gives the edited
        /// set.
        /// </summary>
        public static FncSelector AddSelector(FlowLayoutPanel panel, string caption, TTFncSet functionSet, int parentFnc, FormList formList,
            object parentFunction, int parentIndex, bool delayVisible)
        {
            DoipTable table = WorkspaceContext.Current.DoipTableManager.DoipTable;
            Label label = new Label
            {
                AutoSize = false,
                Text = caption,
                Size = new Size(520, 16),
                Margin = new Padding(3, 6, 3, 0)
            };
            FncSelector selector = new FncSelector
            {
                Size = new Size(520, 56),
                Margin = new Padding(3, 0, 3, 3)
            };
            selector.mFunction = parentFunction;
            selector.setParentFnc(parentFnc);
            selector.setParentIndex(parentIndex);
            selector.DelayVisible = delayVisible;
            selector.setTables(table);
            selector.setFncSet(functionSet ?? new TTFncSet(), -1);
            selector.TableChanged += sender => sender.setTables(WorkspaceContext.Current.DoipTableManager.DoipTable);
            selector.New_Button_Clicked += sender =>
            {
                FunctionSelectorButtonHandler.Handle_New_Press(WorkspaceContext.Current.DoipTableManager.DoipTable, formList, sender.GetTTFncSet().mFnc);
                sender.setTables(WorkspaceContext.Current.DoipTableManager.DoipTable);
            };
            selector.Edit_Button_Clicked += sender =>
            {
                TTFncSet set = sender.GetTTFncSet();
                FunctionSelectorButtonHandler.TryHandle_Edit_Press(WorkspaceContext.Current.DoipTableManager.DoipTable, formList, set.mFnc, set.Load, set.mCentrale);
                sender.setTables(WorkspaceContext.Current.DoipTableManager.DoipTable);
            };
            panel.Controls.Add(label);
            panel.Controls.Add(selector);
            return selector;
        }

        /// <summary>
        /// Ends a confirmed edit: the project is marked unsaved and the list shows the function
        /// under its key.
        /// </summary>
        public static void Finish(FormList formList, int key)
        {
            if (formList == null)
                return;
            formList.FrmMain.SetSaved(false);
            formList.FillDataGrid(key);
        }
    }
}
