/*
 * Drives frmMain end to end through reflection. Each test gets a fresh form with the invariant
 * culture, XDG_DATA_HOME pointed into a shared temp folder, no connected-PDM log, and a registry
 * home folder set to the test directory. Helpers read the form's fields and call its private
 * methods by name, and they write variant logs by regex-replacing text in the sample log.
 * Answering runs an action while a 200 ms timer records and answers each visible modal dialog, so
 * jobs that block on ShowDialog can finish. The assertions then read labels, DataSet tables, grid
 * and chart properties, and the print document.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using DevExpress.XtraGrid.Columns;
using Microsoft.Win32;
using NUnit.Framework;
using OmniPodSettings;
using OmniPodSettingsReport;

namespace Tests
{
    /// <summary>
    /// Runs the report's jobs through frmMain as the program joins it. Each modal dialog that a
    /// job opens is read and answered from a timer.
    /// </summary>
    [TestFixture, Apartment(ApartmentState.STA)]
    public class ReportTests
    {
        /// <summary>
        /// The name holds the serial number and the download date and time that the labels are
        /// expected to show: 123456789, 11/30/2026 and 08:15.
        /// </summary>
        private const string SampleName = "123456789-2026-11-30-08-15-00.txt";
        private static readonly string Dir = TestContext.CurrentContext.TestDirectory + "/";
        private static readonly string Sample = Dir + SampleName;
        /// <summary>
        /// The folder is created once and shared by every test, so Variant overwrites files of the
        /// same name between tests.
        /// </summary>
        private static readonly string Temp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "omnipod-tests")).FullName + "/";
        private frmMain form;

        [SetUp]
        public void NewForm()
        {
            // This keeps parsing and formatting fixed, for example "0.85 Units/Hour" and the
            // MM/dd/yyyy dates asserted below.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            // This puts the form's data folders under Temp, which is where the OpenMostRecent test
            // places its OmniPod/SavedData logs.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Temp);
            // Cleared so that no log counts as a connected PDM unless a test sets one before
            // calling Show.
            Environment.SetEnvironmentVariable("OMNIPOD_PDM_LOG", null);
            // The registry value persists between runs, so it is reset here each time; the
            // PDMColumns and help tests depend on the file it points to.
            SetHomeFolder(Dir);
            form = new frmMain();
        }

        [TearDown]
        public void CloseForm() => form.Dispose();

        private static void SetHomeFolder(string folder)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Eltevik\OmniPod"))
            {
                key.SetValue("Home", folder);
            }
        }

        /// <summary>
        /// Saves a regex-edited copy of the sample under the given name and returns its path; the
        /// name matters because the serial number and the date are read from it.
        /// </summary>
        private static string Variant(string name, string pattern, string replacement)
        {
            File.WriteAllText(Temp + name, Regex.Replace(File.ReadAllText(Sample), pattern, replacement));
            return Temp + name;
        }

        /// <summary>
        /// GetField returns null for an unknown name, so a misspelt field fails here with a
        /// NullReferenceException rather than an assertion.
        /// </summary>
        private T Field<T>(string name) => (T)typeof(frmMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        /// <summary>
        /// Only non-public instance methods are found, and any exception thrown by the method
        /// arrives wrapped in a TargetInvocationException.
        /// </summary>
        private void Call(string name, params object[] args) => typeof(frmMain).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        private void Click(string item) => Field<ToolStripItem>(item).PerformClick();
        private string Text(string control) => Field<Control>(control).Text;
        private DataTable Table(string name) => Field<DataSet>("dsMain").Tables[name];
        private string[] Column(string table, int column) => Table(table).Rows.Cast<DataRow>().Select(r => r[column].ToString()).ToArray();

        /// <summary>
        /// Pumps messages for up to 20 rounds so the form's load-time work runs, and stops early
        /// once that work has closed the form.
        /// </summary>
        private void Show()
        {
            form.Show();
            for (int i = 0; i < 20 && !form.IsDisposed; i++)
            {
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Runs the action while a timer answers each dialog that it opens, and returns each
        /// dialog's caption, text and controls' texts.
        /// </summary>
        private static List<string> Answering(Action<Form> answer, Action action)
        {
            // Texts are collected only while action runs; a dialog that opens after it returns is
            // never answered.
            List<string> texts = new List<string>();
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                // A Windows Forms timer ticks only while messages are pumped, so it fires inside
                // the modal loop that ShowDialog runs, or inside Show's DoEvents.
                timer.Tick += (sender, e) =>
                {
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        IEnumerable<object> fields = dialog.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Select(f => f.GetValue(dialog));
                        // Each entry is the caption, then the dialog's private string fields, then
                        // its top-level controls' texts, joined by "|". For example, a "No PDM
                        // Detected" caption gives an entry that starts "No PDM Detected|".
                        texts.Add(string.Join("|", fields.OfType<string>().Concat(dialog.Controls.Cast<Control>().Select(c => c.Text)).Prepend(dialog.Text)));
                        answer(dialog);
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }

        [Test]
        public void StartLoadsTheConnectedPdmsLogAndExitCloses()
        {
            // The form is expected to load this file as the connected PDM's log when it is shown.
            Environment.SetEnvironmentVariable("OMNIPOD_PDM_LOG", Sample);
            Show();
            Assert.AreEqual("123456789", Text("lblSerialNumber"));
            Click("btnClose");
            Assert.IsTrue(form.IsDisposed);
        }

        [Test]
        public void WithoutAPdmRefreshSaysSoAndTheStartPromptsWhoseNoCloses()
        {
            // Refresh raises the first dialog and Show raises the second, so texts[0] and texts[1]
            // follow that order; answering No to the start prompt closes the form.
            List<string> texts = Answering(d => d.DialogResult = DialogResult.No, () => { Click("btnRefresh"); Show(); });
            StringAssert.StartsWith("No PDM Detected|", texts[0]);
            StringAssert.StartsWith("PDM Not Connected|", texts[1]);
            Assert.IsTrue(form.IsDisposed);
        }

        [Test]
        public void OpenLoadsTheWholeReportInMgPerDlInPlaceOfTheFirst()
        {
            // A copy with a different serial number is loaded first, so the asserts can show that
            // the opened sample replaced it.
            Environment.SetEnvironmentVariable("OMNIPOD_PDM_LOG", Variant("987654321-2026-01-01-00-00-00.txt", "123456789", "987654321"));
            Show();
            // The width is taken before opening, to check at the end that loading the report
            // leaves it unchanged.
            int width = Field<DataGridView>("gridSegments").Width;
            // The exact-type filter skips ComboBox subclasses, and the topmost plain box receives
            // the sample's path before the accept button is pressed.
            Answering(d => { d.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).OrderBy(c => c.Top).First().Text = Sample; d.AcceptButton.PerformClick(); }, () => Click("btnOpen"));
            Assert.AreEqual(new[] { "123456789", "2.7.1", "11/30/2026", "08:15" }, new[] { Text("lblSerialNumber"), Text("lblFirmware"), Text("lblDate"), Text("lblTime") });
            Assert.AreEqual(new[] { "Glucose Display Units", "Minimum BG for Bolus Calculation", "Maximum Basal Rate", "Temporary Basal" }, Column("Settings", 0));
            Assert.AreEqual(new[] { "mg/dL", "70", "3 Units/Hour", "Off" }, Column("Settings", 1));
            Assert.AreEqual(48, Table("Profiles").Rows.Count);
            // Reads item columns 1 to 4 and 8 to 12 of the 24th of the 48 profile rows.
            Assert.AreEqual(new object[] { 1.1, 1d, 1.2, 0d, 50d, 15d, 100d, 130d, 0.55 }, Table("Profiles").Rows[23].ItemArray.Skip(1).Take(4).Concat(Table("Profiles").Rows[23].ItemArray.Skip(8).Take(5)));
            Assert.AreEqual(new[] { "1. Weekday (Active at time of download)", "2. Weekend", "3. Sick Day", "Correction Factor", "IC Ratio", "BG Target (BG Thresh)" }, Column("Segments", 0).Distinct());
            // 17 segment rows: 9 basal, 2 correction factor, 3 IC ratio and 3 BG target, the same
            // count used for the grid height below.
            Assert.AreEqual(new[] { "0.85 Units/Hour", "1.1 Units/Hour", "0.95 Units/Hour", "0.8 Units/Hour", "0.8 Units/Hour", "1 Units/Hour", "0.8 Units/Hour", "1.2 Units/Hour", "1.4 Units/Hour",
                "60 (mg/dL)/Unit", "50 (mg/dL)/Unit", "12 g carb/u", "15 g carb/u", "10 g carb/u", "110 (120) mg/dL", "100 (130) mg/dL", "100 (150) mg/dL" }, Column("Segments", 2));
            Assert.AreEqual("12:00 - 20:00", Table("Segments").Rows[2][1]);
            Assert.AreEqual(new[] { "Active Profile at Time of Download (Weekday)", "Basal Profile - Weekend ( Units / Hour )", "Weekend" }, new[] { Text("lcgActiveProfile"), Text("lciProgB"), Field<GridColumn>("colProgB").Caption });
            Assert.AreEqual("BG Target & BG Threshold  ( mg/dL)", Field<ChartControl>("chtGlucose").Titles[0].Text);
            DataGridView segments = Field<DataGridView>("gridSegments");
            // The grid is expected to fit all 17 rows exactly, with no spare row, and to keep its
            // earlier width.
            Assert.AreEqual(new[] { segments.ColumnHeadersHeight + 17 * segments.RowTemplate.Height, width }, new[] { segments.Height, segments.Width });
        }

        [Test]
        public void ADroppedLogInMmolPerLIsConverted()
        {
            // BG_DISPLAY 1 selects mmol/L; the copy keeps the sample's name, so the serial number
            // and date stay the same.
            DataObject data = new DataObject(DataFormats.FileDrop, new[] { Variant(SampleName, "BG_DISPLAY\t0", "BG_DISPLAY\t1") });
            DragEventArgs over = new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
            // DragOver is expected to set Effect to Copy when every effect is allowed, which is
            // asserted after the drop.
            Call("xtraTabControl1_DragOver", form, over);
            Call("xtraTabControl1_DragDrop", form, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            Assert.AreEqual(DragDropEffects.Copy, over.Effect);
            Assert.AreEqual(new[] { "mmol/L", "3.9", "3 Units/Hour", "Off" }, Column("Settings", 1));
            // Each value matches mg/dL divided by 18: 110 gives 6.111, 70 gives 3.9, and
            // correction factors of 60 and 50 give 3.3 and 2.8.
            Assert.AreEqual(6.1111, (double)Table("Profiles").Rows[0]["TargetBG"], 0.001);
            Assert.AreEqual("#.0", Field<GridColumn>("colTargetBG").DisplayFormat.FormatString);
            Assert.AreEqual(new[] { "3.3 (mmol/L)/Unit", "2.8 (mmol/L)/Unit", "12 g carb/u" }, Column("Segments", 2).Skip(9).Take(3));
            // Index 14 is the first BG target row: 110/18 ≈ 6.1 and 120/18 ≈ 6.7.
            Assert.AreEqual("6.1 (6.7) mmol/L", Column("Segments", 2)[14]);
        }

        [Test]
        public void TheDateIsReadBeforeTheExtensionAndAProfileThatNeverChangesKeepsItsUnit()
        {
            // The extra "052008" part must not be read as the date, which comes from the parts
            // just before ".txt". The ICRatio line is rewritten as 48 values of 12, a profile that
            // never changes.
            Call("ProcessFile", Variant("020020028-052008-2008-07-09-07-00-25.txt", "ICRatio.*", "ICRatio\t2" + string.Concat(Enumerable.Repeat("\t12", 48))));
            Assert.AreEqual("07/09/2008", Text("lblDate"));
            Assert.AreEqual("12 g carb/u", Table("Segments").Select("Profile = 'IC Ratio'").Single()[2]);
        }

        [Test]
        public void ProcessItemLooksUpConvertsDividesAndReplacesZerosOrPassesTheEntryThrough()
        {
            Call("ProcessFile", Sample);
            // The key is added twice on purpose; the TWICE entry below expects a duplicated key to
            // leave the item unchanged.
            Table("PDMSettings").Rows.Add("TWICE", "Basal", "Twice", "", "0", "", "");
            Table("PDMSettings").Rows.Add("TWICE", "Basal", "Twice", "", "0", "", "");
            string[][] entries = { new[] { "BG_DISPLAY", "1" }, new[] { "BG_DISPLAY", "7" }, new[] { "MIN_BG_FOR_BOLUS", "180" }, new[] { "MAX_BASAL", "250" },
                new[] { "TEMP_BASAL", "0" }, new[] { "TEMP_BASAL", "5" }, new[] { "UNKNOWN", "5" }, new[] { "TWICE", "5" } };
            // ProcessItem edits the array in place. Wrapping it in object[] passes the array as
            // one argument instead of spreading it over params.
            string[] results = entries.Select(e => { string[] item = { "User Setting", e[0], e[1] }; Call("ProcessItem", new object[] { item }); return string.Join("|", item); }).ToArray();
            // The expected values show that 250 becomes 2.5, that 0 for TEMP_BASAL becomes Off
            // while 5 is kept, that BG_DISPLAY 7 keeps its raw value, and that unknown and
            // duplicated keys keep the whole entry.
            Assert.AreEqual(new[] { "Display|Glucose Display Units|mmol/L", "Display|Glucose Display Units|7", "Bolus|Minimum BG for Bolus Calculation|180",
                "Basal|Maximum Basal Rate|2.5 Units/Hour", "Basal|Temporary Basal|Off", "Basal|Temporary Basal|5", "User Setting|UNKNOWN|5", "User Setting|TWICE|5" }, results);
        }

        [Test]
        public void WithoutPdmColumnsTheRawKeysStayAndTheRestLoads()
        {
            // An empty home folder leaves PDMColumns.xml missing.
            SetHomeFolder(Directory.CreateDirectory(Temp + "empty").FullName + "/");
            List<string> texts = Answering(d => d.Close(), () => Call("ProcessFile", Sample));
            StringAssert.Contains("|Missing file: PDMColumns.xml", texts.Single());
            Assert.AreEqual(new[] { "BG_DISPLAY", "MIN_BG_FOR_BOLUS", "MAX_BASAL", "TEMP_BASAL" }, Column("Settings", 0));
            Assert.AreEqual(17, Table("Segments").Rows.Count);
        }

        [Test]
        public void OpenMostRecentLoadsTheNewestLogOfTheChosenSerialNumberAndCancelChoosesNone()
        {
            string saved = Directory.CreateDirectory(Temp + "OmniPod/SavedData").FullName + "/";
            // Two logs share serial number 111, and the name dated 2026-02-01 is the newest, which
            // is why 02/01/2026 is expected.
            foreach (string name in new[] { "111-2026-02-01-00-00-00.txt", "111-2026-01-02-03-04-05.txt", "222-2026-03-01-00-00-00.txt" })
            {
                File.Copy(Sample, saved + name, true);
            }
            object[] serialNumbers = null;
            // The dialog's only ListBox lists the serial numbers; choosing "111" and OK should
            // load that serial number's newest log.
            Answering(d => { ListBox list = d.Controls.OfType<ListBox>().Single(); serialNumbers = list.Items.Cast<object>().ToArray(); list.SelectedItem = "111"; d.DialogResult = DialogResult.OK; }, () => Click("btnOpenMostRecent"));
            Assert.AreEqual(new[] { "111", "222" }, serialNumbers.OrderBy(s => s));
            Assert.AreEqual("02/01/2026", Text("lblDate"));
            string none = null;
            // Here frmSelect is used directly: cancelling yields an empty string, not null.
            Answering(d => d.DialogResult = DialogResult.Cancel, () => none = new frmSelect().GetMostRecentDataFile());
            Assert.AreEqual("", none);
        }

        [Test]
        public void EachPreviewShowsTheHeaderOnce()
        {
            Call("ProcessFile", Sample);
            // Previewing twice checks that the header bricks do not pile up across CreateDocument
            // calls.
            for (int i = 0; i < 2; i++)
            {
                Answering(d => d.Close(), () => Click("btnPrint"));
                Assert.AreEqual(new[] { "OmniPod PDM Settings Report", "Serial Number: 123456789  Download Date/Time: 11/30/2026  08:15" }, form.psMain.Document.Bricks.Select(b => b.Text));
                Assert.AreEqual(3, form.psMain.Document.Components.Count);
            }
        }

        [Test]
        public void AboutShowsTheNameAndVersion()
        {
            List<string> texts = Answering(d => d.Close(), () => Click("btnAbout"));
            StringAssert.Contains("|OmniPod PDM Settings Report\r\nVersion 1.0.0.0|", texts.Single());
        }

        [Test]
        public void HelpOpensTheHomeFoldersHelpFileInTheViewer()
        {
            string viewer = Temp + "viewer.sh";
            // The script writes its first argument to viewer.sh.url, which records the path the
            // form asked the viewer to open.
            File.WriteAllText(viewer, "#!/bin/sh\necho \"$1\" > " + viewer + ".url\n");
            // Removes output from a previous run, so that the wait below sees only this click's
            // file.
            File.Delete(viewer + ".url");
            Process.Start("chmod", "+x " + viewer).WaitForExit();
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
            Click("btnHelp");
            // Polls for up to five seconds; the extra sleep after it gives echo time to finish
            // writing.
            for (int i = 0; i < 50 && !File.Exists(viewer + ".url"); i++)
            {
                Thread.Sleep(100);
            }
            Thread.Sleep(100);
            Assert.AreEqual("file://" + Dir + "OmniPod.chm\n", File.ReadAllText(viewer + ".url"));
        }
    }
}
