namespace ValbeVik
{
    partial class frmskapafiler
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmskapafiler));
            this.btnStayhere = new System.Windows.Forms.Button();
            this.btnClosethis = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkActiveSelection = new System.Windows.Forms.CheckBox();
            this.cmbWorkSetList = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // btnStayhere
            // 
            this.btnStayhere.Location = new System.Drawing.Point(40, 23);
            this.btnStayhere.Name = "btnStayhere";
            this.btnStayhere.Size = new System.Drawing.Size(140, 23);
            this.btnStayhere.TabIndex = 0;
            this.btnStayhere.Text = "Fortsätta skapa filer?";
            this.btnStayhere.UseVisualStyleBackColor = true;
            this.btnStayhere.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnClosethis
            // 
            this.btnClosethis.Location = new System.Drawing.Point(192, 23);
            this.btnClosethis.Name = "btnClosethis";
            this.btnClosethis.Size = new System.Drawing.Size(128, 23);
            this.btnClosethis.TabIndex = 1;
            this.btnClosethis.Text = "Öppna nya filen?";
            this.btnClosethis.UseVisualStyleBackColor = true;
            this.btnClosethis.Click += new System.EventHandler(this.btnClosethis_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(332, 23);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(128, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Avbryt";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // chkActiveSelection
            // 
            this.chkActiveSelection.AutoSize = true;
            this.chkActiveSelection.Location = new System.Drawing.Point(40, 62);
            this.chkActiveSelection.Name = "chkActiveSelection";
            this.chkActiveSelection.Size = new System.Drawing.Size(122, 17);
            this.chkActiveSelection.TabIndex = 57;
            this.chkActiveSelection.Text = "Lägg till fil arbetslista";
            this.chkActiveSelection.UseVisualStyleBackColor = true;
            this.chkActiveSelection.CheckedChanged += new System.EventHandler(this.chkActiveSelection_CheckedChanged);
            // 
            // cmbWorkSetList
            // 
            this.cmbWorkSetList.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cmbWorkSetList.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbWorkSetList.FormattingEnabled = true;
            this.cmbWorkSetList.Location = new System.Drawing.Point(192, 60);
            this.cmbWorkSetList.Name = "cmbWorkSetList";
            this.cmbWorkSetList.Size = new System.Drawing.Size(268, 21);
            this.cmbWorkSetList.TabIndex = 58;
            this.cmbWorkSetList.Visible = false;
            // 
            // frmskapafiler
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(501, 93);
            this.ControlBox = false;
            this.Controls.Add(this.cmbWorkSetList);
            this.Controls.Add(this.chkActiveSelection);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnClosethis);
            this.Controls.Add(this.btnStayhere);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmskapafiler";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "IxdeRo TELE";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmskapafiler_FormClosing);
            this.Load += new System.EventHandler(this.frmskapafiler_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnStayhere;
        private System.Windows.Forms.Button btnCancel;
        public System.Windows.Forms.Button btnClosethis;
        public System.Windows.Forms.CheckBox chkActiveSelection;
        public System.Windows.Forms.ComboBox cmbWorkSetList;
    }
}
