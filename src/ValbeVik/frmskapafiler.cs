/*
 * Dialog form whose buttons set the DialogResult: OK or Cancel after validation, Ignore without
 * it. On load it fills the workset combo box from the project file at GblVal.CurrentProjectPath,
 * using PROJECT_NAME. The combo box is shown only while the checkbox is ticked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ValbeVik
{
    public partial class frmskapafiler : Form
    {
        public frmskapafiler()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (IsValid())
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Must be set before the form loads, since Load passes it to both workset readers.
        /// </summary>
        public string PROJECT_NAME { get; set; }

        private void frmskapafiler_Load(object sender, EventArgs e)
        {
            string[] worksetsaveresult = IxdeRoTELESettingsBL.ReadWorkSetSaveNames(PROJECT_NAME, new System.IO.FileInfo(GblVal.CurrentProjectPath), "tworksetdef");
            string[] activeworksetsavename = IxdeRoTELESettingsBL.ReadActiveWorkSetSaveName(PROJECT_NAME, new System.IO.FileInfo(GblVal.CurrentProjectPath), "tworksetdef");
            cmbWorkSetList.Items.Clear();
            cmbWorkSetList.Items.AddRange(worksetsaveresult);
            // An active name preselects the combo text; an empty result leaves the text unchanged.
            if (activeworksetsavename.Length != 0)
            {
                cmbWorkSetList.Text = activeworksetsavename[0];
            }
            // Load repeats the checkbox handler's visibility rule, so a Checked value set by the
            // caller before showing the form takes effect.
            if(chkActiveSelection.Checked)
            {
                cmbWorkSetList.Visible=true;
            }
            else
            {
                cmbWorkSetList.Visible = false;
            }
        }

        private void btnClosethis_Click(object sender, EventArgs e)
        {
            if (IsValid())
            DialogResult = DialogResult.Cancel;
        }

        private void chkActiveSelection_CheckedChanged(object sender, EventArgs e)
        {
            if (chkActiveSelection.Checked)
            {               
                cmbWorkSetList.Visible = true;
            }
            else
            {
                cmbWorkSetList.Visible = false;
            }
        }

        private void frmskapafiler_FormClosing(object sender, FormClosingEventArgs e)
        {
        }
        
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Ignore;          
        }

        /// <summary>
        /// A name is required only when the checkbox is ticked; a failing check shows a message and
        /// leaves DialogResult unset, so the form stays open.
        /// </summary>
        private bool IsValid()
        {
            if (chkActiveSelection.Checked)
            {
                if (string.IsNullOrEmpty(cmbWorkSetList.Text))
                {
                    MessageBox.Show("Ogiltigt arbetslista namn", GblVal.productcaption);
                    return false;
                }
            }
            return true;
        }
    }
}
