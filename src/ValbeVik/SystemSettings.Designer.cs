namespace ValbeVik
{
    partial class SystemSettings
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.groupBoxbrand = new System.Windows.Forms.GroupBox();
            this.TLayCol = new System.Windows.Forms.Integration.ElementHost();
            this.TLayColWPFChild = new MyNamespace.MyWPFUserControl();
            this.TSysCol = new System.Windows.Forms.Integration.ElementHost();
            this.TSysColWPFChild = new MyNamespace.MyWPFUserControl();
            this.TLayDetD = new System.Windows.Forms.Integration.ElementHost();
            this.TLayDetDWPFChild = new MyNamespace.MyWPFUserControl();
            this.TLayColD = new System.Windows.Forms.Integration.ElementHost();
            this.TLayColDWPFChild = new MyNamespace.MyWPFUserControl();
            this.lbllayerdetail2 = new System.Windows.Forms.Label();
            this.lbllayerdetail1 = new System.Windows.Forms.Label();
            this.TSysLTR = new System.Windows.Forms.ComboBox();
            this.lbllinetyp16 = new System.Windows.Forms.Label();
            this.TSysName = new System.Windows.Forms.TextBox();
            this.TSysLTW = new System.Windows.Forms.ComboBox();
            this.TSysLT = new System.Windows.Forms.ComboBox();
            this.TLayLT = new System.Windows.Forms.ComboBox();
            this.lbllinewidth15 = new System.Windows.Forms.Label();
            this.lbllinetyp15 = new System.Windows.Forms.Label();
            this.lbllagelinetyp15 = new System.Windows.Forms.Label();
            this.lbllinecolor15 = new System.Windows.Forms.Label();
            this.lblstock15 = new System.Windows.Forms.Label();
            this.lblname15 = new System.Windows.Forms.Label();
            this.groupBoxbrand.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxbrand
            // 
            this.groupBoxbrand.Controls.Add(this.TLayCol);
            this.groupBoxbrand.Controls.Add(this.TSysCol);
            this.groupBoxbrand.Controls.Add(this.TLayDetD);
            this.groupBoxbrand.Controls.Add(this.TLayColD);
            this.groupBoxbrand.Controls.Add(this.lbllayerdetail2);
            this.groupBoxbrand.Controls.Add(this.lbllayerdetail1);
            this.groupBoxbrand.Controls.Add(this.TSysLTR);
            this.groupBoxbrand.Controls.Add(this.lbllinetyp16);
            this.groupBoxbrand.Controls.Add(this.TSysName);
            this.groupBoxbrand.Controls.Add(this.TSysLTW);
            this.groupBoxbrand.Controls.Add(this.TSysLT);
            this.groupBoxbrand.Controls.Add(this.TLayLT);
            this.groupBoxbrand.Controls.Add(this.lbllinewidth15);
            this.groupBoxbrand.Controls.Add(this.lbllinetyp15);
            this.groupBoxbrand.Controls.Add(this.lbllagelinetyp15);
            this.groupBoxbrand.Controls.Add(this.lbllinecolor15);
            this.groupBoxbrand.Controls.Add(this.lblstock15);
            this.groupBoxbrand.Controls.Add(this.lblname15);
            this.groupBoxbrand.Location = new System.Drawing.Point(3, 3);
            this.groupBoxbrand.Name = "groupBoxbrand";
            this.groupBoxbrand.Size = new System.Drawing.Size(379, 331);
            this.groupBoxbrand.TabIndex = 4;
            this.groupBoxbrand.TabStop = false;
            this.groupBoxbrand.Enter += new System.EventHandler(this.groupBoxbrand_Enter);
            // 
            // TLayCol
            // 
            this.TLayCol.Location = new System.Drawing.Point(243, 51);
            this.TLayCol.Name = "TLayCol";
            this.TLayCol.Size = new System.Drawing.Size(130, 37);
            this.TLayCol.TabIndex = 14;
            this.TLayCol.Text = "elementHost1";
            this.TLayCol.Child = this.TLayColWPFChild;
            // 
            // TSysCol
            // 
            this.TSysCol.Location = new System.Drawing.Point(243, 91);
            this.TSysCol.Name = "TSysCol";
            this.TSysCol.Size = new System.Drawing.Size(130, 37);
            this.TSysCol.TabIndex = 13;
            this.TSysCol.Text = "elementHost1";
            this.TSysCol.Child = this.TSysColWPFChild;
            // 
            // TLayDetD
            // 
            this.TLayDetD.Location = new System.Drawing.Point(243, 239);
            this.TLayDetD.Name = "TLayDetD";
            this.TLayDetD.Size = new System.Drawing.Size(130, 37);
            this.TLayDetD.TabIndex = 12;
            this.TLayDetD.Text = "elementHost1";
            this.TLayDetD.Child = this.TLayDetDWPFChild;
            // 
            // TLayColD
            // 
            this.TLayColD.Location = new System.Drawing.Point(243, 279);
            this.TLayColD.Name = "TLayColD";
            this.TLayColD.Size = new System.Drawing.Size(130, 37);
            this.TLayColD.TabIndex = 11;
            this.TLayColD.Text = "elementHost1";
            this.TLayColD.Child = this.TLayColDWPFChild;
            // 
            // lbllayerdetail2
            // 
            this.lbllayerdetail2.AutoSize = true;
            this.lbllayerdetail2.Location = new System.Drawing.Point(16, 291);
            this.lbllayerdetail2.Name = "lbllayerdetail2";
            this.lbllayerdetail2.Size = new System.Drawing.Size(135, 13);
            this.lbllayerdetail2.TabIndex = 10;
            this.lbllayerdetail2.Text = "Avloppsystem 1 - Lagerfärg";
            // 
            // lbllayerdetail1
            // 
            this.lbllayerdetail1.AutoSize = true;
            this.lbllayerdetail1.Location = new System.Drawing.Point(16, 251);
            this.lbllayerdetail1.Name = "lbllayerdetail1";
            this.lbllayerdetail1.Size = new System.Drawing.Size(135, 13);
            this.lbllayerdetail1.TabIndex = 8;
            this.lbllayerdetail1.Text = "Avloppsystem 1 - Lagerfärg";
            // 
            // TSysLTR
            // 
            this.TSysLTR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.TSysLTR.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TSysLTR.FormattingEnabled = true;
            this.TSysLTR.Items.AddRange(new object[] {
            "ByLayer",
            "ByBlock",
            "Continuous",
            "Dashed_4",
            "Dashed_KB"});
            this.TSysLTR.Location = new System.Drawing.Point(244, 187);
            this.TSysLTR.Name = "TSysLTR";
            this.TSysLTR.Size = new System.Drawing.Size(128, 21);
            this.TSysLTR.TabIndex = 5;
            this.TSysLTR.Tag = "linetype";
            // 
            // lbllinetyp16
            // 
            this.lbllinetyp16.AutoSize = true;
            this.lbllinetyp16.Location = new System.Drawing.Point(15, 191);
            this.lbllinetyp16.Name = "lbllinetyp16";
            this.lbllinetyp16.Size = new System.Drawing.Size(156, 13);
            this.lbllinetyp16.TabIndex = 6;
            this.lbllinetyp16.Text = "Avloppsystem 1 - Rörets linjetyp";
            // 
            // TSysName
            // 
            this.TSysName.Location = new System.Drawing.Point(244, 26);
            this.TSysName.Name = "TSysName";
            this.TSysName.Size = new System.Drawing.Size(128, 20);
            this.TSysName.TabIndex = 0;
            this.TSysName.Tag = "name";
            // 
            // TSysLTW
            // 
            this.TSysLTW.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.TSysLTW.FormattingEnabled = true;
            this.TSysLTW.Items.AddRange(new object[] {
            "0.00",
            "0.05",
            "0.15",
            "0.20",
            "0.25",
            "10",
            "20",
            "30",
            "40",
            "50",
            "60",
            "70"});
            this.TSysLTW.Location = new System.Drawing.Point(244, 214);
            this.TSysLTW.Name = "TSysLTW";
            this.TSysLTW.Size = new System.Drawing.Size(128, 21);
            this.TSysLTW.TabIndex = 6;
            this.TSysLTW.Tag = "number";
            // 
            // TSysLT
            // 
            this.TSysLT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.TSysLT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TSysLT.FormattingEnabled = true;
            this.TSysLT.Items.AddRange(new object[] {
            "ByLayer",
            "ByBlock",
            "Continuous",
            "Dashed_4",
            "Dashed_KB"});
            this.TSysLT.Location = new System.Drawing.Point(244, 160);
            this.TSysLT.Name = "TSysLT";
            this.TSysLT.Size = new System.Drawing.Size(128, 21);
            this.TSysLT.TabIndex = 4;
            this.TSysLT.Tag = "linetype";
            // 
            // TLayLT
            // 
            this.TLayLT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.TLayLT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TLayLT.FormattingEnabled = true;
            this.TLayLT.Items.AddRange(new object[] {
            "Continuous",
            "Dashed_4",
            "Dashed_KB"});
            this.TLayLT.Location = new System.Drawing.Point(244, 133);
            this.TLayLT.Name = "TLayLT";
            this.TLayLT.Size = new System.Drawing.Size(128, 21);
            this.TLayLT.TabIndex = 3;
            this.TLayLT.Tag = "linetype";
            // 
            // lbllinewidth15
            // 
            this.lbllinewidth15.AutoSize = true;
            this.lbllinewidth15.Location = new System.Drawing.Point(16, 218);
            this.lbllinewidth15.Name = "lbllinewidth15";
            this.lbllinewidth15.Size = new System.Drawing.Size(151, 13);
            this.lbllinewidth15.TabIndex = 0;
            this.lbllinewidth15.Text = "Avloppsystem 1 - Rörets bredd";
            // 
            // lbllinetyp15
            // 
            this.lbllinetyp15.AutoSize = true;
            this.lbllinetyp15.Location = new System.Drawing.Point(16, 164);
            this.lbllinetyp15.Name = "lbllinetyp15";
            this.lbllinetyp15.Size = new System.Drawing.Size(156, 13);
            this.lbllinetyp15.TabIndex = 0;
            this.lbllinetyp15.Text = "Avloppsystem 1 - Rörets linjetyp";
            // 
            // lbllagelinetyp15
            // 
            this.lbllagelinetyp15.AutoSize = true;
            this.lbllagelinetyp15.Location = new System.Drawing.Point(16, 137);
            this.lbllagelinetyp15.Name = "lbllagelinetyp15";
            this.lbllagelinetyp15.Size = new System.Drawing.Size(166, 13);
            this.lbllagelinetyp15.TabIndex = 0;
            this.lbllagelinetyp15.Text = "Avloppsystem 1 - Lagerets linjetyp";
            // 
            // lbllinecolor15
            // 
            this.lbllinecolor15.AutoSize = true;
            this.lbllinecolor15.Location = new System.Drawing.Point(16, 103);
            this.lbllinecolor15.Name = "lbllinecolor15";
            this.lbllinecolor15.Size = new System.Drawing.Size(125, 13);
            this.lbllinecolor15.TabIndex = 0;
            this.lbllinecolor15.Text = "Avloppsystem 1 - Rörfärg";
            // 
            // lblstock15
            // 
            this.lblstock15.AutoSize = true;
            this.lblstock15.Location = new System.Drawing.Point(16, 63);
            this.lblstock15.Name = "lblstock15";
            this.lblstock15.Size = new System.Drawing.Size(135, 13);
            this.lblstock15.TabIndex = 0;
            this.lblstock15.Text = "Avloppsystem 1 - Lagerfärg";
            // 
            // lblname15
            // 
            this.lblname15.AutoSize = true;
            this.lblname15.Location = new System.Drawing.Point(16, 30);
            this.lblname15.Name = "lblname15";
            this.lblname15.Size = new System.Drawing.Size(118, 13);
            this.lblname15.TabIndex = 0;
            this.lblname15.Text = "Avloppsystem 1 - Namn";
            // 
            // SystemSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.groupBoxbrand);
            this.Name = "SystemSettings";
            this.Size = new System.Drawing.Size(397, 348);
            this.groupBoxbrand.ResumeLayout(false);
            this.groupBoxbrand.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.GroupBox groupBoxbrand;
        public System.Windows.Forms.Label lbllinewidth15;
        public System.Windows.Forms.Label lbllinetyp15;
        public System.Windows.Forms.Label lbllagelinetyp15;
        public System.Windows.Forms.Label lbllinecolor15;
        public System.Windows.Forms.Label lblstock15;
        public System.Windows.Forms.Label lblname15;
        public System.Windows.Forms.TextBox TSysName;
        public System.Windows.Forms.ComboBox TSysLTW;
        public System.Windows.Forms.ComboBox TSysLT;
        public System.Windows.Forms.ComboBox TLayLT;
        public System.Windows.Forms.ComboBox TSysLTR;
        public System.Windows.Forms.Label lbllinetyp16;
        public System.Windows.Forms.Label lbllayerdetail2;
        public System.Windows.Forms.Label lbllayerdetail1;
        public System.Windows.Forms.Integration.ElementHost TLayColD;
        public System.Windows.Forms.Integration.ElementHost TLayDetD;
        public MyNamespace.MyWPFUserControl TLayDetDWPFChild;
        public MyNamespace.MyWPFUserControl TLayColDWPFChild;
        public System.Windows.Forms.Integration.ElementHost TSysCol;
        public MyNamespace.MyWPFUserControl TSysColWPFChild;
        public System.Windows.Forms.Integration.ElementHost TLayCol;
        public MyNamespace.MyWPFUserControl TLayColWPFChild;
    }
}
