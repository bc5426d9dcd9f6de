using DevExpress.XtraCharts;
using DevExpress.XtraGrid.Columns;

namespace OmniPodSettingsReport
{
    public partial class frmMain
    {
        private void InitializeComponent()
        {
            System.Data.DataTable Settings = new System.Data.DataTable("Settings");
            this.dsMain = new System.Data.DataSet("dsMain");
            this.dataColumn1 = new System.Data.DataColumn("Item");
            this.dataColumn2 = new System.Data.DataColumn("Value");
            this.Category = new System.Data.DataColumn("Category");
            this.Profiles = new System.Data.DataTable("Profiles");
            this.dataColumn3 = new System.Data.DataColumn("Time", typeof(System.DateTime));
            this.dataColumn4 = new System.Data.DataColumn("ProgA", typeof(double));
            this.dataColumn32 = new System.Data.DataColumn("ProgB", typeof(double));
            this.dataColumn33 = new System.Data.DataColumn("ProgC", typeof(double));
            this.dataColumn34 = new System.Data.DataColumn("ProgD", typeof(double));
            this.dataColumn35 = new System.Data.DataColumn("ProgE", typeof(double));
            this.dataColumn36 = new System.Data.DataColumn("ProgF", typeof(double));
            this.dataColumn37 = new System.Data.DataColumn("ProgG", typeof(double));
            this.dataColumn38 = new System.Data.DataColumn("Correction", typeof(double));
            this.dataColumn39 = new System.Data.DataColumn("ICRatio", typeof(double));
            this.dataColumn40 = new System.Data.DataColumn("TargetBG", typeof(double));
            this.dataColumn41 = new System.Data.DataColumn("BGThresh", typeof(double));
            this.ProgADiv2 = new System.Data.DataColumn("ProgADiv2", typeof(double));
            this.dataColumn14 = new System.Data.DataColumn("ProgBDiv2", typeof(double));
            this.dataColumn15 = new System.Data.DataColumn("ProgCDiv2", typeof(double));
            this.dataColumn16 = new System.Data.DataColumn("ProgDDiv2", typeof(double));
            this.dataColumn17 = new System.Data.DataColumn("ProgEDiv2", typeof(double));
            this.dataColumn18 = new System.Data.DataColumn("ProgFDiv2", typeof(double));
            this.dataColumn19 = new System.Data.DataColumn("ProgGDiv2", typeof(double));
            this.tblPDMSettings = new System.Data.DataTable("PDMSettings");
            this.dataColumn5 = new System.Data.DataColumn("Item");
            this.dataColumn6 = new System.Data.DataColumn("Category");
            this.dataColumn7 = new System.Data.DataColumn("Name");
            this.dataColumn8 = new System.Data.DataColumn("Suffix");
            this.dataColumn9 = new System.Data.DataColumn("Divisor");
            this.dataColumn10 = new System.Data.DataColumn("Lookup");
            this.dataColumn26 = new System.Data.DataColumn("ZeroText");
            this.tblPDMLookups = new System.Data.DataTable("PDMLookups");
            this.dataColumn11 = new System.Data.DataColumn("Item");
            this.dataColumn12 = new System.Data.DataColumn("Value");
            this.dataColumn13 = new System.Data.DataColumn("Text");
            this.tblSegments = new System.Data.DataTable("Segments");
            this.dataColumn20 = new System.Data.DataColumn("Profile");
            this.dataColumn21 = new System.Data.DataColumn("Segment");
            this.dataColumn22 = new System.Data.DataColumn("Rate");
            this.tblSegments2 = new System.Data.DataTable("Segments2");
            this.dataColumn23 = new System.Data.DataColumn("Profile");
            this.dataColumn24 = new System.Data.DataColumn("Segment");
            this.dataColumn25 = new System.Data.DataColumn("Rate");
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.btnOpen = new DevExpress.XtraBars.BarButtonItem();
            this.btnOpenMostRecent = new DevExpress.XtraBars.BarButtonItem();
            this.btnRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.btnPrint = new DevExpress.XtraBars.BarButtonItem();
            this.btnClose = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem2 = new DevExpress.XtraBars.BarSubItem();
            this.btnHelp = new DevExpress.XtraBars.BarButtonItem();
            this.btnAbout = new DevExpress.XtraBars.BarButtonItem();
            this.barProgress = new DevExpress.XtraBars.Bar();
            this.lcMain = new DevExpress.XtraLayout.LayoutControl();
            this.lblReportTitle = new DevExpress.XtraEditors.LabelControl();
            this.lbSerialNumber = new DevExpress.XtraEditors.LabelControl();
            this.lblSerialNumber = new DevExpress.XtraEditors.LabelControl();
            this.lbFirmware = new DevExpress.XtraEditors.LabelControl();
            this.lblFirmware = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.lblDate = new DevExpress.XtraEditors.LabelControl();
            this.lblTime = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.pagActive = new DevExpress.XtraTab.XtraTabPage();
            this.lcActive = new DevExpress.XtraLayout.LayoutControl();
            this.lcgActiveProfile = new DevExpress.XtraLayout.LayoutControlGroup();
            this.chtActiveProgram = new DevExpress.XtraCharts.ChartControl();
            this.gridActive = new DevExpress.XtraGrid.GridControl();
            this.viewActive = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCorrection = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colICRatio = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTargetBG = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBGThresh = new DevExpress.XtraGrid.Columns.GridColumn();
            this.chtGlucose = new DevExpress.XtraCharts.ChartControl();
            this.chtICRatio = new DevExpress.XtraCharts.ChartControl();
            this.chtCorrectionFactor = new DevExpress.XtraCharts.ChartControl();
            this.pagInactive = new DevExpress.XtraTab.XtraTabPage();
            this.lcInactive = new DevExpress.XtraLayout.LayoutControl();
            this.lciProgB = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciProgC = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciProgD = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciProgE = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciProgF = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciProgG = new DevExpress.XtraLayout.LayoutControlItem();
            this.chartProgramB = new DevExpress.XtraCharts.ChartControl();
            this.chartProgramC = new DevExpress.XtraCharts.ChartControl();
            this.chartProgramD = new DevExpress.XtraCharts.ChartControl();
            this.chartProgramE = new DevExpress.XtraCharts.ChartControl();
            this.chartProgF = new DevExpress.XtraCharts.ChartControl();
            this.chartProgramG = new DevExpress.XtraCharts.ChartControl();
            this.gridInactive = new DevExpress.XtraGrid.GridControl();
            this.viewInactive = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
            this.colTime1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colProgB = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colProgC = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colProgD = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colProgE = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colProgF = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colProgG = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.pagPDMSettings = new DevExpress.XtraTab.XtraTabPage();
            this.lcPDMSettings = new DevExpress.XtraLayout.LayoutControl();
            this.lciUserPreferences = new DevExpress.XtraLayout.LayoutControlItem();
            this.gridSettings = new DevExpress.XtraGrid.GridControl();
            this.viewSettings = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.lciSegments = new DevExpress.XtraLayout.LayoutControlItem();
            this.gridSegments = new DevExpress.XtraGrid.GridControl();
            this.viewSegments = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colProfileName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSegment = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSegmentRate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.psMain = new DevExpress.XtraPrinting.PrintingSystem();
            this.pclMain = new DevExpress.XtraPrinting.PrintableComponentLink();
            this.pclInactive = new DevExpress.XtraPrinting.PrintableComponentLink();
            this.pclPDMSettings = new DevExpress.XtraPrinting.PrintableComponentLink();
            this.clMain = new DevExpress.XtraPrintingLinks.CompositeLink();
            this.ofdMain = new System.Windows.Forms.OpenFileDialog();
            this.helpMain = new System.Windows.Forms.HelpProvider();
            // 
            // dsMain
            // 
            Settings.Columns.AddRange(new System.Data.DataColumn[] { this.dataColumn1, this.dataColumn2, this.Category });
            this.Profiles.Columns.AddRange(new System.Data.DataColumn[] { this.dataColumn3, this.dataColumn4, this.dataColumn32, this.dataColumn33, this.dataColumn34, this.dataColumn35, this.dataColumn36, this.dataColumn37, this.dataColumn38, this.dataColumn39, this.dataColumn40, this.dataColumn41, this.ProgADiv2, this.dataColumn14, this.dataColumn15, this.dataColumn16, this.dataColumn17, this.dataColumn18, this.dataColumn19 });
            this.tblPDMSettings.Columns.AddRange(new System.Data.DataColumn[] { this.dataColumn5, this.dataColumn6, this.dataColumn7, this.dataColumn8, this.dataColumn9, this.dataColumn10, this.dataColumn26 });
            this.tblPDMLookups.Columns.AddRange(new System.Data.DataColumn[] { this.dataColumn11, this.dataColumn12, this.dataColumn13 });
            this.tblSegments.Columns.AddRange(new System.Data.DataColumn[] { this.dataColumn20, this.dataColumn21, this.dataColumn22 });
            this.tblSegments2.Columns.AddRange(new System.Data.DataColumn[] { this.dataColumn23, this.dataColumn24, this.dataColumn25 });
            this.dsMain.Tables.AddRange(new System.Data.DataTable[] { Settings, this.Profiles, this.tblPDMSettings, this.tblPDMLookups, this.tblSegments, this.tblSegments2 });
            // 
            // bar1
            // 
            this.bar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.barSubItem1, this.barSubItem2 });
            this.barSubItem1.Text = "&File";
            this.barSubItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.btnOpen, this.btnOpenMostRecent, this.btnRefresh, this.btnPrint, this.btnClose });
            this.btnOpen.Text = "&Open...";
            this.btnOpen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnOpen_ItemClick);
            this.btnOpenMostRecent.Text = "Open &Most Recent...";
            this.btnOpenMostRecent.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.openMostRecentDataFile);
            this.btnRefresh.Text = "&Refresh from PDM";
            this.btnRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRefresh_ItemClick);
            this.btnPrint.Text = "&Print Preview...";
            this.btnPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPrint_ItemClick);
            this.btnClose.Text = "E&xit";
            this.btnClose.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnClose_ItemClick);
            this.barSubItem2.Text = "&Help";
            this.barSubItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.btnHelp, this.btnAbout });
            this.btnHelp.Text = "&Help";
            this.btnHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnHelp_ItemClick);
            this.btnAbout.Text = "&About";
            this.btnAbout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAbout_ItemClick);
            // 
            // barProgress
            // 
            this.barProgress.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barProgress.Visible = false;
            // 
            // lcMain
            // 
            this.lcMain.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblReportTitle, this.lbSerialNumber, this.lblSerialNumber, this.lbFirmware, this.lblFirmware, this.labelControl2, this.lblDate, this.lblTime });
            this.lcMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.lcMain.Height = 40;
            this.lblReportTitle.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold);
            this.lblReportTitle.ForeColor = System.Drawing.Color.FromArgb(135, 163, 214);
            this.lblReportTitle.Text = "OmniPod PDM Settings Report";
            this.lbSerialNumber.Text = "Serial Number:";
            this.lbFirmware.Text = "Firmware:";
            this.labelControl2.Text = "Download Date/Time:";
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.AllowDrop = true;
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.TabPages.AddRange(new System.Windows.Forms.TabPage[] { this.pagActive, this.pagInactive, this.pagPDMSettings });
            this.xtraTabControl1.DragOver += new System.Windows.Forms.DragEventHandler(this.xtraTabControl1_DragOver);
            this.xtraTabControl1.DragDrop += new System.Windows.Forms.DragEventHandler(this.xtraTabControl1_DragDrop);
            // 
            // pagActive
            // 
            this.pagActive.Controls.Add(this.lcActive);
            this.pagActive.Text = "Active Program";
            this.lcActive.Controls.AddRange(new System.Windows.Forms.Control[] { this.lcgActiveProfile, this.chtGlucose, this.chtICRatio, this.chtCorrectionFactor });
            this.lcActive.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcgActiveProfile.Controls.AddRange(new System.Windows.Forms.Control[] { this.chtActiveProgram, this.gridActive });
            this.lcgActiveProfile.Text = "Active Profile at Time of Download";
            this.chtActiveProgram.DataSource = this.Profiles;
            this.chtActiveProgram.Series.Add(new Series { Name = "Basal Rate ( Units / Hour )", ArgumentDataMember = "Time", ValueDataMember = "ProgA" });
            this.chtActiveProgram.Size = new System.Drawing.Size(480, 220);
            this.gridActive.DataSource = this.dsMain;
            this.gridActive.DataMember = "Profiles";
            this.gridActive.Size = new System.Drawing.Size(480, 300);
            this.viewActive.Columns.AddRange(new GridColumn[] { this.colTime, this.colRate, this.colCorrection, this.colICRatio, this.colTargetBG, this.colBGThresh });
            this.gridActive.MainView = this.viewActive;
            this.colTime.Caption = "Time";
            this.colTime.FieldName = "Time";
            this.colTime.DisplayFormat.FormatString = "t";
            this.colRate.Caption = "Basal Rate";
            this.colRate.FieldName = "ProgA";
            this.colCorrection.Caption = "Correction Factor";
            this.colCorrection.FieldName = "Correction";
            this.colICRatio.Caption = "IC Ratio";
            this.colICRatio.FieldName = "ICRatio";
            this.colTargetBG.Caption = "BG Target";
            this.colTargetBG.FieldName = "TargetBG";
            this.colBGThresh.Caption = "BG Threshold";
            this.colBGThresh.FieldName = "BGThresh";
            this.chtGlucose.DataSource = this.Profiles;
            this.chtGlucose.Titles.Add(new ChartTitle { Text = "BG Target & BG Threshold" });
            this.chtGlucose.Series.Add(new Series { Name = "BG Target", ArgumentDataMember = "Time", ValueDataMember = "TargetBG" });
            this.chtGlucose.Series.Add(new Series { Name = "BG Threshold", ArgumentDataMember = "Time", ValueDataMember = "BGThresh" });
            this.chtGlucose.Size = new System.Drawing.Size(480, 260);
            this.chtICRatio.DataSource = this.Profiles;
            this.chtICRatio.Titles.Add(new ChartTitle { Text = "IC Ratio (g carb / Unit)" });
            this.chtICRatio.Series.Add(new Series { Name = "IC Ratio", ArgumentDataMember = "Time", ValueDataMember = "ICRatio" });
            this.chtICRatio.Size = new System.Drawing.Size(480, 260);
            this.chtCorrectionFactor.DataSource = this.Profiles;
            this.chtCorrectionFactor.Titles.Add(new ChartTitle { Text = "Correction Factor" });
            this.chtCorrectionFactor.Series.Add(new Series { Name = "Correction Factor", ArgumentDataMember = "Time", ValueDataMember = "Correction" });
            this.chtCorrectionFactor.Size = new System.Drawing.Size(480, 260);
            // 
            // pagInactive
            // 
            this.pagInactive.Controls.Add(this.lcInactive);
            this.pagInactive.Text = "Inactive Programs";
            this.lcInactive.Controls.AddRange(new System.Windows.Forms.Control[] { this.lciProgB, this.lciProgC, this.lciProgD, this.lciProgE, this.lciProgF, this.lciProgG, this.gridInactive });
            this.lcInactive.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lciProgB.Control = this.chartProgramB;
            this.lciProgC.Control = this.chartProgramC;
            this.lciProgD.Control = this.chartProgramD;
            this.lciProgE.Control = this.chartProgramE;
            this.lciProgF.Control = this.chartProgF;
            this.lciProgG.Control = this.chartProgramG;
            this.chartProgramB.DataSource = this.Profiles;
            this.chartProgramB.Series.Add(new Series { ArgumentDataMember = "Time", ValueDataMember = "ProgB" });
            this.chartProgramB.Size = new System.Drawing.Size(480, 200);
            this.chartProgramC.DataSource = this.Profiles;
            this.chartProgramC.Series.Add(new Series { ArgumentDataMember = "Time", ValueDataMember = "ProgC" });
            this.chartProgramC.Size = new System.Drawing.Size(480, 200);
            this.chartProgramD.DataSource = this.Profiles;
            this.chartProgramD.Series.Add(new Series { ArgumentDataMember = "Time", ValueDataMember = "ProgD" });
            this.chartProgramD.Size = new System.Drawing.Size(480, 200);
            this.chartProgramE.DataSource = this.Profiles;
            this.chartProgramE.Series.Add(new Series { ArgumentDataMember = "Time", ValueDataMember = "ProgE" });
            this.chartProgramE.Size = new System.Drawing.Size(480, 200);
            this.chartProgF.DataSource = this.Profiles;
            this.chartProgF.Series.Add(new Series { ArgumentDataMember = "Time", ValueDataMember = "ProgF" });
            this.chartProgF.Size = new System.Drawing.Size(480, 200);
            this.chartProgramG.DataSource = this.Profiles;
            this.chartProgramG.Series.Add(new Series { ArgumentDataMember = "Time", ValueDataMember = "ProgG" });
            this.chartProgramG.Size = new System.Drawing.Size(480, 200);
            this.gridInactive.DataSource = this.dsMain;
            this.gridInactive.DataMember = "Profiles";
            this.gridInactive.Size = new System.Drawing.Size(700, 300);
            this.viewInactive.Columns.AddRange(new GridColumn[] { this.colTime1, this.colProgB, this.colProgC, this.colProgD, this.colProgE, this.colProgF, this.colProgG });
            this.gridInactive.MainView = this.viewInactive;
            this.colTime1.Caption = "Time";
            this.colTime1.FieldName = "Time";
            this.colTime1.DisplayFormat.FormatString = "t";
            this.colProgB.FieldName = "ProgB";
            this.colProgC.FieldName = "ProgC";
            this.colProgD.FieldName = "ProgD";
            this.colProgE.FieldName = "ProgE";
            this.colProgF.FieldName = "ProgF";
            this.colProgG.FieldName = "ProgG";
            // 
            // pagPDMSettings
            // 
            this.pagPDMSettings.Controls.Add(this.lcPDMSettings);
            this.pagPDMSettings.Text = "PDM Settings";
            this.lcPDMSettings.Controls.AddRange(new System.Windows.Forms.Control[] { this.lciUserPreferences, this.lciSegments });
            this.lcPDMSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcPDMSettings.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.lciUserPreferences.Control = this.gridSettings;
            this.gridSettings.DataSource = this.dsMain;
            this.gridSettings.DataMember = "Settings";
            this.gridSettings.Size = new System.Drawing.Size(720, 200);
            this.viewSettings.Columns.AddRange(new GridColumn[] { this.gridColumn3, this.gridColumn1, this.gridColumn2 });
            this.gridSettings.MainView = this.viewSettings;
            this.gridColumn1.Caption = "Setting";
            this.gridColumn1.FieldName = "Item";
            this.gridColumn2.Caption = "Value";
            this.gridColumn2.FieldName = "Value";
            this.gridColumn3.Caption = "Category";
            this.gridColumn3.FieldName = "Category";
            this.gridColumn3.GroupIndex = 0;
            this.lciSegments.Control = this.gridSegments;
            this.gridSegments.DataSource = this.dsMain;
            this.gridSegments.DataMember = "Segments";
            this.gridSegments.Size = new System.Drawing.Size(720, 200);
            this.viewSegments.Columns.AddRange(new GridColumn[] { this.colProfileName, this.colSegment, this.colSegmentRate });
            this.gridSegments.MainView = this.viewSegments;
            this.colProfileName.Caption = "Profile";
            this.colProfileName.FieldName = "Profile";
            this.colSegment.Caption = "Segment";
            this.colSegment.FieldName = "Segment";
            this.colSegmentRate.Caption = "Rate";
            this.colSegmentRate.FieldName = "Rate";
            // 
            // psMain
            // 
            this.pclMain.Component = this.lcActive;
            this.pclInactive.Component = this.lcInactive;
            this.pclPDMSettings.Component = this.lcPDMSettings;
            this.clMain.Links.AddRange(new DevExpress.XtraPrinting.LinkBase[] { this.pclMain, this.pclInactive, this.pclPDMSettings });
            this.clMain.PrintingSystem = this.psMain;
            this.psMain.Links.AddRange(new DevExpress.XtraPrinting.LinkBase[] { this.pclMain, this.pclInactive, this.pclPDMSettings, this.clMain });
            // 
            // frmMain
            // 
            this.ClientSize = new System.Drawing.Size(1024, 720);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.xtraTabControl1, this.lcMain, this.barProgress, this.bar1 });
            this.MainMenuStrip = this.bar1;
            this.Text = "OmniPod PDM Settings Report";
            this.Shown += new System.EventHandler(this.frmMain_Shown);
        }
    }
}
