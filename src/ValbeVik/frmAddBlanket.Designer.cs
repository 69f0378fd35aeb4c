namespace ValbeVik
{
    partial class frmAddBlanket
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAddBlanket));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnEditBlankett = new System.Windows.Forms.Button();
            this.DeleteBlankett = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.btnExport = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.btnImportBlankett = new System.Windows.Forms.Button();
            this.BrowseConfigFileName = new System.Windows.Forms.Button();
            this.txtImportConfig = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnAddBlankett = new System.Windows.Forms.Button();
            this.BrowseFileName = new System.Windows.Forms.Button();
            this.ValueName = new System.Windows.Forms.TextBox();
            this.BlanketTypeDisplayName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.BlankettList = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.standards = new System.Windows.Forms.GroupBox();
            this.radioTidigare = new System.Windows.Forms.RadioButton();
            this.radioGallande = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.standards.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnEditBlankett);
            this.groupBox1.Controls.Add(this.DeleteBlankett);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(554, 372);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // btnEditBlankett
            // 
            this.btnEditBlankett.Location = new System.Drawing.Point(176, 338);
            this.btnEditBlankett.Name = "btnEditBlankett";
            this.btnEditBlankett.Size = new System.Drawing.Size(139, 23);
            this.btnEditBlankett.TabIndex = 14;
            this.btnEditBlankett.Text = "Redigera Egna blanketter";
            this.btnEditBlankett.UseVisualStyleBackColor = true;
            this.btnEditBlankett.Click += new System.EventHandler(this.btnEditBlankett_Click);
            // 
            // DeleteBlankett
            // 
            this.DeleteBlankett.Location = new System.Drawing.Point(321, 338);
            this.DeleteBlankett.Name = "DeleteBlankett";
            this.DeleteBlankett.Size = new System.Drawing.Size(139, 23);
            this.DeleteBlankett.TabIndex = 13;
            this.DeleteBlankett.Text = "Radera Egna blanketter";
            this.DeleteBlankett.UseVisualStyleBackColor = true;
            this.DeleteBlankett.Click += new System.EventHandler(this.DeleteBlankett_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.btnExport);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.btnImportBlankett);
            this.groupBox3.Controls.Add(this.BrowseConfigFileName);
            this.groupBox3.Controls.Add(this.txtImportConfig);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Location = new System.Drawing.Point(6, 221);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(542, 110);
            this.groupBox3.TabIndex = 9;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Importera/Exportera Egna Blanketter";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(167, 25);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(88, 13);
            this.label6.TabIndex = 29;
            this.label6.Text = "Filnamn (*.config)";
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(6, 20);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(143, 23);
            this.btnExport.TabIndex = 28;
            this.btnExport.Text = "Exportera Egna blanketter";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 54);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(129, 13);
            this.label5.TabIndex = 27;
            this.label5.Text = "Importera Egna blanketter";
            // 
            // btnImportBlankett
            // 
            this.btnImportBlankett.Location = new System.Drawing.Point(168, 77);
            this.btnImportBlankett.Name = "btnImportBlankett";
            this.btnImportBlankett.Size = new System.Drawing.Size(116, 23);
            this.btnImportBlankett.TabIndex = 12;
            this.btnImportBlankett.Text = "Lägg till";
            this.btnImportBlankett.UseVisualStyleBackColor = true;
            this.btnImportBlankett.Click += new System.EventHandler(this.btnImportBlankett_Click);
            // 
            // BrowseConfigFileName
            // 
            this.BrowseConfigFileName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.BrowseConfigFileName.Location = new System.Drawing.Point(352, 48);
            this.BrowseConfigFileName.Name = "BrowseConfigFileName";
            this.BrowseConfigFileName.Size = new System.Drawing.Size(76, 25);
            this.BrowseConfigFileName.TabIndex = 11;
            this.BrowseConfigFileName.Text = "Bläddra";
            this.BrowseConfigFileName.UseVisualStyleBackColor = true;
            this.BrowseConfigFileName.Click += new System.EventHandler(this.BrowseConfigFileName_Click);
            // 
            // txtImportConfig
            // 
            this.txtImportConfig.Location = new System.Drawing.Point(168, 51);
            this.txtImportConfig.Name = "txtImportConfig";
            this.txtImportConfig.ReadOnly = true;
            this.txtImportConfig.Size = new System.Drawing.Size(181, 20);
            this.txtImportConfig.TabIndex = 10;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(431, 54);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 13);
            this.label4.TabIndex = 26;
            this.label4.Text = "Filnamn (*.config)";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnAddBlankett);
            this.groupBox2.Controls.Add(this.BrowseFileName);
            this.groupBox2.Controls.Add(this.ValueName);
            this.groupBox2.Controls.Add(this.BlanketTypeDisplayName);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.BlankettList);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.standards);
            this.groupBox2.Location = new System.Drawing.Point(6, 17);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(542, 199);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Skapa egen blankett";
            // 
            // btnAddBlankett
            // 
            this.btnAddBlankett.Location = new System.Drawing.Point(168, 164);
            this.btnAddBlankett.Name = "btnAddBlankett";
            this.btnAddBlankett.Size = new System.Drawing.Size(116, 23);
            this.btnAddBlankett.TabIndex = 8;
            this.btnAddBlankett.Text = "Lägg till";
            this.btnAddBlankett.UseVisualStyleBackColor = true;
            this.btnAddBlankett.Click += new System.EventHandler(this.btnAddBlankett_Click);
            // 
            // BrowseFileName
            // 
            this.BrowseFileName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.BrowseFileName.Location = new System.Drawing.Point(352, 136);
            this.BrowseFileName.Name = "BrowseFileName";
            this.BrowseFileName.Size = new System.Drawing.Size(76, 25);
            this.BrowseFileName.TabIndex = 7;
            this.BrowseFileName.Text = "Bläddra";
            this.BrowseFileName.UseVisualStyleBackColor = true;
            this.BrowseFileName.Click += new System.EventHandler(this.BrowseFileName_Click);
            // 
            // ValueName
            // 
            this.ValueName.Location = new System.Drawing.Point(168, 138);
            this.ValueName.Name = "ValueName";
            this.ValueName.ReadOnly = true;
            this.ValueName.Size = new System.Drawing.Size(181, 20);
            this.ValueName.TabIndex = 6;
            this.ValueName.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // BlanketTypeDisplayName
            // 
            this.BlanketTypeDisplayName.Location = new System.Drawing.Point(168, 108);
            this.BlanketTypeDisplayName.Name = "BlanketTypeDisplayName";
            this.BlanketTypeDisplayName.Size = new System.Drawing.Size(181, 20);
            this.BlanketTypeDisplayName.TabIndex = 5;
            this.BlanketTypeDisplayName.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 141);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(112, 13);
            this.label3.TabIndex = 14;
            this.label3.Text = "Filnamn (*.dwg, *.xlsm)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 111);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "Text i listan";
            // 
            // BlankettList
            // 
            this.BlankettList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.BlankettList.FormattingEnabled = true;
            this.BlankettList.Location = new System.Drawing.Point(168, 77);
            this.BlankettList.Name = "BlankettList";
            this.BlankettList.Size = new System.Drawing.Size(335, 21);
            this.BlankettList.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 80);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Blankettyp:";
            // 
            // standards
            // 
            this.standards.Controls.Add(this.radioTidigare);
            this.standards.Controls.Add(this.radioGallande);
            this.standards.Location = new System.Drawing.Point(6, 19);
            this.standards.Name = "standards";
            this.standards.Size = new System.Drawing.Size(528, 47);
            this.standards.TabIndex = 1;
            this.standards.TabStop = false;
            this.standards.Text = "Standard";
            // 
            // radioTidigare
            // 
            this.radioTidigare.AutoSize = true;
            this.radioTidigare.Location = new System.Drawing.Point(274, 19);
            this.radioTidigare.Name = "radioTidigare";
            this.radioTidigare.Size = new System.Drawing.Size(218, 17);
            this.radioTidigare.TabIndex = 3;
            this.radioTidigare.Text = "Tidigare standard 455 12 00-38 utgåva 5";
            this.radioTidigare.UseVisualStyleBackColor = true;
            this.radioTidigare.CheckedChanged += new System.EventHandler(this.radioTidigare_CheckedChanged);
            // 
            // radioGallande
            // 
            this.radioGallande.AutoSize = true;
            this.radioGallande.Checked = true;
            this.radioGallande.Location = new System.Drawing.Point(5, 19);
            this.radioGallande.Name = "radioGallande";
            this.radioGallande.Size = new System.Drawing.Size(229, 17);
            this.radioGallande.TabIndex = 2;
            this.radioGallande.TabStop = true;
            this.radioGallande.Text = "Gällande standard 455 12 01, utgåva 6, T1";
            this.radioGallande.UseVisualStyleBackColor = true;
            this.radioGallande.CheckedChanged += new System.EventHandler(this.radioGallande_CheckedChanged);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(410, 391);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 15;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(491, 391);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 16;
            this.btnCancel.Text = "Avbryt";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.button2_Click);
            // 
            // frmAddBlanket
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(578, 421);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddBlanket";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "IxdeRo TELE - lägga till egen Blankett";
            this.Load += new System.EventHandler(this.frmAddBlanket_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.standards.ResumeLayout(false);
            this.standards.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox BlanketTypeDisplayName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox BlankettList;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox standards;
        private System.Windows.Forms.RadioButton radioTidigare;
        private System.Windows.Forms.RadioButton radioGallande;
        private System.Windows.Forms.TextBox ValueName;
        private System.Windows.Forms.Button btnAddBlankett;
        internal System.Windows.Forms.Button BrowseFileName;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btnEditBlankett;
        private System.Windows.Forms.Button DeleteBlankett;
        private System.Windows.Forms.Button btnImportBlankett;
        internal System.Windows.Forms.Button BrowseConfigFileName;
        private System.Windows.Forms.TextBox txtImportConfig;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Label label5;
    }
}
