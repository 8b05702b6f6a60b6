/*
 * Builds a small fixed-size dialog in code, with no designer file: one label with the assembly's
 * name and version, and an OK button that closes it. The label reads the version from the
 * assembly's metadata at construction.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace InfoPathFormInsideViewer
{
    /// <summary>
    /// Shows the program's name and version as the assembly states them.
    /// </summary>
    public class AboutForm : Form
    {
        public AboutForm()
        {
            AssemblyName assemblyName = typeof(AboutForm).Assembly.GetName();

            Label lbProduct = new Label();
            lbProduct.AutoSize = true;
            lbProduct.Location = new Point(12, 20);
            lbProduct.Text = string.Format("{0}{1}Version {2}", assemblyName.Name, System.Environment.NewLine, assemblyName.Version);

            Button btnOK = new Button();
            // In a modal dialog, clicking the button sets this result and closes the form.
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(197, 70);
            btnOK.Text = "OK";

            // Makes Enter press OK.
            this.AcceptButton = btnOK;
            this.ClientSize = new Size(284, 105);
            this.Controls.Add(lbProduct);
            this.Controls.Add(btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About";
        }
    }
}
