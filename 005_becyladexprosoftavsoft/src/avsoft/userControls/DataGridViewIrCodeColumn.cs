using System.Windows.Forms;

namespace be.cyladex.prosoft.avsoft.avsoft.userControls
{
    /// <summary>
    /// The code column of FrmRecord's grid for IR codes: its cells show the recorded signal of the
    /// row's code part next to the text of the cell (the length of the code, or "NOT RECORDED").
    /// </summary>
    public class DataGridViewIrCodeColumn : DataGridViewColumn
    {
        public DataGridViewIrCodeColumn()
            : base(new DataGridViewIrCodeCell())
        {
        }
    }
}
