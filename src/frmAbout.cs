/*
 * Builds a fixed-size About dialog that shows the product name and version read from the running
 * assembly, with an OK button that closes it.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace OmniPodSettings
{
    /// <summary>
    /// Shows the program's name and version, as its assembly gives them.
    /// </summary>
    public class frmAbout : Form
    {
        private Label lblProduct = new Label();
        private Button btnOK = new Button();

        public frmAbout()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            this.lblProduct.Text = assembly.GetCustomAttribute<AssemblyProductAttribute>().Product + "\r\nVersion " + assembly.GetName().Version;
            this.lblProduct.TextAlign = ContentAlignment.MiddleCenter;
            this.lblProduct.Dock = DockStyle.Fill;
            this.btnOK.Text = "OK";
            // Giving the button a DialogResult means a click closes the form and returns OK when
            // the form is shown with ShowDialog.
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Dock = DockStyle.Bottom;
            // The label sits first in the collection, so it docks last and fills only the space
            // left above the bottom-docked button.
            this.Controls.AddRange(new Control[] { this.lblProduct, this.btnOK });
            this.AcceptButton = this.btnOK;
            this.ClientSize = new Size(320, 120);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About";
        }
    }
}
