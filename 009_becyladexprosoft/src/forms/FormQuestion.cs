using System.Windows.Forms;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Asks the user to agree with each consequence of a transmit (one line per question). Yes
    /// goes on with the transmit, anything else stops it.
    /// </summary>
    public partial class FormQuestion : Form
    {
        public FormQuestion(string[] questions)
        {
            InitializeComponent();
            foreach (string question in questions)
            {
                Label label = new Label();
                label.AutoSize = true;
                label.MaximumSize = new System.Drawing.Size(380, 0);
                label.Margin = new Padding(3, 3, 3, 9);
                label.Text = "- " + question.Replace("\\n", "\n");
                flpQuestions.Controls.Add(label);
            }
        }
    }
}
