using System;
using System.Reflection;
using System.Windows.Forms;

namespace be.cyladex.prosoft.forms
{
    /// <summary>
    /// Shows the product, its version, the program's assembly description and copyright.
    /// </summary>
    public partial class AboutBox : Form
    {
        public AboutBox()
        {
            // Must come first, because the labels assigned below are created here.
            InitializeComponent();
            Assembly assembly = Assembly.GetExecutingAssembly();
            Text = "About " + Application.ProductName;
            lblProductName.Text = Application.ProductName;
            lblVersion.Text = "Version " + Application.ProductVersion;
            lblCopyright.Text = GetAttribute<AssemblyCopyrightAttribute>(assembly, a => a.Copyright);
            lblCompany.Text = Application.CompanyName;
            txtDescription.Text = GetAttribute<AssemblyDescriptionAttribute>(assembly, a => a.Description);
        }

        /// <summary>
        /// Passes the first matching attribute through the selector. It returns an empty string
        /// when the assembly has none, so a missing attribute leaves the field blank instead of
        /// throwing.
        /// </summary>
        private static string GetAttribute<T>(Assembly assembly, Func<T, string> value) where T : Attribute
        {
            object[] attributes = assembly.GetCustomAttributes(typeof(T), false);
            if (attributes.Length == 0)
                return "";
            return value((T)attributes[0]);
        }
    }
}
