/*
 * Shows the rows of the first table from DBA.getPrimaIn in a grid with five columns keyed flik and
 * rubrik1 to rubrik4, whose headers come from Lng.Elem. The constructor sets anchoring and columns
 * once, and updateUI may then run repeatedly, clearing the grid before refilling it. Errors while
 * adding a column or anchoring are logged and skipped.
 */
using LTCFORM;

using System;
using System.Data;
using System.Windows.Forms;


namespace ValbeVik {
  public partial class PrimaUI : UserControl {
    public PrimaUI() {
      InitializeComponent();
      setControlSize();
      initDGView();
		}

    public void updateUI() {
      dataGridView1.Rows.Clear();

      DataSet ds = DBA.getPrimaIn();
      string[] row = new string[5];

			// A null data set, or one without tables, leaves the grid empty because its rows were
			// already cleared.
			if(ds != null && ds.Tables.Count > 0) {
				foreach(DataRow r in ds.Tables[0].Rows) {
					for(int i = 0; i < r.ItemArray.Length; i++)
						row[i] = "" + r.ItemArray[i];

					dataGridView1.Rows.Add(row);
				}
			}
    }

    private void initDGView() {
      // Add Columns
      foreach(var cn in new string[] { "flik", "rubrik1", "rubrik2", "rubrik3", "rubrik4" }) {
        try {
          DataGridViewTextBoxColumn tb = new DataGridViewTextBoxColumn();
          tb.Name = cn;
          tb.HeaderText = Lng.Elem(cn);
          dataGridView1.Columns.Add(tb);
        }
        catch(Exception e) {
          ErrorLog.LogErrorMessage(e, ErrorLog.LOGG_ERROR, this.GetType().Name);
        }
      }

      dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
    }

    public void setControlSize() {
      try {
        COM.UIAnchorStyles(panel1, true, true, true, false);
        COM.UIAnchorStyles(dataGridView1, true, true, true, true);
      }
      catch(Exception e) {
        ErrorLog.LogErrorMessage(e, ErrorLog.LOGG_ERROR, this.GetType().Name);
      }
    }
  }
}
