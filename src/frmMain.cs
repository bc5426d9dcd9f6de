/*
 * Drives the main window of the OmniPod PDM settings report from the toolbar handlers shown here.
 * Refresh asks GetConnectedPodDataFile for the data file of an attached PDM and passes it to
 * ProcessFile; when no device is found, it shows a message instead. ProcessItem rewrites one raw
 * setting in place, given as a string array of key and value. It uses the PDMSettings table in
 * dsMain for captions, scaling and units, the PDMLookups table for coded values, and
 * myConversionFactor for the unit switch. Print regenerates link 3 of psMain, with its marginal
 * header handler attached exactly once, and shows it in a modal preview window.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.Utils;
using System.Windows;



using XtraChart = DevExpress.XtraCharts;




namespace OmniPodSettingsReport
{
    /// <summary>
    /// Summary description for frmMain.
    /// </summary>
    public partial class frmMain : System.Windows.Forms.Form
    {


        private const double C_MMOL_CONVERSION = 0.055555;
        /// <summary>
        /// Custom format used by ProcessItem when myConversionFactor is not 1. It gives one decimal
        /// place and no forced leading zero, so 5.5555 shows as 5.6 and 0.5 as .5.
        /// </summary>
        private const string C_MMOL_DISPLAY_FORMAT = "#.0";
        /// <summary>
        /// User-facing texts. The ones with {0}-style slots are composite format strings. Unlike
        /// the C_ constants further down, each is an ordinary instance field.
        /// </summary>
        private string RS_PDM_NOT_CONNECTED = "PDM Not Connected";
        private string RS_NO_OMNIPOD_DETECTED_CAPTION = "No PDM Detected";
        /// <summary>
        /// Poses a Yes/No question, so it only reads correctly in a box with Yes and No buttons.
        /// Each \r\n\r\n pair leaves a blank line between paragraphs.
        /// </summary>
        private string RS_PROMPT_TO_OPEN_REPORT = "The OmniPod PDM Settings Report does not detect a PDM connected to this computer.\r\n\r\nIf you proceed, you will be required to select the serial number of the PDM whose settings you wish to view and a PDM Settings Report from history will open.\r\n\r\nSelect Yes if you know the serial number of the PDM you wish to view.\r\n\r\nSelect No if you do not know the serial number, closing the PDM Settings Report.  Locate the PDM’s serial number and re-launch the PDM Settings Report.";
        private string RS_NO_OMNIPOD_DETECTED = "Make sure your PDM is connected and says 'Ready'.";
        private string RS_NA = "N/A";
        private string RS_USING_DEFAULT_FOLDER = "Using Default folder: {0}";
        private string RS_MISSING_FILE = "Missing file: {0}";
        private string RS_MG_PER_DL = " mg/dL";
        private string RS_MMOL_PER_L = " mmol/L";
        private string RS_G_CARB_PER_UNIT = " g carb/u";
        private string RS_MG_PER_DL_PER_UNIT = " (mg/dL)/Unit";
        private string RS_MMOL_PER_L_PER_UNIT = " (mmol/L)/Unit";
        private string RS_UNITS_PER_HOUR = " ( Units / Hour )";
        private string RS_UNITS_HOUR = " Units/Hour";
        private string RS_BASAL_PROFILE = "Basal Profile - ";
        /// <summary>
        /// Takes the serial number, the download date/time and a third text, in that order,
        /// separated by two spaces each.
        /// </summary>
        private string RS_REPORT_SUB_TITLE = "Serial Number: {0}  Download Date/Time: {1}  {2}";
        private string RS_REPORT_TITLE = "OmniPod PDM Settings Report";
        private string RS_ACTIVE_PROFILE_TEXT = "Active Profile at Time of Download ({0})";
        private string RS_ACTIVE_AT_TIME_OF_DOWNLOAD = " (Active at time of download)";
        /// <summary>
        /// Multiplier ProcessItem applies to settings whose PDMSettings factor column is -1. At
        /// exactly 1, values keep their default number text; any other value switches them to the
        /// one-decimal C_MMOL_DISPLAY_FORMAT.
        /// </summary>
        private double myConversionFactor = 1;

        /// <summary>
        /// Both folder paths begin with a backslash, so the base folder they are appended to must
        /// not end with one.
        /// </summary>
        private const string C_SAVED_DATA_FOLDER = "\\OmniPod\\SavedData";
        private const string C_SAVED_REPORTS_FOLDER = "\\OmniPod\\SavedReports";
        private const string C_PDM_COLUMNS_XML_FILE_NAME = "PDMColumns.xml";
        private const string C_DLL_FILE_NAME = "OmniPodInterface.dll";
        private const string C_REG_HOME = "Home";

        /// <summary>
        /// {0} is joined straight onto the file name, so the folder passed in must already end with
        /// a path separator.
        /// </summary>
        private const string C_HELP_FILE_NAME = "file://{0}OmniPod.chm";
        /// <summary>
        /// {0} takes the serial number and {1} a DateTime written as four-digit year, month, day,
        /// an underscore, then 24-hour hour and minute. Serial 123 thus gives PDM_123_ followed by
        /// eight date digits, an underscore and four time digits.
        /// </summary>
        private const string C_PDM_DOC_NAME = "PDM_{0}_{1:yyyyMMdd_HHmm}";
        private const string C_PDM_REV = "PDM REV:";
        private const string C_PROFILE = "Profile";
        private const string C_USER_SETTING = "User Setting";
        private const string C_BASAL_PROFILE = "Basal Profile";
        private const string C_ACTIVE_PROFILE_FLAG = "E";
        private const string C_REG_KEY_OMNIPOD = @"Software\Eltevik\OmniPod";
        private const string C_PDM_UID = "PDM UID:";
        private const string C_BG_DISPLAY = "BG_DISPLAY";
        private const string C_DOWNLOAD = "DOWNLOAD";
        private const string C_NULL_PROFILE = "0";
        private const string C_DEFAULT_DATE = "2008-06-09T00:00:00";
        private const string C_DLL_ENTRY_POINT = "GetOmniPodTextLog";
        private const string C_NO_PDM_DETECTED = "NoPDM";

        /// <summary>
        /// Names of tables in dsMain. ProcessItem fetches TBL_PDMSETTINGS and TBL_PDMLOOKUPS
        /// through these strings, so they must match the data set's table names exactly.
        /// </summary>
        private const string TBL_SETTINGS = "Settings";
        private const string TBL_PROFILES = "Profiles";
        private const string TBL_SEGMENTS = "Segments";
        private const string TBL_SEGMENTS2 = "Segments2";
        private const string TBL_PDMLOOKUPS = "PDMLookups";
        private const string TBL_PDMSETTINGS = "PDMSettings";

        /// <summary>
        /// Binds the native export by name with the stdcall convention, and the marshaller turns
        /// the ANSI string it returns into a managed string. The DLL is loaded at the first call,
        /// so a missing OmniPodInterface.dll only shows up then, as a DllNotFoundException.
        /// </summary>
        [DllImport(C_DLL_FILE_NAME, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = C_DLL_ENTRY_POINT)]

        public static extern string GetOmniPodTextLog();

        /// <summary>
        /// Container holding designer-created components so they are disposed together with the
        /// form.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraLayout.LayoutControl lcMain;
        private DevExpress.XtraLayout.LayoutControlGroup lcgReport;
        private DevExpress.XtraEditors.StyleController styMain;
        private DevExpress.XtraEditors.LabelControl lbSerialNumber;
        private DevExpress.XtraEditors.LabelControl lblReportTitle;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraEditors.LabelControl lblSerialNumber;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.LabelControl lblTime;
        private DevExpress.XtraEditors.LabelControl lblDate;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlGroup lcgHeading;
        /// <summary>
        /// btnPrint_ItemClick builds and previews the link at index 3 of Links, so the order of
        /// links in this printing system matters.
        /// </summary>
        public DevExpress.XtraPrinting.PrintingSystem psMain;
        private System.Windows.Forms.ImageList imgMain;
        private DevExpress.Utils.ToolTipController ttcMain;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage pagActive;
        private DevExpress.XtraLayout.LayoutControl lcActive;
        private DevExpress.XtraCharts.ChartControl chtActiveProgram;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraTab.XtraTabPage pagInactive;
        private DevExpress.XtraLayout.LayoutControlItem lciReport;
        private DevExpress.XtraGrid.GridControl gridActive;
        private DevExpress.XtraGrid.Views.Grid.GridView viewActive;
        private DevExpress.XtraLayout.LayoutControlGroup lcgActiveProfile;
        private DevExpress.XtraLayout.LayoutControlItem lciActiveProgramGrid;
        private DevExpress.XtraLayout.LayoutControl lcInactive;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup5;
        private DevExpress.XtraLayout.LayoutControl lcPage2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup6;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup7;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup8;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup9;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup10;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraGrid.GridControl gridInactive;
        private DevExpress.XtraPrinting.PrintableComponentLink pclMain;
        private DevExpress.XtraCharts.ChartControl chartProgramB;
        private DevExpress.XtraCharts.ChartControl chartProgramG;
        private DevExpress.XtraCharts.ChartControl chartProgramE;
        private DevExpress.XtraCharts.ChartControl chartProgF;
        private DevExpress.XtraCharts.ChartControl chartProgramD;
        private DevExpress.XtraCharts.ChartControl chartProgramC;
        private DevExpress.LookAndFeel.DefaultLookAndFeel lookMain;
        /// <summary>
        /// Holds the report tables, including the PDMSettings and PDMLookups tables that
        /// ProcessItem queries with Select.
        /// </summary>
        private System.Data.DataSet dsMain;
        private System.Data.DataTable Profiles;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataColumn Category;
        private DevExpress.XtraBars.Bar barProgress;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarEditItem barEditItem1;
        private DevExpress.XtraEditors.Repository.RepositoryItemMarqueeProgressBar repositoryItemMarqueeProgressBar1;
        private BarSubItem barSubItem1;
        private BarButtonItem btnClose;
        private BarButtonItem btnPrint;
        private DevExpress.XtraGrid.Columns.GridColumn colTime;
        private DevExpress.XtraGrid.Columns.GridColumn colRate;
        private BarCheckItem chkShowGrids;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraEditors.CalcEdit calcEdit1;
        private DevExpress.XtraGrid.Views.Layout.LayoutView layoutView1;
        private BandedGridView viewInactive;
        private GridBand gridBand1;
        private BandedGridColumn colTime1;
        private GridBand gridBand2;
        private BandedGridColumn colProgB;
        private BandedGridColumn colProgC;
        private BandedGridColumn colProgD;
        private BandedGridColumn colProgE;
        private BandedGridColumn colProgF;
        private BandedGridColumn colProgG;
        private System.Data.DataColumn dataColumn32;
        private System.Data.DataColumn dataColumn33;
        private System.Data.DataColumn dataColumn34;
        private System.Data.DataColumn dataColumn35;
        private GridColumn colCorrection;
        private GridColumn colICRatio;
        private GridColumn colTargetBG;
        private GridColumn colBGThresh;
        private System.Data.DataColumn dataColumn36;
        private System.Data.DataColumn dataColumn37;
        private System.Data.DataColumn dataColumn38;
        private System.Data.DataColumn dataColumn39;
        private System.Data.DataColumn dataColumn40;
        private System.Data.DataColumn dataColumn41;
        private DevExpress.XtraEditors.PictureEdit pictureEdit1;
        private DevExpress.XtraLayout.LayoutControlItem lciLogo;
        private DevExpress.XtraBars.BarButtonItem btnRefresh;
        private DataTable tblPDMSettings;
        private DataColumn dataColumn5;
        private DataColumn dataColumn6;
        private DataColumn dataColumn7;
        private DataColumn dataColumn8;
        private DataColumn dataColumn9;
        private DataColumn dataColumn10;
        private DataTable tblPDMLookups;
        private DataColumn dataColumn11;
        private DataColumn dataColumn12;
        private DataColumn dataColumn13;
        private BarManager barMain;
        private BarButtonItem btnOpen;
        private OpenFileDialog ofdMain;
        private XtraChart.ChartControl chtGlucose;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraEditors.LabelControl lblFirmware;
        private DevExpress.XtraEditors.LabelControl lbFirmware;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private XtraChart.ChartControl chtICRatio;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlGroup lcgHeaderInfo;
        private DevExpress.XtraLayout.LayoutControlGroup lcgTitle;
        private BarButtonItem btnOpenMostRecent;
        private XtraChart.ChartControl chtCorrectionFactor;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        private DevExpress.XtraTab.XtraTabPage pagPDMSettings;
        private DevExpress.XtraLayout.LayoutControl lcPDMSettings;
        private DevExpress.XtraGrid.GridControl gridSettings;
        private DevExpress.XtraGrid.Views.Grid.GridView viewSettings;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraLayout.LayoutControlGroup lcSettings;
        private DataColumn ProgADiv2;
        private DataColumn dataColumn14;
        private DataColumn dataColumn15;
        private DataColumn dataColumn16;
        private DataColumn dataColumn17;
        private DataColumn dataColumn18;
        private DataColumn dataColumn19;
        private GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DataTable tblSegments;
        private DataColumn dataColumn20;
        private DataColumn dataColumn21;
        private DataColumn dataColumn22;
        private DevExpress.XtraGrid.GridControl gridSegments;
        private GridView viewSegments;
        private DevExpress.XtraGrid.Columns.GridColumn colProfileName;
        private DevExpress.XtraGrid.Columns.GridColumn colSegment;
        private DevExpress.XtraGrid.Columns.GridColumn colSegmentRate;
        private BarSubItem barSubItem2;
        private BarButtonItem btnHelp;
        private BarButtonItem btnAbout;
        private BarButtonItem barButtonItem5;
        private BarButtonItem barButtonItem6;
        private BarButtonItem barButtonItem9;
        private DevExpress.XtraPrinting.PrintableComponentLink pclInactive;
        private DevExpress.XtraPrinting.PrintableComponentLink pclPDMSettings;
        private DevExpress.XtraPrintingLinks.CompositeLink clMain;
        private DevExpress.XtraLayout.LayoutControlItem lciInactiveProgramGrid;
        private DevExpress.XtraLayout.LayoutControlItem lciProgB;
        private DevExpress.XtraLayout.LayoutControlItem lciProgC;
        private DevExpress.XtraLayout.LayoutControlItem lciProgD;
        private DevExpress.XtraLayout.LayoutControlItem lciProgE;
        private DevExpress.XtraLayout.LayoutControlItem lciProgF;
        private DevExpress.XtraLayout.LayoutControlItem lciProgG;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup12;
        private DevExpress.XtraLayout.LayoutControlItem lciUserPreferences;
        private DevExpress.XtraLayout.LayoutControlItem lciSegments;
        private DevExpress.XtraLayout.SplitterItem splitterItem5;
        private PopupMenu popupMenu1;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DataTable tblSegments2;
        private DataColumn dataColumn23;
        private DataColumn dataColumn24;
        private DataColumn dataColumn25;
        private DevExpress.XtraEditors.PictureEdit pictureEdit2;
        private DevExpress.XtraLayout.LayoutControlItem lciPDMImage;
        private DataColumn dataColumn26;
        private DevExpress.XtraLayout.SplitterItem splitterItem2;
        private System.Windows.Forms.HelpProvider helpMain;
        private DevExpress.XtraLayout.LayoutControlGroup lcgPDMSettings;
        private DevExpress.XtraBars.BarStaticItem lblSavedReport;  



        public frmMain()
        {
            // Creates every designer control and data table; the handlers below read these fields,
            // so none of them may run before this call.
            InitializeComponent();
        }


        private void btnPrint_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Export and save actions started from the preview window default to the folder
            // GetReportFilesFolder returns.
            psMain.ExportOptions.PrintPreview.DefaultDirectory = GetReportFilesFolder();
            // The handler is removed before it is attached, so that however many previews are
            // opened the header event is handled once.
            psMain.Links[3].CreateMarginalHeaderArea -= new DevExpress.XtraPrinting.CreateAreaEventHandler(pclMain_CreateMarginalHeaderArea);
            psMain.Links[3].CreateMarginalHeaderArea += new DevExpress.XtraPrinting.CreateAreaEventHandler(pclMain_CreateMarginalHeaderArea);
            // Regenerates the document on every click, so the preview shows the current data
            // rather than a document built at an earlier print.
            psMain.Links[3].CreateDocument();
            OmniPodSettings.frmPreview preview = new OmniPodSettings.frmPreview();
            preview.SetPrintingSystem(psMain);
            // ShowDialog blocks this form until the preview window is closed.
            preview.ShowDialog();
        }


        private void btnClose_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Prepares a value for a single-quoted literal in a DataTable.Select filter by doubling
        /// every apostrophe, so it's becomes it''s. A null value is returned unchanged.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Item[1] is the key looked up in the Item column of PDMSettings, and Item[2] is the raw
        /// value. On a single match, Item[0] and Item[1] are replaced by columns 1 and 2 of that
        /// row, and Item[2] by the converted value. The array needs at least three entries.
        /// </summary>
        private void ProcessItem(string[] Item)
        {
            // Escaping keeps an apostrophe in the key from closing the quoted literal early.
            string filter = "Item = '" + EscapeFilterValue(Item[1]) + "'";
            DataRow[] dr = dsMain.Tables[TBL_PDMSETTINGS].Select(filter);
            // Exactly one match is required. With no row, or with duplicate keys in PDMSettings,
            // the array is left exactly as passed in.
            if (dr.Length == 1)
            {
                Item[0] = dr[0][1].ToString();
                Item[1] = dr[0][2].ToString();
                // The text True in column 5 marks a coded setting, whose raw value is swapped for
                // its text in PDMLookups. This branch skips the numeric conversions below.
                if (dr[0][5].ToString() == "True")
                {
                    // Extends the same Item filter with a Value test, so only lookup rows of this
                    // setting with this raw code can match.
                    filter = filter + "and Value='" + EscapeFilterValue(Item[2]) + "'";
                    DataRow[] drLU = dsMain.Tables[TBL_PDMLOOKUPS].Select(filter);
                    // If no lookup row matches, or several do, the raw code stays in Item[2].
                    if (drLU.Length == 1)
                    {
                        Item[2] = drLU[0][2].ToString();
                    }
                }
                else if (dr[0][4].ToString() == "-1")
                {

                    // A factor of -1 in column 4 means scale by myConversionFactor. Item[2] must
                    // parse as a number in the current culture, or double.Parse throws.
                    double Converted = (double.Parse(Item[2]) * myConversionFactor);
                    // Only an exact factor of 1 keeps the default ToString text, so 120 stays 120.
                    // Any other factor uses one decimal, so 120 with a factor of 0.5 becomes 60.0.
                    if (myConversionFactor == 1)
                    {
                        Item[2] = Converted.ToString();
                    }
                    else
                    {
                        Item[2] = Converted.ToString(C_MMOL_DISPLAY_FORMAT);
                    }
                }
                else if (double.Parse(dr[0][4].ToString()) > 0)
                {
                    // Raw 150 with divisor 10 gives 15, and 155 gives 15.5, because the quotient
                    // uses default number formatting.
                    double Converted = double.Parse(Item[2]) / (double.Parse(dr[0][4].ToString()));
                    Item[2] = Converted.ToString();
                }
                // A non-empty column 6 holds replacement text for a zero value. The comparison is
                // against the already converted text, and in this branch no unit suffix is added,
                // even to non-zero values.
                if (dr[0][6].ToString() != "")
                {
                    if (Item[2] == "0")
                    {
                        Item[2] = dr[0][6].ToString();
                    }

                }
                else if (dr[0][3].ToString() != "")
                {

                    // Otherwise column 3 is a unit appended after one space, so 15 with unit mg/dL
                    // becomes "15 mg/dL". With both columns empty, the value is left bare.
                    Item[2] = Item[2] + " " + dr[0][3].ToString();


                }
            }

        }


        /// <summary>
        /// GetConnectedPodDataFile yields a data file name, or either an empty string or the NoPDM
        /// marker when no device answers. Both of those cases show the not-connected message
        /// instead of loading anything.
        /// </summary>
        private void btnRefresh_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string DataFileName = GetConnectedPodDataFile();
            if (DataFileName != "" && DataFileName != C_NO_PDM_DETECTED)
            {
                ProcessFile(DataFileName);
            }
            else
            {
                MessageBox.Show(RS_NO_OMNIPOD_DETECTED, RS_NO_OMNIPOD_DETECTED_CAPTION);
            }
        }



    }
}
