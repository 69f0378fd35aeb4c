using System;
using System.Windows.Forms;

namespace ValbeVik
{
    public class FSchema : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.GroupBox groupBox14;
        public System.Windows.Forms.Label lbllayerdetail2;
        public System.Windows.Forms.Label lbllayerdetail1;
        public System.Windows.Forms.ComboBox TFSysLT1;
        public System.Windows.Forms.Label lbllinetyp16;
        public System.Windows.Forms.TextBox TFSysName;
        public System.Windows.Forms.ComboBox TFSysLT;
        public System.Windows.Forms.ComboBox TFLayLT;
        public System.Windows.Forms.Label lbllinetyp15;
        public System.Windows.Forms.Label lbllagelinetyp15;
        public System.Windows.Forms.Label lbllinecolor15;
        public System.Windows.Forms.Label lblstock15;
        public System.Windows.Forms.Label lblname15;
        public System.Windows.Forms.ComboBox TFTEXTSTYLE;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.ComboBox TFTEXTHOJD;
        private System.Windows.Forms.Label label35;
        public System.Windows.Forms.TextBox TFLSysName;
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.Integration.ElementHost TFLayColD;
        public MyNamespace.MyWPFUserControl TFLayColDWPFChild;
        public System.Windows.Forms.Integration.ElementHost TFLayDetD;
        public MyNamespace.MyWPFUserControl TFLayDetDWPFChild;
        public System.Windows.Forms.Integration.ElementHost TFLayCol;
        public MyNamespace.MyWPFUserControl TFLayColWPFChild;
        public System.Windows.Forms.Integration.ElementHost TFSysCol;
        public MyNamespace.MyWPFUserControl TFSysColWPFChild;
        
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public FSchema()
        {
            InitializeComponent();
        }

        private void TFLayCol_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (GblVal.TKOPPLAChecked)
            {
                ComboBox cb = (ComboBox)sender;
                var ab = Controls.Find(cb.Name.Replace("LayCol", "LayColD"), true);
                if (ab.Length != 0)
                {
                    ComboBox cb2 = (ComboBox)ab[0];
                    cb2.SelectedIndex = cb.SelectedIndex;
                }
            }
        }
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.TFLayCol = new System.Windows.Forms.Integration.ElementHost();
            this.TFLayColWPFChild = new MyNamespace.MyWPFUserControl();
            this.TFSysCol = new System.Windows.Forms.Integration.ElementHost();
            this.TFSysColWPFChild = new MyNamespace.MyWPFUserControl();
            this.TFLayDetD = new System.Windows.Forms.Integration.ElementHost();
            this.TFLayDetDWPFChild = new MyNamespace.MyWPFUserControl();
            this.TFLayColD = new System.Windows.Forms.Integration.ElementHost();
            this.TFLayColDWPFChild = new MyNamespace.MyWPFUserControl();
            this.TFLSysName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.TFTEXTSTYLE = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.TFTEXTHOJD = new System.Windows.Forms.ComboBox();
            this.label35 = new System.Windows.Forms.Label();
            this.lbllayerdetail2 = new System.Windows.Forms.Label();
            this.lbllayerdetail1 = new System.Windows.Forms.Label();
            this.TFSysLT1 = new System.Windows.Forms.ComboBox();
            this.lbllinetyp16 = new System.Windows.Forms.Label();
            this.TFSysName = new System.Windows.Forms.TextBox();
            this.TFSysLT = new System.Windows.Forms.ComboBox();
            this.TFLayLT = new System.Windows.Forms.ComboBox();
            this.lbllinetyp15 = new System.Windows.Forms.Label();
            this.lbllagelinetyp15 = new System.Windows.Forms.Label();
            this.lbllinecolor15 = new System.Windows.Forms.Label();
            this.lblstock15 = new System.Windows.Forms.Label();
            this.lblname15 = new System.Windows.Forms.Label();
            this.groupBox14.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.TFLayCol);
            this.groupBox14.Controls.Add(this.TFSysCol);
            this.groupBox14.Controls.Add(this.TFLayDetD);
            this.groupBox14.Controls.Add(this.TFLayColD);
            this.groupBox14.Controls.Add(this.TFLSysName);
            this.groupBox14.Controls.Add(this.label1);
            this.groupBox14.Controls.Add(this.TFTEXTSTYLE);
            this.groupBox14.Controls.Add(this.label2);
            this.groupBox14.Controls.Add(this.TFTEXTHOJD);
            this.groupBox14.Controls.Add(this.label35);
            this.groupBox14.Controls.Add(this.lbllayerdetail2);
            this.groupBox14.Controls.Add(this.lbllayerdetail1);
            this.groupBox14.Controls.Add(this.TFSysLT1);
            this.groupBox14.Controls.Add(this.lbllinetyp16);
            this.groupBox14.Controls.Add(this.TFSysName);
            this.groupBox14.Controls.Add(this.TFSysLT);
            this.groupBox14.Controls.Add(this.TFLayLT);
            this.groupBox14.Controls.Add(this.lbllinetyp15);
            this.groupBox14.Controls.Add(this.lbllagelinetyp15);
            this.groupBox14.Controls.Add(this.lbllinecolor15);
            this.groupBox14.Controls.Add(this.lblstock15);
            this.groupBox14.Controls.Add(this.lblname15);
            this.groupBox14.Location = new System.Drawing.Point(10, 9);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(393, 373);
            this.groupBox14.TabIndex = 8;
            this.groupBox14.TabStop = false;
            this.groupBox14.Text = "Förbindningsschema";
            // 
            // TFLayCol
            // 
            this.TFLayCol.Location = new System.Drawing.Point(251, 72);
            this.TFLayCol.Name = "TFLayCol";
            this.TFLayCol.Size = new System.Drawing.Size(131, 37);
            this.TFLayCol.TabIndex = 34;
            this.TFLayCol.Text = "elementHost1";
            this.TFLayCol.Child = this.TFLayColWPFChild;
            // 
            // TFSysCol
            // 
            this.TFSysCol.Location = new System.Drawing.Point(251, 112);
            this.TFSysCol.Name = "TFSysCol";
            this.TFSysCol.Size = new System.Drawing.Size(131, 37);
            this.TFSysCol.TabIndex = 33;
            this.TFSysCol.Text = "elementHost1";
            this.TFSysCol.Child = this.TFSysColWPFChild;
            // 
            // TFLayDetD
            // 
            this.TFLayDetD.Location = new System.Drawing.Point(251, 232);
            this.TFLayDetD.Name = "TFLayDetD";
            this.TFLayDetD.Size = new System.Drawing.Size(131, 37);
            this.TFLayDetD.TabIndex = 32;
            this.TFLayDetD.Text = "elementHost1";
            this.TFLayDetD.Child = this.TFLayDetDWPFChild;
            // 
            // TFLayColD
            // 
            this.TFLayColD.Location = new System.Drawing.Point(251, 272);
            this.TFLayColD.Name = "TFLayColD";
            this.TFLayColD.Size = new System.Drawing.Size(131, 37);
            this.TFLayColD.TabIndex = 31;
            this.TFLayColD.Text = "elementHost1";
            this.TFLayColD.Child = this.TFLayColDWPFChild;
            // 
            // TFLSysName
            // 
            this.TFLSysName.Location = new System.Drawing.Point(252, 22);
            this.TFLSysName.Name = "TFLSysName";
            this.TFLSysName.Size = new System.Drawing.Size(128, 20);
            this.TFLSysName.TabIndex = 0;
            this.TFLSysName.Tag = "name";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(151, 13);
            this.label1.TabIndex = 30;
            this.label1.Text = "Ledningar, kablar - Lagernamn";
            // 
            // TFTEXTSTYLE
            // 
            this.TFTEXTSTYLE.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TFTEXTSTYLE.FormattingEnabled = true;
            this.TFTEXTSTYLE.Location = new System.Drawing.Point(252, 340);
            this.TFTEXTSTYLE.Name = "TFTEXTSTYLE";
            this.TFTEXTSTYLE.Size = new System.Drawing.Size(128, 21);
            this.TFTEXTSTYLE.TabIndex = 10;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 344);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(146, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Förbindningsschema - Textstil";
            // 
            // TFTEXTHOJD
            // 
            this.TFTEXTHOJD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TFTEXTHOJD.FormattingEnabled = true;
            this.TFTEXTHOJD.Items.AddRange(new object[] {
            "Texthöjd 1,8 mm",
            "Texthöjd 2,5 mm",
            "Texthöjd 3,0 mm",
            "Texthöjd 3,5 mm",
            "Texthöjd 5,0 mm",
            "Texthöjd 7,0 mm",
            "Texthöjd 10,0 mm"});
            this.TFTEXTHOJD.Location = new System.Drawing.Point(252, 312);
            this.TFTEXTHOJD.Name = "TFTEXTHOJD";
            this.TFTEXTHOJD.Size = new System.Drawing.Size(128, 21);
            this.TFTEXTHOJD.TabIndex = 9;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(11, 316);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(178, 13);
            this.label35.TabIndex = 2;
            this.label35.Text = "Förbindningsschema - Ange texthöjd";
            // 
            // lbllayerdetail2
            // 
            this.lbllayerdetail2.AutoSize = true;
            this.lbllayerdetail2.Location = new System.Drawing.Point(11, 284);
            this.lbllayerdetail2.Name = "lbllayerdetail2";
            this.lbllayerdetail2.Size = new System.Drawing.Size(210, 13);
            this.lbllayerdetail2.TabIndex = 28;
            this.lbllayerdetail2.Text = "Förbindningsschema - Lagerfärg på detaljer";
            // 
            // lbllayerdetail1
            // 
            this.lbllayerdetail1.AutoSize = true;
            this.lbllayerdetail1.Location = new System.Drawing.Point(11, 244);
            this.lbllayerdetail1.Name = "lbllayerdetail1";
            this.lbllayerdetail1.Size = new System.Drawing.Size(186, 13);
            this.lbllayerdetail1.TabIndex = 26;
            this.lbllayerdetail1.Text = "Förbindningsschema - Färg på detaljer";
            // 
            // TFSysLT1
            // 
            this.TFSysLT1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TFSysLT1.FormattingEnabled = true;
            this.TFSysLT1.Items.AddRange(new object[] {
            "ByLayer",
            "ByBlock",
            "Continuous",
            "Dashed_4",
            "Dashed_KB"});
            this.TFSysLT1.Location = new System.Drawing.Point(252, 207);
            this.TFSysLT1.Name = "TFSysLT1";
            this.TFSysLT1.Size = new System.Drawing.Size(128, 21);
            this.TFSysLT1.TabIndex = 6;
            this.TFSysLT1.Tag = "linetype";
            // 
            // lbllinetyp16
            // 
            this.lbllinetyp16.AutoSize = true;
            this.lbllinetyp16.Location = new System.Drawing.Point(10, 211);
            this.lbllinetyp16.Name = "lbllinetyp16";
            this.lbllinetyp16.Size = new System.Drawing.Size(177, 13);
            this.lbllinetyp16.TabIndex = 24;
            this.lbllinetyp16.Text = "Förbindningsschema - Streckad linje";
            // 
            // TFSysName
            // 
            this.TFSysName.Location = new System.Drawing.Point(252, 49);
            this.TFSysName.Name = "TFSysName";
            this.TFSysName.Size = new System.Drawing.Size(128, 20);
            this.TFSysName.TabIndex = 1;
            this.TFSysName.Tag = "name";
            // 
            // TFSysLT
            // 
            this.TFSysLT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TFSysLT.FormattingEnabled = true;
            this.TFSysLT.Items.AddRange(new object[] {
            "ByLayer",
            "ByBlock",
            "Continuous",
            "Dashed_4",
            "Dashed_KB"});
            this.TFSysLT.Location = new System.Drawing.Point(252, 180);
            this.TFSysLT.Name = "TFSysLT";
            this.TFSysLT.Size = new System.Drawing.Size(128, 21);
            this.TFSysLT.TabIndex = 5;
            this.TFSysLT.Tag = "linetype";
            // 
            // TFLayLT
            // 
            this.TFLayLT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TFLayLT.FormattingEnabled = true;
            this.TFLayLT.Items.AddRange(new object[] {
            "Continuous",
            "Dashed_4",
            "Dashed_KB"});
            this.TFLayLT.Location = new System.Drawing.Point(252, 153);
            this.TFLayLT.Name = "TFLayLT";
            this.TFLayLT.Size = new System.Drawing.Size(128, 21);
            this.TFLayLT.TabIndex = 4;
            this.TFLayLT.Tag = "linetype";
            // 
            // lbllinetyp15
            // 
            this.lbllinetyp15.AutoSize = true;
            this.lbllinetyp15.Location = new System.Drawing.Point(11, 184);
            this.lbllinetyp15.Name = "lbllinetyp15";
            this.lbllinetyp15.Size = new System.Drawing.Size(181, 13);
            this.lbllinetyp15.TabIndex = 15;
            this.lbllinetyp15.Text = "Förbindningsschema - Linjens linjetyp";
            // 
            // lbllagelinetyp15
            // 
            this.lbllagelinetyp15.AutoSize = true;
            this.lbllagelinetyp15.Location = new System.Drawing.Point(11, 157);
            this.lbllagelinetyp15.Name = "lbllagelinetyp15";
            this.lbllagelinetyp15.Size = new System.Drawing.Size(189, 13);
            this.lbllagelinetyp15.TabIndex = 14;
            this.lbllagelinetyp15.Text = "Förbindningsschema - Lagerets linjetyp";
            // 
            // lbllinecolor15
            // 
            this.lbllinecolor15.AutoSize = true;
            this.lbllinecolor15.Location = new System.Drawing.Point(11, 124);
            this.lbllinecolor15.Name = "lbllinecolor15";
            this.lbllinecolor15.Size = new System.Drawing.Size(153, 13);
            this.lbllinecolor15.TabIndex = 13;
            this.lbllinecolor15.Text = "Förbindningsschema - Linjefärg";
            // 
            // lblstock15
            // 
            this.lblstock15.AutoSize = true;
            this.lblstock15.Location = new System.Drawing.Point(11, 84);
            this.lblstock15.Name = "lblstock15";
            this.lblstock15.Size = new System.Drawing.Size(158, 13);
            this.lblstock15.TabIndex = 17;
            this.lblstock15.Text = "Förbindningsschema - Lagerfärg";
            // 
            // lblname15
            // 
            this.lblname15.AutoSize = true;
            this.lblname15.Location = new System.Drawing.Point(11, 53);
            this.lblname15.Name = "lblname15";
            this.lblname15.Size = new System.Drawing.Size(112, 13);
            this.lblname15.TabIndex = 12;
            this.lblname15.Text = "Symboler - Lagernamn";
            // 
            // FSchema
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.groupBox14);
            this.Name = "FSchema";
            this.Size = new System.Drawing.Size(415, 390);
            this.groupBox14.ResumeLayout(false);
            this.groupBox14.PerformLayout();
            this.ResumeLayout(false);

}

        #endregion
    }
}
