/*
 * Radio button whose Select override is empty, so calls to Select, such as those from focus
 * navigation, do nothing.
 */
using System.Windows.Forms;

namespace be.cyladex.prosoft.diagnostics
{
    class TTRadioButton : RadioButton
    {
        protected override void Select(bool directed, bool forward)
        {
        }
    }
}
