/*
 * Builds a document identifier from the selected aspect, object, classification code, sequence
 * number and optional free text, then creates a drawing or macro workbook from a template under
 * that name. Two builders cover the older and the current identifier rules, and each ends by
 * refreshing the linked display fields and the create button's enabled state. The create handlers
 * validate the selection, copy the template, gather form values into one data map, write it into
 * the new file and then into the project database. If the dialog's active-selection option is
 * ticked, they also add the file to the chosen work set.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using iutility;
using System.Data;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Data.SQLite;
using System.Linq.Expressions;
using System.Resources;
using iutility.CADBL;

namespace ValbeVik
{
	public partial class frmMain
	{
		#region "Methods"

		/// <summary>
		/// Rebuilds the identifier shown on the form. When radioGallande is checked it uses the
		/// current-standard builder; otherwise it builds the older form inline. Each part is
		/// appended only when its combo has a value and its label is not the placeholder text. Each
		/// part sits in its own try block, so a failing part shows a message and the later parts
		/// are still appended.
		/// </summary>
		private void UpdateDrawingName()
		{
			if (radioGallande.Checked)
			{
				UpdateDrawingNameNewStandard();
				EnablebtnCreateDwg();
			}
			else
			{
				StringBuilder sbdrawingText = new StringBuilder();

				// The fixed prefix applies only to the older standard and only when free text is
				// not in use; free text replaces it.
				if (radioTidigare.Checked && (!chkFridokumentbeteckning.Checked))
				{
					sbdrawingText.Append("E64");
				}

				#region Aspekt

				try
				{
					if ((ASPEKT.SelectedValue != null) && lblASPEKT.Text != "Välj...")
					{
						sbdrawingText.Append(lblASPEKT.Text);
					}
				}
				catch (Exception exg)
				{
					MessageBox.Show("Error: Ln 1608 " + exg.Message + " " + exg.StackTrace);
				}

				#endregion Aspekt

				#region Free Dokumentbeteckning

				// Free text is appended only when radioTidigare is not checked, so in
				// older-standard mode the free-text box adds nothing to the identifier.
				try
				{
					if (chkFridokumentbeteckning.Checked)
					{
						if (!radioTidigare.Checked)
						{
							sbdrawingText.Append(GblVal.TextOptions);
						}
					}
				}
				catch (Exception exg)
				{
					MessageBox.Show("Error: Ln 1623 " + exg.Message + " " + exg.StackTrace);
				}

				#endregion Free Dokumentbeteckning

				#region Objekt

				try
				{
					if ((OBJEKT.SelectedValue != null) && lblOBJEKT.Text != "Välj...")
					{
						// In older-standard automatic mode the object and the sequence number are
						// set off by dashes, for example E64 + X + "-A1" + K + "-001" gives
						// "E64X-A1K-001". When the editable field is enabled, the parts are joined
						// without dashes.
						if (radioTidigare.Checked && !lblDokumentbeteckningnew.Enabled)
						{
							sbdrawingText.Append("-" + lblOBJEKT.Text);
						}
						else
						{
							sbdrawingText.Append(lblOBJEKT.Text);
						}
					}
				}
				catch (Exception exg)
				{
					MessageBox.Show("Error: Ln 1636 " + exg.Message + " " + exg.StackTrace);
				}

				#endregion Objekt

				#region "DOkumentKlassifiseringsKod"

				try
				{
					if ((Dokumentklassifiseringskod.SelectedValue != null) && lblDokumentklassifiseringskod.Text != "Välj...")
					{
						sbdrawingText.Append(lblDokumentklassifiseringskod.Text);
					}
				}
				catch (Exception exg)
				{
					MessageBox.Show("Error: Ln 1648 " + exg.Message + " " + exg.StackTrace);
				}

				#endregion "DOkumentKlassifiseringsKod"

				#region "Lopnummer"

				try
				{
					// The sequence number is always appended, empty or not; the dash is added only
					// for a non-empty value in older-standard automatic mode.
					if (radioTidigare.Checked && Lopnummer.Text != string.Empty && !lblDokumentbeteckningnew.Enabled)
					{
						sbdrawingText.Append("-" + Lopnummer.Text);
					}
					else
					{
						sbdrawingText.Append(Lopnummer.Text);
					}
				}
				catch (Exception exg)
				{
					MessageBox.Show("Error: Ln 1659 " + exg.Message + " " + exg.StackTrace);
				}

				#endregion "Lopnummer"

				#region "Final Dokumentbeteckning"

				try
				{
					// The read-only label keeps the built text as is, while the editable field
					// collapses each "&&" to "&". In replace mode outside the older standard, both
					// are left alone so a value typed by the user survives a rebuild.
					if (!lblDokumentbeteckningnew.Enabled) // Autmatic Dokument beteckning  
					{
						lblDokumentbeteckning.Text = sbdrawingText.ToString(); // Read only model
						lblDokumentbeteckningnew.Text = sbdrawingText.ToString().Replace("&&", "&"); // Editable model
					}
					else // Ersätt Dokumentbeteckning
					{
						if (radioTidigare.Checked)
						{
							lblDokumentbeteckning.Text = sbdrawingText.ToString();
							lblDokumentbeteckningnew.Text = sbdrawingText.ToString().Replace("&&", "&");
						}
					}

					// An empty build clears both fields even in replace mode, so no stale
					// identifier remains once every part is deselected.
					if (sbdrawingText.ToString() == string.Empty)
					{
						lblDokumentbeteckning.Text = string.Empty;
						lblDokumentbeteckningnew.Text = string.Empty;
					}

					// DOKBET1 mirrors the editable field, including any manual text, with doubled
					// ampersands collapsed.
					DOKBET1.Text = lblDokumentbeteckningnew.Text.Replace("&&", "&");

					// Gives txtPROVP a default only when it is blank, so a value the user typed is
					// kept.
					if (txtPROVP.Text == string.Empty)
					{
						txtPROVP.Text = "-ProvP";
					}
				}
				catch (Exception exg)
				{
					MessageBox.Show("Error: Ln 1676 " + exg.Message + " " + exg.StackTrace);
				}

				#endregion "Final Dokumentbeteckning"

				#region "ActiveSheet"

				try
				{
					// Copies the selected form type's display text into BLANKETTYP, or clears it
					// when nothing is selected.
					if (BLANKETTYPList.SelectedItem != null && BLANKETTYPList.SelectedValue != null)
					{
						try
						{
							BLANKETTYP.Text = ((BLANKETTYP)BLANKETTYPList.SelectedItem).DisplayMember;
						}
						catch (Exception exg)
						{
							MessageBox.Show("Error: Ln 1689 " + exg.Message + " " + exg.StackTrace);
						}
					}
					else
					{
						BLANKETTYP.Text = string.Empty;
					}

					// GblVal.OBJEKT1Prefix is reset before it is filled, so a failed cast leaves
					// it empty rather than holding the previous object's text.
					if (OBJEKT.SelectedItem != null && OBJEKT.SelectedValue != null)
					{
						try
						{
							OBJEKT ss = (OBJEKT)OBJEKT.SelectedItem;
							GblVal.OBJEKT1Prefix = string.Empty;
							if (ss != null)
							{
								GblVal.OBJEKT1Prefix = ss.DisplayMember;
							}
						}
						catch (Exception exg)
						{
							MessageBox.Show("Error: Ln 1737 " + exg.Message + " " + exg.StackTrace);
						}

						try
						{
							// Each pair of spaces becomes one in a single left-to-right pass, so a
							// run of four spaces ends up as two.
							OBJEKT1.Text = GblVal.OBJEKT1Prefix.Replace("  ", " ");
						}
						catch (Exception exg)
						{
							MessageBox.Show("Error: Ln 1746 " + exg.Message + " " + exg.StackTrace);
						}
					}
					else
					{
						OBJEKT1.Text = string.Empty;
					}
				}
				catch (Exception exg)
				{
					MessageBox.Show("Error: Ln 1756 " + exg.Message + " " + exg.StackTrace);
				}

				#endregion "ActiveSheet"

				// Runs last, so the button state reflects the identifier that was just built.
				EnablebtnCreateDwg();
			}
		}

		/// <summary>
		/// Decides whether a file can be created. The button is disabled first, so any case that
		/// matches none of the branches leaves it off.
		/// </summary>
		private void EnablebtnCreateDwg()
		{
			btnCreateDWG.Enabled = false;
			
			// A non-empty manual identifier enables creation regardless of which standard is
			// selected.
			if (lblDokumentbeteckningnew.Enabled && lblDokumentbeteckningnew.Text != string.Empty)					
			{
				btnCreateDWG.Enabled = true;
			}
			else if (radioTidigare.Checked)
			{
				// The older standard needs both a form type and an object whose value members are
				// set; aspect and classification are optional there.
				if (BLANKETTYPList.SelectedItem != null && OBJEKT.SelectedItem != null && ((BLANKETTYP)BLANKETTYPList.SelectedItem).ValueMember != null && ((OBJEKT)OBJEKT.SelectedItem).ValueMember != null)
				{
					btnCreateDWG.Enabled = true;
				}
			}
			else if (radioGallande.Checked)
			{
				// The current standard needs only a form type with a value member. The other parts
				// are checked later, when the file is created.
				if (BLANKETTYPList.SelectedItem != null && ((BLANKETTYP)BLANKETTYPList.SelectedItem).ValueMember != null)
				{
					btnCreateDWG.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Builds the current-standard identifier: optional "+"-prefixed free text, then aspect,
		/// object, classification code and sequence number, with page and continuation numbers
		/// appended only to the editable copy. When the aspect label is exactly "+", aspect, object
		/// and classification are all left out. For example, free text T, parts X, A1, K and 001
		/// with page 2 give "+TXA1K001" for DOKBET1 and "+TXA1K001-2" for the editable field.
		/// </summary>
		private void UpdateDrawingNameNewStandard()
		{
			StringBuilder sbdrawingText = new StringBuilder();

			#region Free Dokumentbeteckning

			try
			{
				if (chkFridokumentbeteckning.Checked)
				{
					// Unlike the older builder, free text here always comes first and carries a
					// leading "+".
					sbdrawingText.Append("+" + GblVal.TextOptions);
				}
			}
			catch (Exception exg)
			{
				MessageBox.Show("Error: Ln 1623 " + exg.Message + " " + exg.StackTrace);
			}

			#endregion Free Dokumentbeteckning

			#region Aspekt

			try
			{
				if ((ASPEKT.SelectedValue != null) && lblASPEKT.Text != "Välj...")
				{
					// A "+" aspect label adds nothing to the identifier and also suppresses the
					// object and classification parts below.
					if (lblASPEKT.Text == "+")
					{
					}
					else
					{
						sbdrawingText.Append(lblASPEKT.Text);
					}
				}
			}
			catch (Exception exg)
			{
				MessageBox.Show("Error: Ln 1608 " + exg.Message + " " + exg.StackTrace);
			}

			#endregion Aspekt

			#region Objekt

			try
			{
				if ((OBJEKT.SelectedValue != null) && lblOBJEKT.Text != "Välj...")
				{
					// Outside older-standard automatic mode, the object is added only when the
					// aspect label is not "+".
					if (radioTidigare.Checked && !lblDokumentbeteckningnew.Enabled)
					{
						sbdrawingText.Append("-" + lblOBJEKT.Text);
					}
					else
					{
						if (lblASPEKT.Text == "+")
						{
						}
						else
						{
							sbdrawingText.Append(lblOBJEKT.Text);
						}
					}
				}
			}
			catch (Exception exg)
			{
				MessageBox.Show("Error: Ln 1636 " + exg.Message + " " + exg.StackTrace);
			}

			#endregion Objekt

			#region "DOkumentKlassifiseringsKod"

			try
			{
				if ((Dokumentklassifiseringskod.SelectedValue != null) && lblDokumentklassifiseringskod.Text != "Välj...")
				{
					if (lblASPEKT.Text == "+")
					{
					}
					else
					{
						sbdrawingText.Append(lblDokumentklassifiseringskod.Text);
					}
				}
			}
			catch (Exception exg)
			{
				MessageBox.Show("Error: Ln 1648 " + exg.Message + " " + exg.StackTrace);
			}

			#endregion "DOkumentKlassifiseringsKod"

			#region "Lopnummer"

			try
			{
				// The sequence number follows the same rule as in the older builder and is still
				// appended when the aspect label is "+".
				if (radioTidigare.Checked && Lopnummer.Text != string.Empty && !lblDokumentbeteckningnew.Enabled)
				{
					sbdrawingText.Append("-" + Lopnummer.Text);
				}
				else
				{
					sbdrawingText.Append(Lopnummer.Text);
				}
			}
			catch (Exception exg)
			{
				MessageBox.Show("Error: Ln 1659 " + exg.Message + " " + exg.StackTrace);
			}

			#endregion "Lopnummer"

			#region "Final Dokumentbeteckning"

			try
			{
				// lblDokumentbeteckningnewForObjekt holds the identifier before page and
				// continuation parts are added. DOKBET1 is later filled from it, so those parts
				// never reach DOKBET1.
				lblDokumentbeteckningnewForObjekt = string.Empty;

				lblDokumentbeteckning.Text = sbdrawingText.ToString(); // Read only model
				lblDokumentbeteckningnewForObjekt = sbdrawingText.ToString().Replace("&&", "&"); // Editable model

				// Page and continuation numbers are added only when their boxes are enabled and
				// non-empty, each set off by a dash.
				if (txtSida.Text != string.Empty && txtSida.Enabled)
				{
					sbdrawingText.Append("-" + txtSida.Text);
				}
				if (txtForts.Text != string.Empty && txtForts.Enabled)
				{
					sbdrawingText.Append("-" + txtForts.Text);
				}

				// In this builder the editable field is always overwritten, so manual edits are
				// replaced on each rebuild in current-standard mode.
				lblDokumentbeteckningnew.Text = sbdrawingText.ToString().Replace("&&", "&");

				if (sbdrawingText.ToString() == string.Empty)
				{
					lblDokumentbeteckning.Text = string.Empty;
					lblDokumentbeteckningnew.Text = string.Empty;
					lblDokumentbeteckningnewForObjekt = string.Empty;
				}

				DOKBET1.Text = lblDokumentbeteckningnewForObjekt;

				if (txtPROVP.Text == string.Empty)
				{
					txtPROVP.Text = "-ProvP";
				}
			}
			catch (Exception exg)
			{
				MessageBox.Show("Error: Ln 1676 " + exg.Message + " " + exg.StackTrace);
			}

			#endregion "Final Dokumentbeteckning"

			#region "ActiveSheet"

			try
			{
				if (BLANKETTYPList.SelectedItem != null && BLANKETTYPList.SelectedValue != null)
				{
					try
					{
						BLANKETTYP.Text = ((BLANKETTYP)BLANKETTYPList.SelectedItem).DisplayMember;
					}
					catch (Exception exg)
					{
						MessageBox.Show("Error: Ln 1689 " + exg.Message + " " + exg.StackTrace);
					}
				}
				else
				{
					BLANKETTYP.Text = string.Empty;
				}

				if (OBJEKT.SelectedItem != null && OBJEKT.SelectedValue != null)
				{
					try
					{
						OBJEKT ss = (OBJEKT)OBJEKT.SelectedItem;
						GblVal.OBJEKT1Prefix = string.Empty;
						if (ss != null)
						{
							// The current standard shows the object as its hidden display text and
							// value joined by "=", whereas the older builder uses the plain
							// display text.
							GblVal.OBJEKT1Prefix = ss.HiddenDisplayMember + "=" + ss.ValueMember;
						}
					}
					catch (Exception exg)
					{
						MessageBox.Show("Error: Ln 1737 " + exg.Message + " " + exg.StackTrace);
					}

					try
					{
						OBJEKT1.Text = GblVal.OBJEKT1Prefix.Replace("  ", " ");
					}
					catch (Exception exg)
					{
						MessageBox.Show("Error: Ln 1746 " + exg.Message + " " + exg.StackTrace);
					}
				}
				else
				{
					OBJEKT1.Text = string.Empty;
				}
			}
			catch (Exception exg)
			{
				MessageBox.Show("Error: Ln 1756 " + exg.Message + " " + exg.StackTrace);
			}

			#endregion "ActiveSheet"
		}

		#endregion Methods


		#region "btnFiler"

		/// <summary>
		/// Creates a drawing from the selected form type. Spreadsheet form types are handed to the
		/// workbook path before any check is made here. The method then validates the inputs, asks
		/// where the file should go, copies the template, fills the title block and database, and
		/// finally shows the form again.
		/// </summary>
		private void btnCreateDWG_Click(object sender, EventArgs e) // Build dwg
		{
			string createdrawingfilename;

			if (BLANKETTYPList.Text != string.Empty && BLANKETTYPList.Text != null &&
				  BLANKETTYPList.Text != "Välj..." && BLANKETTYPList.SelectedValue != null)
			{
				// A form type counts as a spreadsheet if its list text contains " - xls" in any
				// case or if its extension is "xlsm".
				if (BLANKETTYPList.Text.ToLower().Contains(" - xls") || (((BLANKETTYP)BLANKETTYPList.SelectedItem).Ext != null && ((BLANKETTYP)BLANKETTYPList.SelectedItem).Ext.ToLower() == "xlsm")) // For xls sheet
				{
					btnCreateXLS_Click();
					return;
				}
			}

			Stopwatch timeDrawingCreation = Stopwatch.StartNew();

			// The target folder and the relative file name are both derived from the project path,
			// so nothing can be created without one.
			if (GblVal.CurrentProjectPath == null || GblVal.CurrentProjectPath == string.Empty)
			{
				MessageBox.Show("Går ej att skapa ritningar utan aktivt projekt. Spara projekt och försök igen.", GblVal.productcaption);
				return;
			}

			// With the logo option ticked, a missing logo file switches to the first tab and
			// aborts before anything is written.
			if (chklogga.Checked)
			{
				FileInfo fiopen = new FileInfo(LogoFileName.Text);
				if (!fiopen.Exists)
				{
					TabControl1.SelectedIndex = 0;
					MessageBox.Show("Ogiltigt Logga Filnamn\nUppdatera sökväg till vald fil.", GblVal.productcaption);
					return;
				}
			}

			List<string> notokvalue = new List<string>();

			// Only the form type is required in every mode. Aspect, object and classification are
			// required only when the older standard is not selected.
			if (BLANKETTYPList.Text == string.Empty || BLANKETTYPList.Text == null || BLANKETTYPList.Text == "Välj..." || BLANKETTYPList.SelectedValue == null)
			{
				notokvalue.Add("BLANKETTYP");
			}

			if (ASPEKT.Text == string.Empty || ASPEKT.Text == null || ASPEKT.Text == "Välj..." || ASPEKT.SelectedValue == null)
			{
				if (!radioTidigare.Checked)
					notokvalue.Add("ASPEKT");
			}

			if (OBJEKT.Text == string.Empty || OBJEKT.Text == null || OBJEKT.Text == "Välj..." || OBJEKT.SelectedValue == null)
			{
				if (!radioTidigare.Checked)
					notokvalue.Add("OBJEKT");
			}

			if (Dokumentklassifiseringskod.Text == string.Empty || Dokumentklassifiseringskod.Text == null || Dokumentklassifiseringskod.Text == "Välj..." || Dokumentklassifiseringskod.SelectedValue == null)
			{
				if (!radioTidigare.Checked)
					notokvalue.Add("Dokumentklassifiseringskod");
			}

			// Names the missing fields with the last separator turned into "&". For example,
			// "BLANKETTYP, ASPEKT, OBJEKT" becomes "BLANKETTYP, ASPEKT & OBJEKT", while a single
			// name is left unchanged.
			if (notokvalue.ToArray().Length != 0)
			{
				string result = string.Join(", ", notokvalue.ToArray());
				int commaplacement = result.LastIndexOf(", ");
				if (commaplacement != -1)
				{
					result = result.Substring(0, commaplacement) + " &" + result.Substring(commaplacement + 1);
				}
				MessageBox.Show("Probelm att skapa fil, ange värdet för " + result, GblVal.productcaption);
				return;
			}

			char[] invalidFileNameChars = Path.GetInvalidFileNameChars();

			createdrawingfilename = lblDokumentbeteckningnew.Text.Replace("&&", "&");

			// The file name is the editable identifier with "&&" collapsed. If it contains any
			// character the platform forbids in file names, the whole identifier is selected on
			// the second tab for correction.
			if (invalidFileNameChars.Where(cc => createdrawingfilename.ToCharArray().Contains(cc)).ToArray().Length != 0)
			{
				MessageBox.Show("Dokumentbeteckning (DCC): Innehåller ogiltiga tecken." + "\r\n" + "Följande tecken är ogiltiga  \\ / : * ? \" < > |", GblVal.productcaption);
				TabControl1.SelectedIndex = 1;
				ActiveControl = lblDokumentbeteckningnew;
				lblDokumentbeteckningnew.Focus();
				lblDokumentbeteckningnew.Select();
				lblDokumentbeteckningnew.SelectionStart = 0;
				lblDokumentbeteckningnew.SelectionLength = lblDokumentbeteckningnew.Text.Length;
				return;
			}

			FileInfo fi = new FileInfo(GblVal.CurrentDWGabsolutePath + @"\" + createdrawingfilename + @".dwg");
			GblVal.CloseNewDrawing = false;
			bool isclosetoollist = false;

			// The active-selection choice and the work set are read back and saved whatever button
			// closed the dialog, even when Ignore then aborts.
			using (var frmcreatefiles = new frmskapafiler())
			{
				frmcreatefiles.PROJECT_NAME = PROJECT_NAME.Text;
				frmcreatefiles.btnClosethis.Text = "Till Ritningslista";
				frmcreatefiles.chkActiveSelection.Checked = GblVal.CurrentProperties.GetBoolParam("chkActiveSelection");
				DialogResult dr = frmcreatefiles.ShowDialog();

				vchkactiveselection = frmcreatefiles.chkActiveSelection.Checked;
				aktivarbet = frmcreatefiles.cmbWorkSetList.Text;
				GblVal.CurrentProperties.SetParam("chkActiveSelection", vchkactiveselection.ToString());

				// OK marks the form to stay open after creation, and Ignore cancels before any
				// file is touched; any other result falls through with the flag still false.
				if (dr == DialogResult.OK)
				{
					GblVal.CloseNewDrawing = true;
				}
				else if (dr == DialogResult.Ignore)
				{
					return;
				}
			}

			// Any other dialog result also keeps the form open, but records that the drawing-list
			// tab should be shown at the end.
			if (!GblVal.CloseNewDrawing)
			{
				GblVal.CloseNewDrawing = true;
				isclosetoollist = true;
			}

			// The template is the form type's value member plus ".dwg", located in the application
			// folder.
			FileInfo blankDrawing =
					new FileInfo(GblVal.AppPath + @"\" + ((BLANKETTYP)BLANKETTYPList.SelectedItem).ValueMember + ".dwg");

			if (!fi.Exists)
			{
				blankDrawing.CopyTo(fi.FullName, true);
			}
			else
			{
				// An existing file is replaced only after a Yes answer. If the file is locked, the
				// copy raises IOException, and the user is asked to close it before the method
				// returns.
				DialogResult dr = MessageBox.Show("Fil finns redan. Vill du skriva över en?", GblVal.productcaption,
					MessageBoxButtons.YesNo);
				if (dr == DialogResult.Yes)
				{
					try
					{
						blankDrawing.CopyTo(fi.FullName, true);
					}
					catch (IOException)
					{
						MessageBox.Show("Vänligen stäng filen " + fi.FullName + " och försök igen.", GblVal.productcaption);
						return;
					}
				}
				else
				{
					return;
				}
			}

			#region "Update AutoCAD _ TBLOCK"

			// Starts the data map from the controls of the project, logo and drawing panels. The
			// explicit keys set below overwrite or add to those values.
			var dataMapblock = DataConverter.CtlsToDataMap(projectdata.Controls);
			dataMapblock.Append(DataConverter.CtlsToDataMap(logodata.Controls));
			dataMapblock.Append(DataConverter.CtlsToDataMap(drawingdata.Controls));
			dataMapblock.SetParam("BLANKETTYPList", BLANKETTYPList.Text);
			dataMapblock.SetParam("BLANKETTYPListSelectedValue", ((BLANKETTYP)BLANKETTYPList.SelectedItem).ValueMember);
			#region BLANKETTYPListParent

			// Custom form types also record their parent form type; standard ones store an empty
			// parent.
			if (((BLANKETTYP)BLANKETTYPList.SelectedItem).IsCustom)
			{
				dataMapblock.SetParam("BLANKETTYPListParent", ((BLANKETTYP)BLANKETTYPList.SelectedItem).ParentBlankett);
			}
			else
			{
				dataMapblock.SetParam("BLANKETTYPListParent", string.Empty);
			}

			#endregion
			dataMapblock.SetParam("ASPEKT", this.ASPEKT.Text);
			dataMapblock.SetParam("OBJECT", OBJEKT.Text);

			#region "OBJEKTStandard"

			// Sets Standard on the selected object itself, so the list item keeps "new" or "old"
			// after this call.
			OBJEKT ss = (OBJEKT)OBJEKT.SelectedItem;
			if (ss != null)
			{
				ss.Standard = radioGallande.Checked ? "new" : "old";
			}
			dataMapblock.SetParam("OBJEKTStandard", radioGallande.Checked ? "new" : "old");

			#endregion "OBJEKTStandard"

			dataMapblock.SetParam("OBJEKTDisplayMember", ss != null ? ss.HiddenDisplayMember : string.Empty);

			if (ss != null && ss.ValueMember != null)
			{
				dataMapblock.SetParam("OBJEKTValueMember", ss.ValueMember);
			}
			else
			{
				dataMapblock.SetParam("OBJEKTValueMember", string.Empty);
			}

			dataMapblock.SetParam("Dokumentklassifiseringskod", Dokumentklassifiseringskod.Text);
			dataMapblock.SetParam("Lopnummer", Lopnummer.Text);
			dataMapblock.SetParam("txtSida", txtSida.Text);
			dataMapblock.SetParam("txtForts", txtForts.Text);
			dataMapblock.SetParam("lblDokumentbeteckning", lblDokumentbeteckning.Text);
			dataMapblock.SetParam("lblDokumentbeteckningnew", lblDokumentbeteckningnew.Text);
			// FilNamn is stored relative to the folder holding the project file rather than as an
			// absolute path.
			dataMapblock.SetParam("FilNamn",
				GblVal.GetRelativePath(new FileInfo(GblVal.CurrentProjectPath).Directory.FullName + @"\",
					fi.FullName));
			dataMapblock.Append(DataConverter.CtlsToDataMap(textoptions.Controls));

			// REVD is copied from RevDate before the map goes into the drawing.
			dataMapblock["REVD"] = dataMapblock["RevDate"];

			// Only when the registration flag reads "true" in any letter case are RIT, DATUM and
			// PROJNR replaced with their combo-box values.
			if (GblVal.IxdeRoReg.Registered != null && !string.IsNullOrEmpty(GblVal.IxdeRoReg.Registered) && GblVal.IxdeRoReg.Registered.ToLower() == "true")
			{
				dataMapblock["RIT"] = dataMapblock["cmbRIT"];
				dataMapblock["DATUM"] = dataMapblock["cmbDATUM"];
				dataMapblock["PROJNR"] = dataMapblock["cmbPROJNR"];
			}

			// Writes the map into the drawing opened for writing, and merges whatever values it
			// returns back into the map so the database receives them too.
			var updatedblock = DLLWraper.UpdateDrawing(fi.FullName, dataMapblock, iutility.CADBL.OpenMode.ForWrite);
			dataMapblock.Append(updatedblock);

			#endregion "Update AutoCAD _ TBLOCK"

			// activelist is set after the drawing update, so it is stored only in the database and
			// not in the drawing.
			dataMapblock.SetParam("activelist", vchkactiveselection ? "1" : "0");

			GblVal.CurrentDWGPath = fi.FullName;
			GblVal.IsCreateDrawing = true;
			// IsCreateDrawing is raised only around the database write and is cleared again right
			// after it.
			DataAccess.updateDrawingData(dataMapblock, fi.FullName);

			// The drawing key is read after the data is stored. It goes in under the key
			// "dwg_lkey1", the string "dwg_lkey" followed by 1, and is added to the work set
			// chosen in the dialog.
			if (vchkactiveselection)
			{
				DataMap c = new DataMap();
				int v = DataAccess.getDrawinglkey(fi.FullName);
				c.SetParam("dwg_lkey" + 1, v.ToString());
				IxdeRoTELESettingsBL.BulkInsertWorkSet(PROJECT_NAME.Text, c, new FileInfo(GblVal.CurrentProjectPath), aktivarbet);
			}

			GblVal.IsCreateDrawing = false;

			UpdateDrawingList();

			// The form is closed after its settings are applied only if the flag is still false at
			// this point.
			if (!GblVal.CloseNewDrawing)
			{
				ApplySettings(true);
				this.Close();
			}

			// Shows the drawing-list tab when the dialog was closed with neither OK nor Ignore.
			if (isclosetoollist)
			{
				TabControl1.SelectedIndex = 2; // Bring drawing list 
			}

			GblVal.AppendLog("Drawing created in :" + timeDrawingCreation.ElapsedMilliseconds.ToString());

			// Brings the form back to the front in a normal window once creation is done.
			this.Activate();
			this.WindowState = FormWindowState.Normal;
			this.BringToFront();


		}

		/// <summary>
		/// Creates a macro-enabled workbook from the selected form type, following the same checks,
		/// dialog, copy and database steps as the drawing path. Here the form data is written with
		/// ExcelDataBL and no values are merged back into the map. There is no parent form-type
		/// key, and the dialog result does not switch tabs.
		/// </summary>
		private void btnCreateXLS_Click() // Build xlsm
		{
			string createdrawingfilename;
			Stopwatch timeDrawingCreation = Stopwatch.StartNew();

			if (GblVal.CurrentProjectPath == null || GblVal.CurrentProjectPath == string.Empty)
			{
				MessageBox.Show("Går ej att skapa ritningar utan aktivt projekt. Spara projekt och försök igen.", GblVal.productcaption);
				return;
			}

			if (chklogga.Checked)
			{
				FileInfo fiopen = new FileInfo(LogoFileName.Text);
				if (!fiopen.Exists)
				{
					TabControl1.SelectedIndex = 0;
					MessageBox.Show("Ogiltigt Logga Filnamn\nUppdatera sökväg till vald fil.", GblVal.productcaption);
					return;
				}
			}

			List<string> notokvalue = new List<string>();

			if (BLANKETTYPList.Text == string.Empty || BLANKETTYPList.Text == null || BLANKETTYPList.Text == "Välj..." || BLANKETTYPList.SelectedValue == null)
			{
				notokvalue.Add("BLANKETTYP");
			}

			if (ASPEKT.Text == string.Empty || ASPEKT.Text == null || ASPEKT.Text == "Välj..." || ASPEKT.SelectedValue == null)
			{
				if (!radioTidigare.Checked)
					notokvalue.Add("ASPEKT");
			}

			if (OBJEKT.Text == string.Empty || OBJEKT.Text == null || OBJEKT.Text == "Välj..." || OBJEKT.SelectedValue == null)
			{
				if (!radioTidigare.Checked)
					notokvalue.Add("OBJEKT");
			}

			if (Dokumentklassifiseringskod.Text == string.Empty || Dokumentklassifiseringskod.Text == null || Dokumentklassifiseringskod.Text == "Välj..." || Dokumentklassifiseringskod.SelectedValue == null)
			{
				if (!radioTidigare.Checked)
					notokvalue.Add("Dokumentklassifiseringskod");
			}

			if (notokvalue.ToArray().Length != 0)
			{
				string result = string.Join(", ", notokvalue.ToArray());
				int commaplacement = result.LastIndexOf(", ");
				if (commaplacement != -1)
				{
					result = result.Substring(0, commaplacement) + " &" + result.Substring(commaplacement + 1);
				}
				MessageBox.Show("Probelm att skapa fil, ange värdet för " + result, GblVal.productcaption);
				return;
			}

			char[] invalidFileNameChars = Path.GetInvalidFileNameChars();

			createdrawingfilename = lblDokumentbeteckningnew.Text.Replace("&&", "&");

			if (invalidFileNameChars.Where(cc => createdrawingfilename.ToCharArray().Contains(cc)).ToArray().Length != 0)
			{
				MessageBox.Show("Dokumentbeteckning (DCC): Innehåller ogiltiga tecken." + "\r\n" + "Följande tecken är ogiltiga  \\ / : * ? \" < > |", GblVal.productcaption);
				TabControl1.SelectedIndex = 1;
				ActiveControl = lblDokumentbeteckningnew;
				lblDokumentbeteckningnew.Focus();
				lblDokumentbeteckningnew.Select();
				lblDokumentbeteckningnew.SelectionStart = 0;
				lblDokumentbeteckningnew.SelectionLength = lblDokumentbeteckningnew.Text.Length;
				return;
			}

			// The workbook takes the same identifier and folder as a drawing, with the ".xlsm"
			// extension.
			FileInfo fi = new FileInfo(GblVal.CurrentDWGabsolutePath + @"\" + createdrawingfilename + @".xlsm");
			GblVal.CloseNewDrawing = false;

			using (var frmcreatefiles = new frmskapafiler())
			{
				frmcreatefiles.PROJECT_NAME = PROJECT_NAME.Text;
				frmcreatefiles.chkActiveSelection.Checked = GblVal.CurrentProperties.GetBoolParam("chkActiveSelection");
				DialogResult dr = frmcreatefiles.ShowDialog();

				vchkactiveselection = frmcreatefiles.chkActiveSelection.Checked;
				aktivarbet = frmcreatefiles.cmbWorkSetList.Text;
				GblVal.CurrentProperties.SetParam("chkActiveSelection", vchkactiveselection.ToString());

				// Only OK keeps the form open. Any result other than Ignore leaves the flag false,
				// so the form applies its settings and closes after the file is made.
				if (dr == DialogResult.OK)
				{
					GblVal.CloseNewDrawing = true;
				}
				else if (dr == DialogResult.Ignore)
				{
					return;
				}
			}

			// The template is the form type's value member plus ".xlsm" in the application folder.
			FileInfo blankDrawing = new FileInfo(GblVal.AppPath + @"\" + ((BLANKETTYP)BLANKETTYPList.SelectedItem).ValueMember + ".xlsm");

			if (!fi.Exists)
			{
				blankDrawing.CopyTo(fi.FullName, true);
			}
			else
			{
				DialogResult dr = MessageBox.Show("Fil finns redan. Vill du skriva över en?", GblVal.productcaption, MessageBoxButtons.YesNo);
				if (dr == DialogResult.Yes)
				{
					try
					{
						blankDrawing.CopyTo(fi.FullName, true);
					}
					catch (IOException)
					{
						MessageBox.Show("Vänligen stäng filen " + fi.FullName + " och försök igen.", GblVal.productcaption);
						return;
					}
				}
				else
				{
					return;
				}
			}

			#region "Update AutoCAD _ TBLOCK"

			var dataMapblock = DataConverter.CtlsToDataMap(projectdata.Controls);
			dataMapblock.Append(DataConverter.CtlsToDataMap(logodata.Controls));
			dataMapblock.Append(DataConverter.CtlsToDataMap(drawingdata.Controls));
			dataMapblock.SetParam("BLANKETTYPList", BLANKETTYPList.Text);
			dataMapblock.SetParam("BLANKETTYPListSelectedValue", ((BLANKETTYP)BLANKETTYPList.SelectedItem).ValueMember);
			dataMapblock.SetParam("ASPEKT", this.ASPEKT.Text);
			dataMapblock.SetParam("OBJECT", OBJEKT.Text);

			#region "OBJEKTStandard"

			OBJEKT ss = (OBJEKT)OBJEKT.SelectedItem;
			if (ss != null)
			{
				ss.Standard = radioGallande.Checked ? "new" : "old";
			}
			dataMapblock.SetParam("OBJEKTStandard", radioGallande.Checked ? "new" : "old");

			#endregion "OBJEKTStandard"

			dataMapblock.SetParam("OBJEKTDisplayMember", ss != null ? ss.HiddenDisplayMember : string.Empty);

			if (ss != null && ss.ValueMember != null)
			{
				dataMapblock.SetParam("OBJEKTValueMember", ss.ValueMember);
			}
			else
			{
				dataMapblock.SetParam("OBJEKTValueMember", string.Empty);
			}

			dataMapblock.SetParam("Dokumentklassifiseringskod", Dokumentklassifiseringskod.Text);
			dataMapblock.SetParam("Lopnummer", Lopnummer.Text);
			dataMapblock.SetParam("txtSida", txtSida.Text);
			dataMapblock.SetParam("txtForts", txtForts.Text);
			dataMapblock.SetParam("lblDokumentbeteckning", lblDokumentbeteckning.Text);
			dataMapblock.SetParam("lblDokumentbeteckningnew", lblDokumentbeteckningnew.Text);
			dataMapblock.SetParam("FilNamn",
				GblVal.GetRelativePath(new FileInfo(GblVal.CurrentProjectPath).Directory.FullName + @"\",
					fi.FullName));
			dataMapblock.Append(DataConverter.CtlsToDataMap(textoptions.Controls));

			dataMapblock["REVD"] = dataMapblock["RevDate"];
			if (GblVal.IxdeRoReg.Registered != null && !string.IsNullOrEmpty(GblVal.IxdeRoReg.Registered) && GblVal.IxdeRoReg.Registered.ToLower() == "true")
			{
				dataMapblock["RIT"] = dataMapblock["cmbRIT"];
				dataMapblock["DATUM"] = dataMapblock["cmbDATUM"];
				dataMapblock["PROJNR"] = dataMapblock["cmbPROJNR"];
			}

			// Fills the copied workbook from the map. Unlike the drawing path, nothing returned is
			// merged into the map before it reaches the database.
			ExcelDataBL.UpdateExcelData(fi.FullName, dataMapblock);

			#endregion "Update AutoCAD _ TBLOCK"

			dataMapblock.SetParam("activelist", vchkactiveselection ? "1" : "0");

			GblVal.CurrentDWGPath = fi.FullName;
			GblVal.IsCreateDrawing = true;
			DataAccess.updateDrawingData(dataMapblock, fi.FullName);

			if (vchkactiveselection)
			{
				DataMap c = new DataMap();
				int v = DataAccess.getDrawinglkey(fi.FullName);
				c.SetParam("dwg_lkey" + 1, v.ToString());
				IxdeRoTELESettingsBL.BulkInsertWorkSet(PROJECT_NAME.Text, c, new FileInfo(GblVal.CurrentProjectPath), aktivarbet);
			}

			GblVal.IsCreateDrawing = false;
			UpdateDrawingList();
			if (!GblVal.CloseNewDrawing)
			{
				ApplySettings(true);
				this.Close();
			}

			GblVal.AppendLog("Drawing created in :" + timeDrawingCreation.ElapsedMilliseconds.ToString());

		}

		#endregion "btnFiler"

	}
}
