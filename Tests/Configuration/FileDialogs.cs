using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Tests.Configuration
{
    /// <summary>
    /// Answers the open and save dialogs of a run as a user does: types the next path of the list
    /// into the file name box and presses Open/Save; a null path presses Cancel. Register it last,
    /// it takes every form no other handler took.
    /// </summary>
    public static class FileDialogs
    {
        public static ProgramRun OnFileDialogs(this ProgramRun run, params string[] paths)
        {
            Queue<string> answers = new Queue<string>(paths);
            return run.On<Form>(form =>
            {
                if (form.GetType().Name != "DialogForm")
                    return;
                List<Control> controls = form.Controls.Cast<Control>().ToList();
                string path = answers.Count > 0 ? answers.Dequeue() : null;
                if (path == null)
                {
                    controls.OfType<Button>().First(b => b.Text == "Cancel").PerformClick();
                    return;
                }
                controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox)).Text = path;
                controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            });
        }
    }
}
