/*
 * Handles the drawing-list tab and the drawing-data fields of the main form. When the tab is
 * shown, the form can check whether each listed drawing file exists. It first tries
 * `changeSearchPathDefault` on files that turn up under their row's search path, then opens
 * `frmSearchPathPage` for any that are still missing. After that it applies the active work list,
 * the saved column layout and the filter. The OBJEKT list is built with letter or two-digit codes
 * depending on `radioGallande`/`radioTidigare`, and the selection handlers copy the chosen codes
 * into labels before calling `UpdateDrawingName`. `RestoreRitningInformation` loads the selected
 * drawing's stored `DataMap` back into the controls, and `UpdateTextOptions` joins the checked
 * location texts into `GblVal.TextOptions`.
 */
using iutility;
using Microsoft.Win32;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;
using Ookii.Dialogs.WinForms;
using System;
using System.IO;
using System.Xml.Serialization;

using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using System.Data;
using System.ServiceModel;
using System.Runtime.Serialization.Json;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Forms;

using System.Diagnostics;
namespace ValbeVik
{
	public partial class frmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Runs in a fixed order: an optional missing-file check (only when `kontrolleradbMenuItem`
		/// is checked), then work-list selection, then column layout, then filter. Each stage
		/// restarts a stopwatch and logs its elapsed milliseconds through `GblVal.AppendLogS`.
		/// </summary>
		private void SelectedTabIndexEquals2()
		{
			bool missingfilefound = false;
			FileInfo[] filenotfoundc = new FileInfo[0];
			Stopwatch sw;
			// With the menu item unchecked, no file is checked on disk and control goes straight
			// to clearing the selection and loading the list.
			if (kontrolleradbMenuItem.Checked)
			{
				sw = Stopwatch.StartNew();
				// Takes a snapshot of the grid rows as an array, so the queries below work on a
				// fixed set of rows.
				DataGridViewRow[] gvrrows = DrawingList.Rows.Cast<DataGridViewRow>().ToArray();
				GblVal.AppendLogS("rows to array " + sw.ElapsedMilliseconds);

				sw = Stopwatch.StartNew();
				// `drawingrows` holds one `FileInfo` per row from `dwg_sfilename`. `rowsr` pairs
				// each row's full file path with its `dwg_RSearchPath`, so a missing file can
				// later be mapped back to its row's search path.
				var drawingrows = gvrrows
					.Select(r => new FileInfo(System.Convert.ToString(r.Cells["dwg_sfilename"].Value)))
					.ToArray();
				var rowsr = gvrrows
					.Select(r => new KeyValuePair<string, string>(new FileInfo(System.Convert.ToString(r.Cells["dwg_sfilename"].Value)).FullName, System.Convert.ToString(r.Cells["dwg_RSearchPath"].Value)))
					.ToArray();
				GblVal.AppendLogS("get rows " + sw.ElapsedMilliseconds);

				sw = Stopwatch.StartNew();
				// `FileInfo.Exists` asks the file system, so this is where each listed path is
				// tested on disk. An empty result skips the repair step entirely.
				filenotfoundc = drawingrows.Where(f => f.Exists == false)
					.ToArray();
				GblVal.AppendLogS("filenotfound " + sw.ElapsedMilliseconds);
				if (filenotfoundc.Length != 0)
				{
					sw = Stopwatch.StartNew();
					var ProjectPath = new FileInfo(GblVal.CurrentProjectPath);
					GblVal.AppendLogS("ppath " + sw.ElapsedMilliseconds);

					sw = Stopwatch.StartNew();
					// For each missing file, the row is found by comparing full paths
					// case-insensitively. The row's search path plus the bare file name is then
					// resolved against the project file's folder. Example: project file
					// `D:\Proj\p.db`, search path `Ritningar`, file `E-01.dwg` gives the arguments
					// `D:\Proj\` and `Ritningar\E-01.dwg`.
					var filenotfoundp = filenotfoundc
						.Select(fi => new System.IO.FileInfo(
							GblVal.GetAbsolutePath(new System.IO.FileInfo(GblVal.CurrentProjectPath).Directory.FullName + @"\",
							new System.IO.FileInfo(System.Convert.ToString(rowsr
							.Where(g => g.Key.ToLower() == fi.FullName.ToLower())
							.FirstOrDefault().Value)).ToString() + @"\" + fi.Name))
					)
					.ToArray();
					GblVal.AppendLogS("filenotfoundc select " + sw.ElapsedMilliseconds);


					sw = Stopwatch.StartNew();
					// Keeps only the candidates that actually exist under the search path.
					FileInfo[] filenotfoundcm = filenotfoundp.Where(f => f.Exists == true).ToArray();
					GblVal.AppendLogS("filenotfound where " + sw.ElapsedMilliseconds);


					Stopwatch sww = Stopwatch.StartNew();
					// A missing file is passed on when any existing candidate has the same file
					// name. Names are compared case-sensitively and without folders.
					changeSearchPathDefault(filenotfoundc.Where(f => filenotfoundcm.Where(fg => fg.Name == f.Name).ToArray().Length > 0).ToArray());
					GblVal.AppendLogS("time taken to update search path " + sww.ElapsedMilliseconds);
				}
				
				sw = Stopwatch.StartNew();
				// Rows are read again and existence is checked a second time, so the dialog below
				// gets only what is still missing after `changeSearchPathDefault`.
				gvrrows = DrawingList.Rows.Cast<DataGridViewRow>().ToArray();
				GblVal.AppendLogS("toarray 2 " + sw.ElapsedMilliseconds);
				sw = Stopwatch.StartNew();
				drawingrows = gvrrows
					.Select(r => new FileInfo(System.Convert.ToString(r.Cells["dwg_sfilename"].Value)))
					.ToArray();
				GblVal.AppendLogS("rows 2 select " + sw.ElapsedMilliseconds);

				sw = Stopwatch.StartNew();
				filenotfoundc = drawingrows.Where(f => f.Exists == false)
					.ToArray();
				GblVal.AppendLogS("file not found where  " + sw.ElapsedMilliseconds);
				sw = Stopwatch.StartNew();

				// Only files still missing after the repair step reach the dialog. When everything
				// was found, the dialog is never shown.
				if (filenotfoundc.Length != 0)
				{
					missingfilefound = true;
					// The missing-files log has a fixed name in `AppPath`. The search-path log is
					// named from the project file name followed directly by today's date as
					// dd-MM-yyyy and `.txt`, with no separator. Both files are deleted before the
					// dialog opens, so each run starts without them.
					GblVal.MissingFilesLog = iutility.GblVal.AppPath + "\\MissingFilesLog.txt";
					var l = new FileInfo(GblVal.CurrentProjectPath);
					GblVal.ChangeSearchPathLog = iutility.GblVal.AppPath + "\\" + l.Name + DateTime.Now.ToString("dd-MM-yyyy") + ".txt";
					if (System.IO.File.Exists(GblVal.ChangeSearchPathLog))
					{
						System.IO.File.Delete(GblVal.ChangeSearchPathLog);
					}
					if (System.IO.File.Exists(GblVal.MissingFilesLog))
					{
						System.IO.File.Delete(GblVal.MissingFilesLog);
					}
					// The dialog gets the same missing list for page 2 and page 3 and is shown
					// modally, so this method waits until it closes. If showing it throws, the
					// catch builds and shows a new dialog with the same lists, and an exception
					// from that second attempt is not caught here.
					try
					{
						frmSearchPathPage frmsearch = new frmSearchPathPage();
						frmsearch.frmMain = this;
						frmsearch.page2MissingFiles = filenotfoundc.ToList();
						frmsearch.page3MissingFiles = filenotfoundc.ToList();
						frmsearch.ShowDialog();
					}
					catch (Exception)
					{
						frmSearchPathPage frmsearch = new frmSearchPathPage();
						frmsearch.frmMain = this;
						frmsearch.page2MissingFiles = filenotfoundc.ToList();
						frmsearch.page3MissingFiles = filenotfoundc.ToList();
						frmsearch.ShowDialog();

					}

				}
				// This stopwatch was started before the check, so the logged time includes the
				// time the dialog was open.
				GblVal.AppendLogS("file not found checking  " + sw.ElapsedMilliseconds);
			}
			sw = Stopwatch.StartNew();
			// From here the code runs whether or not the missing-file check ran.
			DrawingList.ClearSelection();
			GblVal.AppendLogS("ClearSelection  " + sw.ElapsedMilliseconds);
			sw = Stopwatch.StartNew();
			// An empty array means no work list is active, and all drawings are shown. Otherwise
			// only the first name is used. The user is asked whether to show all files: Yes shows
			// everything, No filters the grid to the drawing names `ShowDwgFromWorkSet` returns
			// for that work list.
			string[] activeWorkSetName = IxdeRoTELESettingsBL.ReadActiveWorkSetSaveName(PROJECT_NAME.Text, new System.IO.FileInfo(GblVal.CurrentProjectPath), "tworksetdef");
			if (activeWorkSetName.Length == 0)
			{
				IxdeRoTELESettingsBL.ShowAllFromWorkSet(PROJECT_NAME.Text, new System.IO.FileInfo(GblVal.CurrentProjectPath));
				UpdateDrawingList();
			}
			else
			{
				DialogResult result = MessageBox.Show("Aktiv arbetslista är " + activeWorkSetName[0] + ".\nVill du Visa alla filer i ritningslistan?", GblVal.productcaption, System.Windows.Forms.MessageBoxButtons.YesNo);
				if (result == DialogResult.Yes)
				{
					IxdeRoTELESettingsBL.ShowAllFromWorkSet(PROJECT_NAME.Text, new System.IO.FileInfo(GblVal.CurrentProjectPath));
					UpdateDrawingList();
				}
				else
				{
					string[] showdwgCollection = IxdeRoTELESettingsBL.ShowDwgFromWorkSet(PROJECT_NAME.Text, new System.IO.FileInfo(GblVal.CurrentProjectPath), activeWorkSetName[0]);
					UpdateDrawingListFiltered(showdwgCollection);
				}
			}
			GblVal.AppendLogS("UpdateDrawingList  " + sw.ElapsedMilliseconds);
			sw = Stopwatch.StartNew();
			try
			{
				// `ColumnDisplaySettingsName` is overwritten only when the data map has that key.
				// Otherwise the value already in `GblVal` is kept. An empty or null name skips the
				// restore.
				if ((from k in GblVal.IxdeRoTELEDataMap.Keys
					 where k == "ColumnDisplaySettingsName"
					 select k).Any())
				{
					GblVal.ColumnDisplaySettingsName = GblVal.IxdeRoTELEDataMap.GetStrParam("ColumnDisplaySettingsName");
				}
				if (!string.IsNullOrEmpty(GblVal.ColumnDisplaySettingsName))
				{
					try
					{
						// A failure while restoring the layout is reported in a message box with
						// its stack trace and does not stop the method. The outer catch does the
						// same for failures while reading the name.
						restorecolumndisplay(GblVal.ColumnDisplaySettingsName);
					}
					catch (System.Exception ex)
					{
						MessageBox.Show("Error: Line no. 1336 : " + ex.Message + " " + ex.StackTrace);
					}
				}
				GblVal.AppendLogS("restore column display  " + sw.ElapsedMilliseconds);

			}
			catch (Exception ex1)
			{
				MessageBox.Show("Error: Line no. 1342 : " + ex1.Message + " " + ex1.StackTrace);
			}
			sw = Stopwatch.StartNew();
			// When the filter box is checked, the search handler runs again with null sender and
			// arguments, so the filter is applied to the freshly loaded list.
			if (chkFilter.Checked)
			{
				btnSearch_Click(null, null);
			}
			GblVal.AppendLogS("chk filter  " + sw.ElapsedMilliseconds);
		}

		/// <summary>
		/// Acts only when exactly one row is selected. It reads that row's `dwg_lkey` as an int and
		/// loads the drawing's `DataMap`. The four combo boxes fall back to index 0 when their key
		/// is absent. The text fields and labels are set only when their key exists, and otherwise
		/// keep whatever they showed before.
		/// </summary>
		private void RestoreRitningInformation()
		{
			if (DrawingList.SelectedRows.Count == 1)
			{
				int saveKey = Convert.ToInt32(DrawingList.SelectedRows[0].Cells["dwg_lkey"].Value);
				DataMap drawingData = DataAccess.getDrawingData(saveKey);
				if ((from k in drawingData.Keys
					 where k == "BLANKETTYPList"
					 select k).Any())
				{
					this.BLANKETTYPList.Text = drawingData.GetStrParam("BLANKETTYPList");
				}
				else
				{
					this.BLANKETTYPList.SelectedIndex = 0;
				}
				if ((from k in drawingData.Keys
					 where k == "ASPEKT"
					 select k).Any())
				{
					this.ASPEKT.Text = drawingData.GetStrParam("ASPEKT");
				}
				else
				{
					this.ASPEKT.SelectedIndex = 0;
				}
				if ((from k in drawingData.Keys
					 where k == "OBJECT"
					 select k).Any())
				{
					this.OBJEKT.Text = drawingData.GetStrParam("OBJECT");
				}
				else
				{
					this.OBJEKT.SelectedIndex = 0;
				}
				if ((from k in drawingData.Keys
					 where k == "Dokumentklassifiseringskod"
					 select k).Any())
				{
					this.Dokumentklassifiseringskod.Text = drawingData.GetStrParam("Dokumentklassifiseringskod");
				}
				else
				{
					this.Dokumentklassifiseringskod.SelectedIndex = 0;
				}
				if ((from k in drawingData.Keys
					 where k == "Lopnummer"
					 select k).Any())
					this.Lopnummer.Text = drawingData.GetStrParam("Lopnummer");
				if ((from k in drawingData.Keys
					 where k == "txtSida"
					 select k).Any())
					this.txtSida.Text = drawingData.GetStrParam("txtSida");
				if ((from k in drawingData.Keys
					 where k == "txtForts"
					 select k).Any())
					this.txtForts.Text = drawingData.GetStrParam("txtForts");
				if ((from k in drawingData.Keys
					 where k == "lblDokumentbeteckning"
					 select k).Any())
					this.lblDokumentbeteckning.Text = drawingData.GetStrParam("lblDokumentbeteckning");
				if ((from k in drawingData.Keys
					 where k == "lblDokumentbeteckningnew"
					 select k).Any())
					this.lblDokumentbeteckningnew.Text = drawingData.GetStrParam("lblDokumentbeteckningnew");
				if ((from k in drawingData.Keys
					 where k == "chkNation"
					 select k).Any())
				{
				}
				// `txtPROVP` ends up as `-ProvP` whenever the key is absent, null or empty. The
				// default is written into the map itself, so the control copy below picks it up.
				if (!(from k in drawingData.Keys
					  where k == "txtPROVP"
					  select k).Any())
				{
					drawingData["txtPROVP"] = "-ProvP";
				}
				if ((from k in drawingData.Keys
					 where k == "txtPROVP"
					 select k).Any())
				{
					if (drawingData["txtPROVP"] == null || drawingData["txtPROVP"] == string.Empty)
					{
						drawingData["txtPROVP"] = "-ProvP";
					}
				}
				// Copies the map, including the defaulted `txtPROVP`, onto the controls inside the
				// `drawingdata` container. This runs after the explicit assignments above.
				iutility.DataConverter.DataMapToCtls(drawingData, this.drawingdata.Controls);
			}
		}

		/// <summary>
		/// Each checked box is matched to the control named `txt` plus the box name without `chk`,
		/// so `chkRegion` pairs with `txtRegion`. The search includes nested controls. The texts
		/// are joined in array order with no separator. Example: with Nation `SE` and Byggnad `B12`
		/// checked, the result is `SEB12`. Every box needs a matching `txt` control, because a
		/// missing one makes `FirstOrDefault` return null before `.Text` is read.
		/// </summary>
		private void UpdateTextOptions()
		{
			System.Windows.Forms.CheckBox[] cbs = new System.Windows.Forms.CheckBox[]
			{
				this.chkNation,
				this.chkRegion,
				this.chkOmrade,
				this.chkByggnad,
				this.chkFordening,
				this.chkFalt,
				this.chkPanel
			};
			string text = string.Join(string.Empty, (
				from c in cbs
				where c.Checked
				select this.Controls.Find("txt" + c.Name.Replace("chk", string.Empty), true).FirstOrDefault().Text).ToArray<string>());
			GblVal.TextOptions = text;
		}

		/// <summary>
		/// When the "add object" entry (`GblVal.AddOBJEKT`) is picked, the `AddOBJEKT` dialog
		/// opens. On OK the new object is stored through `DataAccess.AddObjekt` and the list is
		/// rebuilt, with no name update. On cancel the combo text returns to "Välj..." and the
		/// method also returns early. The check works after rebuilding because the add entry has a
		/// null `ValueMember`, so `LoadOBJEKT` leaves its display text unchanged.
		/// </summary>
		private void OBJEKT_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			OBJEKT objektDoubleClicked = (OBJEKT)this.OBJEKT.SelectedItem;
			if (objektDoubleClicked != null && objektDoubleClicked.DisplayMember == GblVal.AddOBJEKT)
			{
				OBJEKT addedObjekt = null;
				using (AddOBJEKT frmAddObjekt = new AddOBJEKT())
				{
					if (frmAddObjekt.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						addedObjekt = frmAddObjekt.Objekt;
						DataAccess.AddObjekt(frmAddObjekt.Objekt);
					}
					else
					{
						this.OBJEKT.Text = "Välj...";
						return;
					}
				}
				this.LoadOBJEKT();
				return;
			}
			// The label gets the object code (`ValueMember`), or is cleared for the "Välj..."
			// placeholder and for an empty selection. The designation is rebuilt in both cases.
			if (objektDoubleClicked != null && this.OBJEKT.SelectedValue != null && this.OBJEKT.Text != "Välj...")
			{
				this.lblOBJEKT.Text = objektDoubleClicked.ValueMember ;
			}
			else
			{
				this.lblOBJEKT.Text = string.Empty;
			}
			this.UpdateDrawingName();
		}

		/// <summary>
		/// Builds the object list. Each code depends on the radio buttons: `radioGallande` gives
		/// letter codes, `radioTidigare` gives two-digit codes, and neither gives the letter codes.
		/// Example: SIGNALERING becomes `C` under Gallande and `10` under Tidigare. Codes are
		/// stored exactly as written, trailing spaces included.
		/// </summary>
		private void LoadOBJEKT()
		{
			List<OBJEKT> list = new List<OBJEKT>();
			list.Add(new OBJEKT
			{
				DisplayMember = "Välj...",
				ValueMember = null
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "GEMENSAMMA SYSTEM",
				ValueMember = (this.radioGallande.Checked ? "B" : (this.radioTidigare.Checked ? "00" : "B"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "JORDNING OCH POTENTIALUTJÄMNING",
				ValueMember = (this.radioGallande.Checked ? "L" : (this.radioTidigare.Checked ? "00" : "L"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "KANALISATION",
				ValueMember = (this.radioGallande.Checked ? "K" : (this.radioTidigare.Checked ? "00" : "K"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "GEMENSAMT LEDNINGSNÄT, ALLMÄNT",
				ValueMember = (this.radioGallande.Checked ? "B1" : (this.radioTidigare.Checked ? "01" : "B1"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "GEMENSAMT LEDNINGSNÄT, SÄKERHET",
				ValueMember = (this.radioGallande.Checked ? "B2" : (this.radioTidigare.Checked ? "02" : "B2"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "GEMENSAMT LEDN.NÄT,TELE OCH DATA",
				ValueMember = (this.radioGallande.Checked ? "B3" : (this.radioTidigare.Checked ? "03" : "B3"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "GEMENSAM STRÖMFÖRSÖRJNING ",
				ValueMember = (this.radioGallande.Checked ? "B4" : (this.radioTidigare.Checked ? "08" : "B4"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "SIGNALERING",
				ValueMember = (this.radioGallande.Checked ? "C" : (this.radioTidigare.Checked ? "10" : "C"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "ENTRÉSIGNAL",
				ValueMember = (this.radioGallande.Checked ? "C1" : (this.radioTidigare.Checked ? "11" : "C1"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "KALLELSESIGNAL",
				ValueMember = (this.radioGallande.Checked ? "C2" : (this.radioTidigare.Checked ? "12" : "C2"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "PERSONSÖKNING",
				ValueMember = (this.radioGallande.Checked ? "C3" : (this.radioTidigare.Checked ? "18" : "C3 "))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "UPPTAGETMARKERING",
				ValueMember = (this.radioGallande.Checked ? "C4" : (this.radioTidigare.Checked ? "19" : "C4"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "STYRNING, ÖVERVAKNING INDIKERING",
				ValueMember = (this.radioGallande.Checked ? "D" : (this.radioTidigare.Checked ? "20" : "D"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "MANÖVRERING",
				ValueMember = (this.radioGallande.Checked ? "D1" : (this.radioTidigare.Checked ? "21" : "D1"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "INDIKERING OCH MÄTNING",
				ValueMember = (this.radioGallande.Checked ? "D2" : (this.radioTidigare.Checked ? "22" : "D2"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "STYRNING",
				ValueMember = (this.radioGallande.Checked ? "D3" : (this.radioTidigare.Checked ? "23" : "D3"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "PASSERKONTROLL",
				ValueMember = (this.radioGallande.Checked ? "H4" : (this.radioTidigare.Checked ? "28" : "H4 "))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "TELEFONI",
				ValueMember = (this.radioGallande.Checked ? "E" : (this.radioTidigare.Checked ? "30" : "E"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "TELEFON",
				ValueMember = (this.radioGallande.Checked ? "E1" : (this.radioTidigare.Checked ? "31" : "E1"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "INTERNTELEFON",
				ValueMember = (this.radioGallande.Checked ? "E3" : (this.radioTidigare.Checked ? "34" : "E3"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "PORTTELEFON",
				ValueMember = (this.radioGallande.Checked ? "E2" : (this.radioTidigare.Checked ? "35" : "E2"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "SNABBTELEFON",
				ValueMember = (this.radioGallande.Checked ? "E3" : (this.radioTidigare.Checked ? "38" : "E3"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "LJUD- OCH BILDÖVERFÖRING, AV",
				ValueMember = (this.radioGallande.Checked ? "F" : (this.radioTidigare.Checked ? "40" : "F"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "LJUDDISTRIBUTION",
				ValueMember = (this.radioGallande.Checked ? "F1" : (this.radioTidigare.Checked ? "41" : "F1"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "ANTENN, KABEL-TV",
				ValueMember = (this.radioGallande.Checked ? "F2" : (this.radioTidigare.Checked ? "43" : "F2"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "BILDÖVERFÖRING, ITV",
				ValueMember = (this.radioGallande.Checked ? "F3" : (this.radioTidigare.Checked ? "44" : "F3"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "ANTENN, KABEL-TV",
				ValueMember = (this.radioGallande.Checked ? "F2" : (this.radioTidigare.Checked ? "45" : "F2"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "LJUDÖVERFÖRING VIA MAGNETFÄLT",
				ValueMember = (this.radioGallande.Checked ? "F4" : (this.radioTidigare.Checked ? "46" : "F4"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "RADIOKOMMUNIKATION",
				ValueMember = (this.radioGallande.Checked ? "F5" : (this.radioTidigare.Checked ? "47" : "F5"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "TIDGIVNING OCH TIDREGISTRERING",
				ValueMember = (this.radioGallande.Checked ? "G" : (this.radioTidigare.Checked ? "50" : "G"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "TIDGIVNING",
				ValueMember = (this.radioGallande.Checked ? "G1" : (this.radioTidigare.Checked ? "51" : "G1"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "TIDREGISTRERING",
				ValueMember = (this.radioGallande.Checked ? "G2" : (this.radioTidigare.Checked ? "52" : "G2"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "TIDSIGNALERING (RASTSIGNAL) ",
				ValueMember = (this.radioGallande.Checked ? "G3" : (this.radioTidigare.Checked ? "53" : "G3"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "SÄKERHETSSYSTEM ",
				ValueMember = (this.radioGallande.Checked ? "H" : (this.radioTidigare.Checked ? "60" : "H"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "INTEGRERANDE SÄKERHETSSYSTEM",
				ValueMember = (this.radioGallande.Checked ? "H9" : (this.radioTidigare.Checked ? "60" : "H9"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "BRANDLARM",
				ValueMember = (this.radioGallande.Checked ? "H1" : (this.radioTidigare.Checked ? "61" : "H1"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "UTRYMNINGSLARM",
				ValueMember = (this.radioGallande.Checked ? "H6" : (this.radioTidigare.Checked ? "61" : "H6"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "INBROTTSLARM",
				ValueMember = (this.radioGallande.Checked ? "H2" : (this.radioTidigare.Checked ? "62" : "H2"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "ÖVERFALLSLARM",
				ValueMember = (this.radioGallande.Checked ? "H3" : (this.radioTidigare.Checked ? "62" : "H3"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "NÖDSIGNAL",
				ValueMember = (this.radioGallande.Checked ? "H5" : (this.radioTidigare.Checked ? "64" : "H5"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "BRANDDÖRRKONT, SLÄCKSYSTEM MM",
				ValueMember = (this.radioGallande.Checked ? "H7" : (this.radioTidigare.Checked ? "66" : "H7"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "TRYGGHETSLARM",
				ValueMember = (this.radioGallande.Checked ? "H8" : (this.radioTidigare.Checked ? "67" : "H8"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "DATASYSTEM",
				ValueMember = (this.radioGallande.Checked ? "J" : (this.radioTidigare.Checked ? "70" : "J"))
			});
			list.Add(new OBJEKT
			{
				DisplayMember = "ANNAT",
				ValueMember = (this.radioGallande.Checked ? "U" : (this.radioTidigare.Checked ? "90" : "U"))
			});

			List<OBJEKT> list2;
			// Custom objects from `DataAccess.GetObjekt` are appended after the fixed entries.
			// This happens only when a project path, project name and path text are set and one of
			// the two radios is checked. The add entry is then always placed last.
			if (GblVal.CurrentProjectPath != null && GblVal.CurrentProjectPath != string.Empty && PROJECT_NAME.Text != string.Empty && PROJECT_PATH.Text != string.Empty && (radioTidigare.Checked || radioGallande.Checked))
			{
				OBJEKT[] oj = DataAccess.GetObjekt();
				if (oj.Length != 0)
				{
					list.AddRange(oj);
				}

			}
			list.Add(new OBJEKT
			{
				DisplayMember = GblVal.AddOBJEKT
			});
			// Remembers the current item before `DataSource` is replaced, because rebinding
			// changes the selection.
			OBJEKT selectedobjekttorestore = null;
			if (this.OBJEKT.SelectedIndex != -1)
			{
				selectedobjekttorestore = (OBJEKT)this.OBJEKT.SelectedItem;
			}
			list2 = new List<OBJEKT>();
			// Each shown text becomes the code, two spaces, a dash, a space and the name. Example:
			// `C` and `SIGNALERING` give `C  - SIGNALERING`. `HiddenDisplayMember` keeps the bare
			// name. Entries with a null code (the placeholder and the add entry) keep their plain
			// text.
			list2 = (
						from objekt in list
						select new OBJEKT
						{
							DisplayMember = ((objekt.ValueMember != null) ? (objekt.ValueMember + "  - " + objekt.DisplayMember) : objekt.DisplayMember),
							ValueMember = objekt.ValueMember,
							HiddenDisplayMember = objekt.DisplayMember
						}).ToList<OBJEKT>();
			this.OBJEKT.DataSource = (from o in list2
									  select o).ToList<OBJEKT>();
			this.OBJEKT.DisplayMember = "DisplayMember";
			this.OBJEKT.ValueMember = "ValueMember";
			
			try
			{
				// The remembered item already carries the combined text, so it matches a new item
				// only when both code and text are unchanged. After switching from Gallande to
				// Tidigare, `C  - SIGNALERING` no longer matches `10  - SIGNALERING`, so `item` is
				// null. The add entry is never reselected.
				if (selectedobjekttorestore != null)
				{
					if (selectedobjekttorestore.DisplayMember != GblVal.AddOBJEKT)
					{
						OBJEKT item = (from o in this.OBJEKT.Items.Cast<OBJEKT>()
									   where o.DisplayMember == selectedobjekttorestore.DisplayMember && o.ValueMember == selectedobjekttorestore.ValueMember
									   select o).FirstOrDefault();
						this.OBJEKT.SelectedItem = item;
					}
				}
			}
			catch (System.Exception ex1)
			{
				MessageBox.Show("Error: 1525 " + ex1.Message + " " + ex1.StackTrace);
			}
		}

		/// <summary>
		/// The label shows the chosen classification code with every `&amp;` doubled, because a
		/// WinForms `Label` treats a single `&amp;` as a mnemonic prefix and would hide it. A null
		/// item, null `SelectedValue` or null code clears the label.
		/// </summary>
		private void Dokumentklassifiseringskod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Dokumentklassifiseringskod dokumentklassifiseringskodDoubleClicked = (Dokumentklassifiseringskod)this.Dokumentklassifiseringskod.SelectedItem;
			if (dokumentklassifiseringskodDoubleClicked != null && this.Dokumentklassifiseringskod.SelectedValue != null)
			{
				if (dokumentklassifiseringskodDoubleClicked.ValueMember != null)
				{
					this.lblDokumentklassifiseringskod.Text = dokumentklassifiseringskodDoubleClicked.ValueMember.Replace("&", "&&");
				}
				else
				{
					this.lblDokumentklassifiseringskod.Text = string.Empty;
				}
			}
			else
			{
				this.lblDokumentklassifiseringskod.Text = string.Empty;
			}
			this.UpdateDrawingName();
		}

		/// <summary>
		/// Each edit of the serial number rebuilds the document designation right away.
		/// </summary>
		private void Lopnummer_TextChanged(object sender, System.EventArgs e)
		{
			this.UpdateDrawingName();
		}

		/// <summary>
		/// The designation is rebuilt first, before anything else. The method then returns when
		/// `BLANKETTYPList` has no selection or value. Picking the entry "Skapa / Lägg till egen
		/// Blankett" opens `frmAddBlanket` modally, with `IsTidiGare` following `radioTidigare`.
		/// The tab-change handler then runs again with null arguments.
		/// </summary>
		private void BLANKETTYP_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.UpdateDrawingName();
			if (BLANKETTYPList.SelectedItem == null || BLANKETTYPList.SelectedValue==null)
			{
				return;
			}

			if (this.BLANKETTYP.Text == "Skapa / Lägg till egen Blankett")
			{
				using (frmAddBlanket s = new frmAddBlanket())
				{
					if (radioTidigare.Checked)
						s.IsTidiGare = true;
					else
						s.IsTidiGare = false;
					s.ShowDialog();

				}

				TabControl1_SelectedIndexChanged(null, null);
			}
		}

		/// <summary>
		/// The label gets the aspect code, or is cleared when nothing is selected. With
		/// `radioGallande` checked, `Lopnummer` is enabled and `lblDokumentbeteckningnew` is
		/// disabled. Otherwise their enabled state is left unchanged before the designation is
		/// rebuilt.
		/// </summary>
		private void ASPEKT_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Aspekt aspektDoubleClicked = (Aspekt)this.ASPEKT.SelectedItem;
			if (aspektDoubleClicked != null && this.ASPEKT.SelectedValue != null)
			{
				this.lblASPEKT.Text = aspektDoubleClicked.ValueMember;
			}
			else
			{
				this.lblASPEKT.Text = string.Empty;
			}
			if (this.radioGallande.Checked)
			{
				Lopnummer.Enabled = true;
				lblDokumentbeteckningnew.Enabled = false;
			}
			
			this.UpdateDrawingName();
		}
	}
}
