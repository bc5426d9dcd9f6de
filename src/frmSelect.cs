using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace OmniPodSettings
{
    /// <summary>
    /// Lets the user pick the serial number of a PDM whose logs are in the saved-data folder.
    /// A log is named serial number, then -yyyy-MM-dd-HH-mm-ss, then its extension.
    /// </summary>
    public class frmSelect : Form
    {
        private const string C_LOG_PATTERN = "*-????-??-??-??-??-??.*";
        private const int C_DATE_LENGTH = 20;
        private string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "OmniPod", "SavedData");
        private ListBox lstSerialNumbers = new ListBox();
        private Button btnOK = new Button();
        private Button btnCancel = new Button();

        public frmSelect()
        {
            this.lstSerialNumbers.Dock = DockStyle.Fill;
            this.lstSerialNumbers.Items.AddRange(GetLogs().Select(GetSerialNumber).Distinct().ToArray());
            this.btnOK.Text = "OK";
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Dock = DockStyle.Bottom;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Dock = DockStyle.Bottom;
            this.Controls.AddRange(new Control[] { this.lstSerialNumbers, this.btnOK, this.btnCancel });
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.Text = "Select the PDM Serial Number";
        }

        private IEnumerable<string> GetLogs()
        {
            return Directory.Exists(folder) ? Directory.GetFiles(folder, C_LOG_PATTERN) : new string[0];
        }

        private static string GetSerialNumber(string fileName)
        {
            string name = Path.GetFileNameWithoutExtension(fileName);
            return name.Substring(0, name.Length - C_DATE_LENGTH);
        }

        /// <summary>
        /// Returns the full path of the newest log of the chosen serial number, or "" when none
        /// is chosen. The names of one serial number's logs differ only in their dates, so the
        /// last in order is the newest.
        /// </summary>
        public string GetMostRecentDataFile()
        {
            if (this.ShowDialog() != DialogResult.OK || this.lstSerialNumbers.SelectedItem == null)
            {
                return "";
            }
            return GetLogs().Where(f => GetSerialNumber(f) == (string)this.lstSerialNumbers.SelectedItem).OrderBy(f => f, StringComparer.Ordinal).Last();
        }
    }
}
