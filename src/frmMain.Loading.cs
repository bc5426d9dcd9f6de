/*
 * Loads a device's tab-separated text export into the form's DataSet, grids, labels and charts,
 * and handles opening, printing and help. ProcessFile is the entry point for the Open button,
 * drag-and-drop, the Shown event and the most-recent-file path. It reads the file twice: first for
 * the glucose display setting, then for serial, firmware, settings and profile lines. It fills an
 * 11-by-52 string array and turns it into half-hour profile rows and run-length segment rows. The
 * grid-height helpers read the grid view's non-public ViewInfo by reflection so each grid can be
 * sized to show every row without scrolling.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Reflection;

using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraLayout;
using DevExpress.XtraPrinting;
using DevExpress.XtraCharts;

using Microsoft.Win32;

namespace OmniPodSettingsReport
{
	public partial class frmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Rebuilds every report table from one data file, so each table is cleared before it is
		/// refilled and a reload does not stack rows from a previous file.
		/// </summary>
		private void ProcessFile(string fileName)
		{
			string temp = "";
			string ending = "";
			string format = "";

			// An empty name or the no-device marker skips all loading, but the progress bar is
			// still hidden at the end.
			if (fileName != "" && fileName != C_NO_PDM_DETECTED)
			{
				FileInfo aFileInfo = new FileInfo(fileName);
				int index;
				string sDate;
				DateTime aDate;

				#region Set display labels for Date and Time of event.
				try
				{
					// Reads the 19 characters before the extension as yyyy-MM-dd-HH-mm-ss and
					// rebuilds them as yyyy-MM-ddTHH:mm:ss for parsing. A short name or an
					// unparsable date shows "???" and does not stop the load.
					index = aFileInfo.Name.Length - aFileInfo.Extension.Length - 19;
					sDate = aFileInfo.Name.Substring(index, 19);
					// 020020028-052008-2008-07-09-07-00-25.txt
					string dateAndTime = sDate.Substring(0,10) + "T" + sDate.Substring(11,2) + ":" + sDate.Substring(14,2) + ":" + sDate.Substring(17,2);
					aDate = DateTime.Parse(dateAndTime);
					lblDate.Text = aDate.ToShortDateString();
					lblTime.Text = aDate.ToShortTimeString();
				}
				catch (Exception)
				{
					lblDate.Text = "???";	
					lblTime.Text = "???";	
				}
				#endregion

				barProgress.Visible = true;
				// These tables are cleared before ReadXml so that column and lookup rows from an
				// earlier load are not merged a second time.
				dsMain.Tables[TBL_PDMSETTINGS].Clear();
				dsMain.Tables[TBL_PDMLOOKUPS].Clear();
				string aFilename = GetHomeFolder() + C_PDM_COLUMNS_XML_FILE_NAME;

				if( System.IO.File.Exists(aFilename)) 
				{
					dsMain.ReadXml(aFilename);
				} 
				else 
				{
					// A missing columns file only shows a warning, and loading goes on without it.
					System.Windows.Forms.MessageBox.Show(string.Format(RS_MISSING_FILE, C_PDM_COLUMNS_XML_FILE_NAME));
				};

				String bgDisplay = "";
				DateTime aDateTime = DateTime.Parse(C_DEFAULT_DATE);
				// Row 0 holds the active basal profile, rows 1 to 6 the other basal profiles in
				// file order, and rows 7 to 10 the profile lines. Basal rows keep the name at
				// column 1, the active flag at column 3 and 48 half-hour rates in hundredths at
				// columns 4 to 51. Profile rows keep the name at column 0 and 48 values at columns
				// 2 to 49.
				string[,] profiles = new string[11,52];

				#region Clear db tables
				dsMain.Tables[TBL_SETTINGS].Clear();
				dsMain.Tables[TBL_PROFILES].Clear();
				dsMain.Tables[TBL_SEGMENTS].Clear();
				dsMain.Tables[TBL_SEGMENTS2].Clear();
				#endregion

				#region Read file into array
				int i = 0;
				for(i = 0 ; i < 11 ; i++) 
				{
					for (int j = 0; j < 52; j++)
					{
						// A "0" in every cell lets double.Parse succeed for rows and slots that
						// the file never fills.
						profiles[i,j] = "0";
					}
				}
				// i is the next free basal row; it starts at 1 because row 0 is reserved for the
				// active profile.
				i = 1;
				using (TextReader reader = File.OpenText(fileName)) 
				{
					string aLine = null;

				 
					#region Getting BG_DISPLAY
					// The first pass stops at the BG display setting because myConversionFactor
					// and the column formats it sets are needed by the second pass and by the
					// table building below.
					while ((aLine = reader.ReadLine()) != null) 
					{
						string[] aResults = aLine.Split('\t');
						if (aResults[0] == C_USER_SETTING) 
						{
							if (aResults[1].Contains(C_BG_DISPLAY))
							{
								bgDisplay = aResults[2];
								#region Set Display settings based on bgDisplay value
								if (bgDisplay == "0")
								{
									colTargetBG.DisplayFormat.FormatString = "";
									chtGlucose.Titles[0].Text = string.Format("BG Target & BG Threshold  ({0})", RS_MG_PER_DL);
									chtCorrectionFactor.Titles[0].Text = string.Format("Correction Factor (Glucose ({0}) / Unit)", RS_MG_PER_DL);
									// A factor of 1 leaves glucose values as stored; the other
									// branch multiplies them by C_MMOL_CONVERSION when rows and
									// segments are built.
									myConversionFactor = 1;
								} 
								else 
								{
									colTargetBG.DisplayFormat.FormatString = C_MMOL_DISPLAY_FORMAT;
									chtGlucose.Titles[0].Text = string.Format("BG Target & BG Threshold  ({0})", RS_MMOL_PER_L);
									chtCorrectionFactor.Titles[0].Text = string.Format("Correction Factor (Glucose ({0}) / Unit)", RS_MMOL_PER_L);
									myConversionFactor = C_MMOL_CONVERSION;
								}
								colCorrection.DisplayFormat.FormatString = colTargetBG.DisplayFormat.FormatString;
								colBGThresh.DisplayFormat.FormatString = colTargetBG.DisplayFormat.FormatString;
								#endregion
								break;
							}
							else 
							{
								continue;
							}
						}
					}
					#endregion
				}
				using (TextReader reader = File.OpenText(fileName)) 
				{
					string aLine = null;
			 
					while ((aLine = reader.ReadLine()) != null) 
					{

						string[] aResults = aLine.Split('\t');
						#region Get Serial and firmware numbers
						if (aResults[0].Contains(C_PDM_UID))
						{
							// Takes the text after the first colon of the first field, up to any
							// next colon.
							lblSerialNumber.Text = aResults[0].Split(':')[1];
							psMain.Document.Name = string.Format(C_PDM_DOC_NAME, lblSerialNumber.Text, aFileInfo.LastWriteTime);
						}
						else if (aResults[0].Contains(C_PDM_REV))
						{
							lblFirmware.Text = aResults[0].Split(':')[1];
						}
						#endregion
						#region Store user settings in DataSet
						else if (aResults[0] == C_USER_SETTING) 
						{
							// The setting row is stored as name, value and line type, in that
							// column order.
							ProcessItem(aResults);
							dsMain.Tables[TBL_SETTINGS].Rows.Add(new object[]{aResults[1], aResults[2], aResults[0] });

						} 
						#endregion
						#region Store Basal profiles in array
						else if (aResults[0] == C_BASAL_PROFILE) 
						{
							// The active profile always goes to row 0, wherever its line appears;
							// the others fill rows 1 upward.
							if (aResults[3] == C_ACTIVE_PROFILE_FLAG) 
							{
								for (int j = 0; j < 52; j++) 
								{
									profiles[0,j] = aResults[j];
								}
							} 
							else 
							{
								for (int j = 0; j < 52; j++) 
								{
									profiles[i,j] = aResults[j];
								}
								i++;
							}
						} 
						#endregion
						#region Store Profiles in array
						else if (aResults[0] == C_PROFILE) 
						{
							// Profile lines always start at row 7. For example, with three
							// inactive basal lines i is 4 here and jumps to 7, leaving rows 4 to 6
							// as "0".
							if (i < 7) 
							{
								i = 7;
							}
							for (int j = 1; j < 51; j++) 
							{
								if (j == 1)
								{
									// Only the name field is rewritten, so the display label gets
									// a space.
									if (aResults[j] == "ICRatio")
									{
										aResults[j] = "IC Ratio";
									} 
									else if (aResults[j] == "BGThresh")
									{
										aResults[j] = "BG Thresh";
									}

								}
								profiles[i,j-1] = aResults[j];
							}
							i++;
						}
						#endregion
					}
				}
				#endregion

				#region update labels
				lcgActiveProfile.Text = string.Format(RS_ACTIVE_PROFILE_TEXT, profiles[0,1]);

				lciProgB.Text = RS_BASAL_PROFILE + profiles[1,1] + RS_UNITS_PER_HOUR;
				colProgB.Caption = profiles[1,1];
				lciProgC.Text = RS_BASAL_PROFILE + profiles[2,1] + RS_UNITS_PER_HOUR;
				colProgC.Caption = profiles[2,1];
				lciProgD.Text = RS_BASAL_PROFILE + profiles[3,1] + RS_UNITS_PER_HOUR;
				colProgD.Caption = profiles[3,1];
				lciProgE.Text = RS_BASAL_PROFILE + profiles[4,1] + RS_UNITS_PER_HOUR;
				colProgE.Caption = profiles[4,1];
				lciProgF.Text = RS_BASAL_PROFILE + profiles[5,1] + RS_UNITS_PER_HOUR;
				colProgF.Caption = profiles[5,1];
				lciProgG.Text = RS_BASAL_PROFILE + profiles[6,1] + RS_UNITS_PER_HOUR;
				colProgG.Caption = profiles[6,1];
				#endregion 
				// Builds 48 rows, one per half hour from C_DEFAULT_DATE. Basal rates are
				// hundredths, so a stored "85" becomes 0.85 in the rate column and 0.425 in the
				// halved column. Rows 7, 9 and 10 are scaled by myConversionFactor, and row 8 is
				// kept as read.
				for (int j = 0; j < 48; j++) 
				{
					dsMain.Tables[TBL_PROFILES].Rows.Add(new object[]{aDateTime, 
						double.Parse(profiles[0 ,j + 4]) / 100, 
						double.Parse(profiles[1,j + 4]) / 100,
						double.Parse(profiles[2,j + 4]) / 100,
						double.Parse(profiles[3,j + 4]) / 100,
						double.Parse(profiles[4,j + 4]) / 100,
						double.Parse(profiles[5,j + 4]) / 100,
						double.Parse(profiles[6,j + 4]) / 100,
						double.Parse(profiles[7,j + 2]) * myConversionFactor,
						double.Parse(profiles[8,j + 2]),
						double.Parse(profiles[9,j + 2]) * myConversionFactor,
						double.Parse(profiles[10,j + 2]) * myConversionFactor,
						double.Parse(profiles[0 ,j + 4]) / 2 / 100,
						double.Parse(profiles[1,j + 4]) / 2 / 100,
						double.Parse(profiles[2,j + 4]) / 2 / 100,
						double.Parse(profiles[3,j + 4]) / 2 / 100,
						double.Parse(profiles[4,j + 4]) / 2 / 100,
						double.Parse(profiles[5,j + 4]) / 2 / 100,
						double.Parse(profiles[6,j + 4]) / 2 / 100});

					aDateTime = aDateTime.AddMinutes(30);
				}
				#region  Set Segments collection for charts
				aDateTime = DateTime.Parse(C_DEFAULT_DATE);
				temp = ""; 
				string temp2 = "";
				string tempseg = "";
				double last  = -1;
				double last2 = -1;

				// Each non-null basal profile becomes run-length segments labelled "n. name", with
				// one segment row per run of equal rates.
				for (i = 0; i < 7; i ++)
				{
					temp = (i + 1) + ". " + profiles[i,1];
					if (profiles[i,1] != C_NULL_PROFILE)
					{
						if (profiles[i,3] == C_ACTIVE_PROFILE_FLAG)
						{
							temp = temp + RS_ACTIVE_AT_TIME_OF_DOWNLOAD;
						}
						#region Get Basal data
						// The first comparison at j = 4 always matches, so a row is written only
						// where a rate changes. For example, 0.50 for the first 12 slots and then
						// 0.80 gives "start - start+6h: 0.5" and then "start+6h - start: 0.8".
						last = double.Parse(profiles[i,4]) / 100;
						tempseg = aDateTime.ToShortTimeString() + " - ";
						for (int j = 4; j < 52; j++)
						{
							if (last != double.Parse(profiles[i,j]) / 100)
							{
								tempseg = tempseg + (aDateTime.ToShortTimeString());
								dsMain.Tables[TBL_SEGMENTS].Rows.Add(new object[]{temp, tempseg, (last) + RS_UNITS_HOUR});
								tempseg = (aDateTime.ToShortTimeString() + " - ");
								last = double.Parse(profiles[i,j]) / 100;
							}
							aDateTime = aDateTime.AddMinutes(30);
						}
						// The final segment ends at the start time, closing the 24-hour loop. The
						// reset also gives the next profile its starting time.
						aDateTime = DateTime.Parse(C_DEFAULT_DATE);
						tempseg = tempseg + (aDateTime.ToShortTimeString());
						dsMain.Tables[TBL_SEGMENTS].Rows.Add(new object[]{temp, tempseg, (last) + RS_UNITS_HOUR});
						#endregion
					}
				}
				aDateTime = DateTime.Parse(C_DEFAULT_DATE);
				temp = ""; 
				tempseg = "";
				last  = -1;

				for (i = 7; i < 9; i ++)
				{
					temp = profiles[i,0];
					if (temp != C_NULL_PROFILE)
					{
						#region Get IC and ISF data
						// Changes are detected on raw values; only the shown value of row 7 is
						// scaled, and only the ending and number format differ between rows 7 and
						// 8.
						last = double.Parse(profiles[i,2]);
						tempseg = aDateTime.ToShortTimeString() + " - ";
						switch (i)
						{
							case  7: 
								if (bgDisplay == "0")
								{
									ending = RS_MG_PER_DL_PER_UNIT;
									format = "";
								} 
								else 
								{
									ending = RS_MMOL_PER_L_PER_UNIT;
									format = C_MMOL_DISPLAY_FORMAT;
								}
								break;
							case 8: 
								ending = RS_G_CARB_PER_UNIT;
								format = "";
								break;
							default: 
								if (bgDisplay == "0")
								{
									ending = RS_MG_PER_DL;
									format = "";
								} 
								else 
								{
									ending = RS_MMOL_PER_L; 
									format = C_MMOL_DISPLAY_FORMAT;
								}
								break;
						}
						for (int j = 2; j < 50; j++)
						{
							if (last != double.Parse(profiles[i,j]))
							{
								tempseg = tempseg + (aDateTime.ToShortTimeString());
								dsMain.Tables[TBL_SEGMENTS].Rows.Add(new object[]{temp, tempseg, (i == 7 ? last * myConversionFactor : last).ToString(format) + ending});
								tempseg = (aDateTime.ToShortTimeString() + " - ");
								last = double.Parse(profiles[i,j]);
							}
							aDateTime = aDateTime.AddMinutes(30);
						}
						aDateTime = DateTime.Parse(C_DEFAULT_DATE);
						tempseg = tempseg + (aDateTime.ToShortTimeString());
						dsMain.Tables[TBL_SEGMENTS].Rows.Add(new object[]{temp, tempseg, (i == 7 ? last * myConversionFactor : last).ToString(format) + ending});
						#endregion
					}
					else 
					{
						// A null profile row gets the RS_NA name and no segment rows.
						profiles[i,0] = RS_NA;
					}
				}
				// Rows 9 and 10 always use the glucose unit ending chosen by the display setting.
				if (bgDisplay == "0")
				{
						ending = RS_MG_PER_DL;
						format = "";
				} 
				else 
				{
					ending = RS_MMOL_PER_L; 
					format = C_MMOL_DISPLAY_FORMAT;
				}
				// Runs only for row 9. It pairs row 9 with row 10 in one segment row. Segments
				// split where row 9 or row 10 changes.
				for (i = 9; i < 10; i ++)
				{
					temp = profiles[i,0];
					temp2 = profiles[i + 1,0];

					if (temp != C_NULL_PROFILE)
					{
						#region Get BGTarget & BGThreshhold data
						last  = double.Parse(profiles[i,2]) * myConversionFactor;
						last2 = double.Parse(profiles[i + 1,2]) * myConversionFactor;
						tempseg = aDateTime.ToShortTimeString() + " - ";
						for (int j = 2; j < 50; j++)
						{
							if (last != double.Parse(profiles[i,j]) * myConversionFactor || last2 != double.Parse(profiles[i + 1,j]) * myConversionFactor)
							{
								tempseg = tempseg + (aDateTime.ToShortTimeString());
								dsMain.Tables[TBL_SEGMENTS].Rows.Add(new object[]{temp + " (" + temp2 + ")", tempseg, last.ToString(format) + " (" + last2.ToString(format) + ")" + ending});
								tempseg = (aDateTime.ToShortTimeString() + " - ");
								last = double.Parse(profiles[i,j]) * myConversionFactor;
								last2 = double.Parse(profiles[i + 1,j]) * myConversionFactor;
							}
							aDateTime = aDateTime.AddMinutes(30);
						}
						aDateTime = DateTime.Parse(C_DEFAULT_DATE);
						tempseg = tempseg + (aDateTime.ToShortTimeString());
						dsMain.Tables[TBL_SEGMENTS].Rows.Add(new object[]{temp + " (" + temp2 + ")", tempseg, last.ToString(format) + " (" + last2.ToString(format) + ")" + ending});
						#endregion
					}
					else 
					{
						profiles[i,0] = RS_NA;
					}
				}
				#endregion
				#region Expand Grids
				viewSettings.ExpandAllGroups();
				viewInactive.RefreshData();
				viewInactive.ExpandAllGroups();

				viewSegments.RefreshData();
				viewSegments.ExpandAllGroups();
				#endregion
				// Heights are set after the views are refreshed and expanded, so the rows being
				// measured are the loaded ones.
				SetGridHeight(this.gridSettings, this.lciUserPreferences);
				SetGridHeight(this.gridSegments, this.lciSegments);

			}
			// Runs whether or not a file was loaded.
			barProgress.Visible = false;
		}
		private string GetSavedFilesFolder()
		{
			// Path concatenation means C_SAVED_DATA_FOLDER must carry its own leading separator.
			string targetFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + C_SAVED_DATA_FOLDER;

			// File.Exists is false for a directory, so CreateDirectory runs on every call; it
			// returns without error when the folder already exists.
			if(!System.IO.File.Exists(targetFolder)) 
			{
				System.IO.Directory.CreateDirectory(targetFolder);	
			};
			return targetFolder;
		}
		private string GetReportFilesFolder()
		{
			string targetFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + C_SAVED_REPORTS_FOLDER;

			if(!System.IO.File.Exists(targetFolder)) 
			{
				System.IO.Directory.CreateDirectory(targetFolder);	
			};
			return targetFolder;
		}
		private string GetHomeFolder()
		{
			string targetFolder = "";
			// OpenSubKey returns null when the key is absent, which selects the executable-folder
			// fallback.
			RegistryKey aKey = Registry.LocalMachine.OpenSubKey(C_REG_KEY_OMNIPOD);

			// Set default Eltevik Directory.
			if (aKey != null)
			{
				targetFolder = aKey.GetValue(C_REG_HOME).ToString();
			} 
			else 
			{
				// The trailing backslash lets callers append a file name directly, as ProcessFile
				// does with the columns XML file.
				targetFolder = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + @"\";
				System.Windows.Forms.MessageBox.Show(String.Format(RS_USING_DEFAULT_FOLDER, targetFolder));

			}
			if (aKey != null) { aKey.Close(); };
			return targetFolder;
		}

		private void btnOpen_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			ofdMain.InitialDirectory = this.GetSavedFilesFolder();
			// Only a confirmed, non-empty file name is passed on to ProcessFile.
			if (ofdMain.ShowDialog() == DialogResult.OK && ofdMain.FileName != "")
			{
				this.ProcessFile(ofdMain.FileName);
			}
		}

		private void btnAbout_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			new OmniPodSettings.frmAbout().ShowDialog();
		}

		/// <summary>
		/// The log name may carry surrounding whitespace; trimming lets callers compare it with ""
		/// and the no-device marker.
		/// </summary>
		private string GetConnectedPodDataFile()
		{
			return GetOmniPodTextLog().Trim();
		}

		private void frmMain_Shown(object sender, System.EventArgs e)
		{
			var result = this.GetConnectedPodDataFile();
			// Without a usable connected file, the user either opens the most recent saved file or
			// the form closes.
			if (result != "" && result != C_NO_PDM_DETECTED)
			{
				this.ProcessFile(result);
			}
			else
			{
				DialogResult aResult = System.Windows.Forms.MessageBox.Show(this, RS_PROMPT_TO_OPEN_REPORT, RS_PDM_NOT_CONNECTED, MessageBoxButtons.YesNo);
				if (aResult == DialogResult.Yes)
				{
					this.openMostRecentDataFile(sender, null);
				}
				else
				{
					this.Close();
				}
			}
		}

		private void openMostRecentDataFile(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// The event args are not read, so the Shown handler can pass null.
			this.ProcessFile(new OmniPodSettings.frmSelect().GetMostRecentDataFile());
		}

		private void pclMain_CreateMarginalHeaderArea(object sender, DevExpress.XtraPrinting.CreateAreaEventArgs e)
		{
			#region Print header of report
			string captionText = RS_REPORT_TITLE;
			// DrawString uses the graph's current font, so the font is set before each brick. The
			// subtitle rectangle starts at 40, right under the 40-pixel title.
			e.Graph.Font = new Font("Arial", 22, FontStyle.Bold);
			TextBrick brick = e.Graph.DrawString(
				captionText,
				Color.FromArgb(135, 163, 214),
				new RectangleF(80, 0, 500, 40),
				BorderSide.None);
			brick.HorzAlignment = DevExpress.Utils.HorzAlignment.Center;
			brick.VertAlignment = DevExpress.Utils.VertAlignment.Center;

			// The subtitle reads the labels that ProcessFile filled, so it shows the last loaded
			// file.
			captionText = String.Format(RS_REPORT_SUB_TITLE, lblSerialNumber.Text, lblDate.Text, lblTime.Text);
			e.Graph.Font = new Font("Arial", 10, FontStyle.Bold);
			brick = e.Graph.DrawString(
				captionText,
				Color.FromArgb(135, 163, 214),
				new RectangleF(80, 40, 500, 30),
				BorderSide.None);
			brick.HorzAlignment = DevExpress.Utils.HorzAlignment.Center;
			brick.VertAlignment = DevExpress.Utils.VertAlignment.Center;
			#endregion
		}

		private void btnHelp_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Help System uses the fully qualified path name looking for the chm file.
			// So, specify the location where we'll be looking for the help file.
			helpMain.HelpNamespace = String.Format(C_HELP_FILE_NAME, GetHomeFolder());
			// ShowHelp gets a hidden owner form whose handle is created by CreateControl.
			Form ownerForm = new Form();
			ownerForm.CreateControl();
			Help.ShowHelp(ownerForm, helpMain.HelpNamespace);
		}

		private DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo GetViewInfo(DevExpress.XtraGrid.Views.Grid.GridView view) 
		{
			// DeclaredOnly finds the property only when the view's runtime type declares it; the
			// as-cast yields null for any other view info type.
			PropertyInfo pi = view.GetType().GetProperty("ViewInfo", BindingFlags.NonPublic | 
				BindingFlags.Instance | BindingFlags.DeclaredOnly);
			return pi.GetValue(view, null) as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo;
		}

		private int GetRowHeight(DevExpress.XtraGrid.Views.Grid.GridView view, int rowHandle) 
		{
			DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo vi = GetViewInfo(view);
			using (Graphics graphics = this.CreateGraphics())
			{
				// The Graphics object is created from the form and disposed once the height has
				// been measured.
				return vi.CalcRowHeight(graphics, rowHandle, 0);
			}
		}

		private int GetInvisibleRowsHeight(DevExpress.XtraGrid.Views.Grid.GridView view) 
		{
			int res = 0;
			// Visible indexes 0 to RowCount-1 are mapped to row handles. Any row that is not fully
			// visible, including a partly shown one, adds its full height.
			for(int i = 0; i < view.RowCount; i++) 
			{
				int rowHandle = view.GetVisibleRowHandle(i);
				if(view.IsRowVisible(rowHandle) != DevExpress.XtraGrid.Views.Grid.RowVisibleState.Visible) 
				{
					res += GetRowHeight(view, rowHandle);
				}
			}
			return res;
		}

		private int GetEmptyHeight(DevExpress.XtraGrid.Views.Grid.GridView view) {
			DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo vi = GetViewInfo(view);
			// The height of the blank area below the last row.
			return vi.ViewRects.EmptyRows.Height;
		}
		private void SetGridHeight(DevExpress.XtraGrid.GridControl grid, DevExpress.XtraLayout.LayoutControlItem layoutItem)
		{
			// The grid and its layout item are first shrunk to 20 pixels high, so nearly every row
			// falls outside the view and is measured by GetInvisibleRowsHeight.
			Size newSize = new Size(grid.Width, 20);
	
			// Set Grid Size
			grid.Size        = newSize;
			grid.MinimumSize = newSize;
			grid.MaximumSize = newSize;
			// Size is set again after the min and max sizes, because the first assignment can be
			// clamped by the old limits.
			grid.Size        = newSize;

			// Set Layout Item size
			layoutItem.MinSize			= newSize;
			layoutItem.MaxSize			= newSize;
			layoutItem.Size				= newSize;
			layoutItem.ControlMinSize	= newSize;
			layoutItem.ControlMaxSize	= newSize;

			// The new height is 20 plus the hidden rows. For example, six hidden rows of 18 pixels
			// give 128.
			newSize.Height = grid.Height + GetInvisibleRowsHeight(grid.MainView as DevExpress.XtraGrid.Views.Grid.GridView);
	
			// Set Grid Size
			grid.Size        = newSize;
			grid.MinimumSize = newSize;
			grid.MaximumSize = newSize;
			grid.Size        = newSize;

			// Set Layout Item size
			layoutItem.MinSize			= newSize;
			layoutItem.MaxSize			= newSize;
			layoutItem.Size				= newSize;
			layoutItem.ControlMinSize	= newSize;
			layoutItem.ControlMaxSize	= newSize;
		}

		private void xtraTabControl1_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) 
			{
				// Only file drops get the Copy effect; other data keeps the default effect and
				// cannot be dropped.
				e.Effect = DragDropEffects.Copy;
			} 
		}

		private void xtraTabControl1_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) 
			{
				string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
				// Only the first dropped file is loaded.
				this.ProcessFile(files[0]);
			} 
		}	

		private void link1_CreateDetailHeaderArea(object sender, DevExpress.XtraPrinting.CreateAreaEventArgs e)
		{

		}

		protected override void Dispose(bool disposing)
		{
			// Disposes the designer-created components container when called from Dispose rather
			// than from the finalizer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
