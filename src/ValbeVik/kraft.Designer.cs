namespace ValbeVik
{
    partial class kraft
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.Windows.Forms.TextBox T_62000V;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox T_62088;
        private System.Windows.Forms.TextBox T_62082;
        private System.Windows.Forms.TextBox T_62081;
        private System.Windows.Forms.TextBox T_62052;
        private System.Windows.Forms.TextBox T_62051;
        private System.Windows.Forms.TextBox T_62043;
        private System.Windows.Forms.TextBox T_62020;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.GroupBox groupBox13;
        public System.Windows.Forms.GroupBox groupBoxbrand;
        public System.Windows.Forms.Integration.ElementHost TLayCol620;
        public MyNamespace.MyWPFUserControl TLayCol620WPFChild;
        public System.Windows.Forms.Integration.ElementHost TSysCol620;
        public MyNamespace.MyWPFUserControl TSysCol620WPFChild;
        public System.Windows.Forms.Integration.ElementHost TLayDetD620;
        public MyNamespace.MyWPFUserControl TLayDetD620WPFChild;
        public System.Windows.Forms.Integration.ElementHost TLayColD620;
        public MyNamespace.MyWPFUserControl TLayColD620WPFChild;
        public System.Windows.Forms.Label lbllayerdetail2;
        public System.Windows.Forms.Label lbllayerdetail1;
        public System.Windows.Forms.ComboBox TSysLTR620;
        public System.Windows.Forms.Label lbllinetyp16;
        public System.Windows.Forms.TextBox TSysName620;
        public System.Windows.Forms.ComboBox TSysLTW620;
        public System.Windows.Forms.ComboBox TSysLT620;
        public System.Windows.Forms.ComboBox TLayLT620;
        public System.Windows.Forms.Label lbllinewidth15;
        public System.Windows.Forms.Label lbllinetyp15;
        public System.Windows.Forms.Label lbllagelinetyp15;
        public System.Windows.Forms.Label lbllinecolor15;
        public System.Windows.Forms.Label lblstock15;
        public System.Windows.Forms.Label lblname15;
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.T_62000V = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.T_62088 = new System.Windows.Forms.TextBox();
            this.T_62082 = new System.Windows.Forms.TextBox();
            this.T_62081 = new System.Windows.Forms.TextBox();
            this.T_62052 = new System.Windows.Forms.TextBox();
            this.T_62051 = new System.Windows.Forms.TextBox();
            this.T_62043 = new System.Windows.Forms.TextBox();
            this.T_62020 = new System.Windows.Forms.TextBox();
            this.label57 = new System.Windows.Forms.Label();
            this.label46 = new System.Windows.Forms.Label();
            this.label52 = new System.Windows.Forms.Label();
            this.label53 = new System.Windows.Forms.Label();
            this.label54 = new System.Windows.Forms.Label();
            this.label55 = new System.Windows.Forms.Label();
            this.label56 = new System.Windows.Forms.Label();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.groupBoxbrand = new System.Windows.Forms.GroupBox();
            this.TLayCol620 = new System.Windows.Forms.Integration.ElementHost();
            this.TLayCol620WPFChild = new MyNamespace.MyWPFUserControl();
            this.TSysCol620 = new System.Windows.Forms.Integration.ElementHost();
            this.TSysCol620WPFChild = new MyNamespace.MyWPFUserControl();
            this.TLayDetD620 = new System.Windows.Forms.Integration.ElementHost();
            this.TLayDetD620WPFChild = new MyNamespace.MyWPFUserControl();
            this.TLayColD620 = new System.Windows.Forms.Integration.ElementHost();
            this.TLayColD620WPFChild = new MyNamespace.MyWPFUserControl();
            this.lbllayerdetail2 = new System.Windows.Forms.Label();
            this.lbllayerdetail1 = new System.Windows.Forms.Label();
            this.TSysLTR620 = new System.Windows.Forms.ComboBox();
            this.lbllinetyp16 = new System.Windows.Forms.Label();
            this.TSysName620 = new System.Windows.Forms.TextBox();
            this.TSysLTW620 = new System.Windows.Forms.ComboBox();
            this.TSysLT620 = new System.Windows.Forms.ComboBox();
            this.TLayLT620 = new System.Windows.Forms.ComboBox();
            this.lbllinewidth15 = new System.Windows.Forms.Label();
            this.lbllinetyp15 = new System.Windows.Forms.Label();
            this.lbllagelinetyp15 = new System.Windows.Forms.Label();
            this.lbllinecolor15 = new System.Windows.Forms.Label();
            this.lblstock15 = new System.Windows.Forms.Label();
            this.lblname15 = new System.Windows.Forms.Label();
            this.groupBox13.SuspendLayout();
            this.groupBoxbrand.SuspendLayout();
            this.SuspendLayout();
            // 
            // T_62000V
            // 
            this.T_62000V.Location = new System.Drawing.Point(435, 204);
            this.T_62000V.Name = "T_62000V";
            this.T_62000V.Size = new System.Drawing.Size(100, 20);
            this.T_62000V.TabIndex = 7;
            this.T_62000V.Tag = "layer";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 207);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(132, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Text för kraft - Lagernamn:";
            // 
            // T_62088
            // 
            this.T_62088.Location = new System.Drawing.Point(434, 176);
            this.T_62088.Name = "T_62088";
            this.T_62088.Size = new System.Drawing.Size(100, 20);
            this.T_62088.TabIndex = 6;
            this.T_62088.Tag = "layer";
            // 
            // T_62082
            // 
            this.T_62082.Location = new System.Drawing.Point(434, 148);
            this.T_62082.Name = "T_62082";
            this.T_62082.Size = new System.Drawing.Size(100, 20);
            this.T_62082.TabIndex = 5;
            this.T_62082.Tag = "layer";
            // 
            // T_62081
            // 
            this.T_62081.Location = new System.Drawing.Point(434, 122);
            this.T_62081.Name = "T_62081";
            this.T_62081.Size = new System.Drawing.Size(100, 20);
            this.T_62081.TabIndex = 4;
            this.T_62081.Tag = "layer";
            // 
            // T_62052
            // 
            this.T_62052.Location = new System.Drawing.Point(434, 96);
            this.T_62052.Name = "T_62052";
            this.T_62052.Size = new System.Drawing.Size(100, 20);
            this.T_62052.TabIndex = 3;
            this.T_62052.Tag = "layer";
            // 
            // T_62051
            // 
            this.T_62051.Location = new System.Drawing.Point(434, 71);
            this.T_62051.Name = "T_62051";
            this.T_62051.Size = new System.Drawing.Size(100, 20);
            this.T_62051.TabIndex = 2;
            this.T_62051.Tag = "layer";
            // 
            // T_62043
            // 
            this.T_62043.Location = new System.Drawing.Point(434, 45);
            this.T_62043.Name = "T_62043";
            this.T_62043.Size = new System.Drawing.Size(100, 20);
            this.T_62043.TabIndex = 1;
            this.T_62043.Tag = "layer";
            // 
            // T_62020
            // 
            this.T_62020.Location = new System.Drawing.Point(434, 19);
            this.T_62020.Name = "T_62020";
            this.T_62020.Size = new System.Drawing.Size(100, 20);
            this.T_62020.TabIndex = 0;
            this.T_62020.Tag = "layer";
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Location = new System.Drawing.Point(6, 179);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(301, 13);
            this.label57.TabIndex = 0;
            this.label57.Text = "Övervakningsapp, mätinstr, mätomv (U1, U5, U6)- Lagernamn:";
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(6, 151);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(177, 13);
            this.label46.TabIndex = 0;
            this.label46.Text = "Transformatorer (V5.2) - Lagernamn:";
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(6, 125);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(186, 13);
            this.label52.TabIndex = 0;
            this.label52.Text = "Manöverkopplare (V4.4) - Lagernamn:";
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(6, 99);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(255, 13);
            this.label53.TabIndex = 0;
            this.label53.Text = "Kopplingsdon, förbindningsdon (J5.3-5) - Lagernamn:";
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(6, 72);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(174, 13);
            this.label54.TabIndex = 0;
            this.label54.Text = "Ledningar, kablar (J4) - Lagernamn:";
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Location = new System.Drawing.Point(6, 45);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(292, 13);
            this.label55.TabIndex = 0;
            this.label55.Text = "Dosor, kopplings- och apparatlådor (J5.1, J5.2) - Lagernamn:";
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(6, 23);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(224, 13);
            this.label56.TabIndex = 0;
            this.label56.Text = "Centralutrustning Kraftförsörjning - Lagernamn:";
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.T_62000V);
            this.groupBox13.Controls.Add(this.label1);
            this.groupBox13.Controls.Add(this.T_62088);
            this.groupBox13.Controls.Add(this.T_62082);
            this.groupBox13.Controls.Add(this.T_62081);
            this.groupBox13.Controls.Add(this.T_62052);
            this.groupBox13.Controls.Add(this.T_62051);
            this.groupBox13.Controls.Add(this.T_62043);
            this.groupBox13.Controls.Add(this.T_62020);
            this.groupBox13.Controls.Add(this.label57);
            this.groupBox13.Controls.Add(this.label46);
            this.groupBox13.Controls.Add(this.label52);
            this.groupBox13.Controls.Add(this.label53);
            this.groupBox13.Controls.Add(this.label54);
            this.groupBox13.Controls.Add(this.label55);
            this.groupBox13.Controls.Add(this.label56);
            this.groupBox13.Location = new System.Drawing.Point(5, 9);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(543, 231);
            this.groupBox13.TabIndex = 3;
            this.groupBox13.TabStop = false;
            this.groupBox13.Text = "Kraft";
            // 
            // groupBoxbrand
            // 
            this.groupBoxbrand.Controls.Add(this.TLayCol620);
            this.groupBoxbrand.Controls.Add(this.TSysCol620);
            this.groupBoxbrand.Controls.Add(this.TLayDetD620);
            this.groupBoxbrand.Controls.Add(this.TLayColD620);
            this.groupBoxbrand.Controls.Add(this.lbllayerdetail2);
            this.groupBoxbrand.Controls.Add(this.lbllayerdetail1);
            this.groupBoxbrand.Controls.Add(this.TSysLTR620);
            this.groupBoxbrand.Controls.Add(this.lbllinetyp16);
            this.groupBoxbrand.Controls.Add(this.TSysName620);
            this.groupBoxbrand.Controls.Add(this.TSysLTW620);
            this.groupBoxbrand.Controls.Add(this.TSysLT620);
            this.groupBoxbrand.Controls.Add(this.TLayLT620);
            this.groupBoxbrand.Controls.Add(this.lbllinewidth15);
            this.groupBoxbrand.Controls.Add(this.lbllinetyp15);
            this.groupBoxbrand.Controls.Add(this.lbllagelinetyp15);
            this.groupBoxbrand.Controls.Add(this.lbllinecolor15);
            this.groupBoxbrand.Controls.Add(this.lblstock15);
            this.groupBoxbrand.Controls.Add(this.lblname15);
            this.groupBoxbrand.Location = new System.Drawing.Point(5, 243);
            this.groupBoxbrand.Name = "groupBoxbrand";
            this.groupBoxbrand.Size = new System.Drawing.Size(543, 183);
            this.groupBoxbrand.TabIndex = 5;
            this.groupBoxbrand.TabStop = false;
            this.groupBoxbrand.Text = "Kraft";
            // 
            // TLayCol620
            // 
            this.TLayCol620.Location = new System.Drawing.Point(123, 40);
            this.TLayCol620.Name = "TLayCol620";
            this.TLayCol620.Size = new System.Drawing.Size(130, 37);
            this.TLayCol620.TabIndex = 14;
            this.TLayCol620.Text = "elementHost1";
            this.TLayCol620.Child = this.TLayCol620WPFChild;
            // 
            // TSysCol620
            // 
            this.TSysCol620.Location = new System.Drawing.Point(123, 80);
            this.TSysCol620.Name = "TSysCol620";
            this.TSysCol620.Size = new System.Drawing.Size(130, 37);
            this.TSysCol620.TabIndex = 13;
            this.TSysCol620.Text = "elementHost1";
            this.TSysCol620.Child = this.TSysCol620WPFChild;
            // 
            // TLayDetD620
            // 
            this.TLayDetD620.Location = new System.Drawing.Point(407, 67);
            this.TLayDetD620.Name = "TLayDetD620";
            this.TLayDetD620.Size = new System.Drawing.Size(130, 37);
            this.TLayDetD620.TabIndex = 12;
            this.TLayDetD620.Text = "elementHost1";
            this.TLayDetD620.Child = this.TLayDetD620WPFChild;
            // 
            // TLayColD620
            // 
            this.TLayColD620.Location = new System.Drawing.Point(407, 107);
            this.TLayColD620.Name = "TLayColD620";
            this.TLayColD620.Size = new System.Drawing.Size(130, 37);
            this.TLayColD620.TabIndex = 11;
            this.TLayColD620.Text = "elementHost1";
            this.TLayColD620.Child = this.TLayColD620WPFChild;
            // 
            // lbllayerdetail2
            // 
            this.lbllayerdetail2.AutoSize = true;
            this.lbllayerdetail2.Location = new System.Drawing.Point(260, 119);
            this.lbllayerdetail2.Name = "lbllayerdetail2";
            this.lbllayerdetail2.Size = new System.Drawing.Size(129, 13);
            this.lbllayerdetail2.TabIndex = 10;
            this.lbllayerdetail2.Text = "Kraft Lagerfärg på detaljer";
            this.lbllayerdetail2.Click += new System.EventHandler(this.Lbllayerdetail2_Click);
            // 
            // lbllayerdetail1
            // 
            this.lbllayerdetail1.AutoSize = true;
            this.lbllayerdetail1.Location = new System.Drawing.Point(260, 79);
            this.lbllayerdetail1.Name = "lbllayerdetail1";
            this.lbllayerdetail1.Size = new System.Drawing.Size(105, 13);
            this.lbllayerdetail1.TabIndex = 8;
            this.lbllayerdetail1.Text = "Kraft Färg på detaljer";
            // 
            // TSysLTR620
            // 
            this.TSysLTR620.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TSysLTR620.FormattingEnabled = true;
            this.TSysLTR620.Items.AddRange(new object[] {
            "ByLayer",
            "ByBlock",
            "Continuous",
            "Dashed_4",
            "Dashed_KB"});
            this.TSysLTR620.Location = new System.Drawing.Point(407, 16);
            this.TSysLTR620.Name = "TSysLTR620";
            this.TSysLTR620.Size = new System.Drawing.Size(128, 21);
            this.TSysLTR620.TabIndex = 5;
            this.TSysLTR620.Tag = "linetype";
            // 
            // lbllinetyp16
            // 
            this.lbllinetyp16.AutoSize = true;
            this.lbllinetyp16.Location = new System.Drawing.Point(259, 19);
            this.lbllinetyp16.Name = "lbllinetyp16";
            this.lbllinetyp16.Size = new System.Drawing.Size(135, 13);
            this.lbllinetyp16.TabIndex = 6;
            this.lbllinetyp16.Text = "Kraft Kabelrörlinjens linjetyp";
            // 
            // TSysName620
            // 
            this.TSysName620.Location = new System.Drawing.Point(124, 15);
            this.TSysName620.Name = "TSysName620";
            this.TSysName620.Size = new System.Drawing.Size(128, 20);
            this.TSysName620.TabIndex = 0;
            this.TSysName620.Tag = "name";
            // 
            // TSysLTW620
            // 
            this.TSysLTW620.FormattingEnabled = true;
            this.TSysLTW620.Items.AddRange(new object[] {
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
            this.TSysLTW620.Location = new System.Drawing.Point(407, 43);
            this.TSysLTW620.Name = "TSysLTW620";
            this.TSysLTW620.Size = new System.Drawing.Size(128, 21);
            this.TSysLTW620.TabIndex = 6;
            this.TSysLTW620.Tag = "number";
            // 
            // TSysLT620
            // 
            this.TSysLT620.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TSysLT620.FormattingEnabled = true;
            this.TSysLT620.Items.AddRange(new object[] {
            "ByLayer",
            "ByBlock",
            "Continuous",
            "Dashed_4",
            "Dashed_KB"});
            this.TSysLT620.Location = new System.Drawing.Point(123, 150);
            this.TSysLT620.Name = "TSysLT620";
            this.TSysLT620.Size = new System.Drawing.Size(128, 21);
            this.TSysLT620.TabIndex = 4;
            this.TSysLT620.Tag = "linetype";
            // 
            // TLayLT620
            // 
            this.TLayLT620.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TLayLT620.FormattingEnabled = true;
            this.TLayLT620.Items.AddRange(new object[] {
            "Continuous",
            "Dashed_4",
            "Dashed_KB"});
            this.TLayLT620.Location = new System.Drawing.Point(123, 123);
            this.TLayLT620.Name = "TLayLT620";
            this.TLayLT620.Size = new System.Drawing.Size(128, 21);
            this.TLayLT620.TabIndex = 3;
            this.TLayLT620.Tag = "linetype";
            // 
            // lbllinewidth15
            // 
            this.lbllinewidth15.AutoSize = true;
            this.lbllinewidth15.Location = new System.Drawing.Point(260, 46);
            this.lbllinewidth15.Name = "lbllinewidth15";
            this.lbllinewidth15.Size = new System.Drawing.Size(95, 13);
            this.lbllinewidth15.TabIndex = 0;
            this.lbllinewidth15.Text = "Kraft Linjens bredd";
            // 
            // lbllinetyp15
            // 
            this.lbllinetyp15.AutoSize = true;
            this.lbllinetyp15.Location = new System.Drawing.Point(9, 153);
            this.lbllinetyp15.Name = "lbllinetyp15";
            this.lbllinetyp15.Size = new System.Drawing.Size(100, 13);
            this.lbllinetyp15.TabIndex = 0;
            this.lbllinetyp15.Text = "Kraft Linjens linjetyp";
            // 
            // lbllagelinetyp15
            // 
            this.lbllagelinetyp15.AutoSize = true;
            this.lbllagelinetyp15.Location = new System.Drawing.Point(9, 126);
            this.lbllagelinetyp15.Name = "lbllagelinetyp15";
            this.lbllagelinetyp15.Size = new System.Drawing.Size(108, 13);
            this.lbllagelinetyp15.TabIndex = 0;
            this.lbllagelinetyp15.Text = "Kraft Lagerets linjetyp";
            // 
            // lbllinecolor15
            // 
            this.lbllinecolor15.AutoSize = true;
            this.lbllinecolor15.Location = new System.Drawing.Point(9, 92);
            this.lbllinecolor15.Name = "lbllinecolor15";
            this.lbllinecolor15.Size = new System.Drawing.Size(72, 13);
            this.lbllinecolor15.TabIndex = 0;
            this.lbllinecolor15.Text = "Kraft Linjefärg";
            this.lbllinecolor15.Click += new System.EventHandler(this.Lbllinecolor15_Click);
            // 
            // lblstock15
            // 
            this.lblstock15.AutoSize = true;
            this.lblstock15.Location = new System.Drawing.Point(9, 52);
            this.lblstock15.Name = "lblstock15";
            this.lblstock15.Size = new System.Drawing.Size(77, 13);
            this.lblstock15.TabIndex = 0;
            this.lblstock15.Text = "Kraft Lagerfärg";
            // 
            // lblname15
            // 
            this.lblname15.AutoSize = true;
            this.lblname15.Location = new System.Drawing.Point(9, 19);
            this.lblname15.Name = "lblname15";
            this.lblname15.Size = new System.Drawing.Size(60, 13);
            this.lblname15.TabIndex = 0;
            this.lblname15.Text = "Kraft Namn";
            // 
            // kraft
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxbrand);
            this.Controls.Add(this.groupBox13);
            this.Name = "kraft";
            this.Size = new System.Drawing.Size(556, 439);
            this.groupBox13.ResumeLayout(false);
            this.groupBox13.PerformLayout();
            this.groupBoxbrand.ResumeLayout(false);
            this.groupBoxbrand.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
