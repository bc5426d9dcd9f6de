/*
 * Shows a print preview of the printing system the caller passes to SetPrintingSystem, in a
 * DevExpress print control that fills the window.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraPrinting;

namespace OmniPodSettings
{
    /// <summary>
    /// Shows the report as it will print.
    /// </summary>
    public class frmPreview : Form
    {
        private PrintControl printControl = new PrintControl();

        public frmPreview()
        {
            this.printControl.Dock = DockStyle.Fill;
            this.Controls.Add(this.printControl);
            this.ClientSize = new Size(900, 700);
            this.Text = "Print Preview";
        }

        /// <summary>
        /// The preview shows whatever that printing system holds, so its documents should be built
        /// before the form is shown.
        /// </summary>
        public void SetPrintingSystem(PrintingSystem printingSystem)
        {
            this.printControl.PrintingSystem = printingSystem;
        }
    }
}
