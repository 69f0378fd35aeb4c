namespace ValbeVik
{
    partial class frmMain
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the main window. Every control is named after its field, because the settings
        /// maps (DataConverter), Controls.Find(activesystemkey) and the discipline handler list
        /// find controls by Name. TabControl1 holds, in order: project, drawing data, drawing
        /// list, text options, layers and systems (klasstabControl), about. klasstabControl has 11
        /// pages: the discipline panels, then system slots 1 to 10 captioned with their slot
        /// number, each holding its SystemSettings panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.txtPanel = new System.Windows.Forms.TextBox();
            this.chkPanel = new System.Windows.Forms.CheckBox();
            this.Label44 = new System.Windows.Forms.Label();
            this.txtFalt = new System.Windows.Forms.TextBox();
            this.chkFalt = new System.Windows.Forms.CheckBox();
            this.Label45 = new System.Windows.Forms.Label();
            this.txtFordening = new System.Windows.Forms.TextBox();
            this.chkFordening = new System.Windows.Forms.CheckBox();
            this.Label46 = new System.Windows.Forms.Label();
            this.txtByggnad = new System.Windows.Forms.TextBox();
            this.chkByggnad = new System.Windows.Forms.CheckBox();
            this.txtOmrade = new System.Windows.Forms.TextBox();
            this.txtRegion = new System.Windows.Forms.TextBox();
            this.TabControl1 = new System.Windows.Forms.TabControl();
            this.TabPage1 = new System.Windows.Forms.TabPage();
            this.GroupBox12 = new System.Windows.Forms.GroupBox();
            this.btnsynkdatafromdrawing = new System.Windows.Forms.Button();
            this.btnSynkdatafromdatabase = new System.Windows.Forms.Button();
            this.projectdata = new System.Windows.Forms.GroupBox();
            this.RIT = new System.Windows.Forms.TextBox();
            this.Label12 = new System.Windows.Forms.Label();
            this.PROJNR = new System.Windows.Forms.TextBox();
            this.Label11 = new System.Windows.Forms.Label();
            this.DATUM = new System.Windows.Forms.TextBox();
            this.Label9 = new System.Windows.Forms.Label();
            this.FOR4 = new System.Windows.Forms.TextBox();
            this.Label10 = new System.Windows.Forms.Label();
            this.FOR3 = new System.Windows.Forms.TextBox();
            this.Label7 = new System.Windows.Forms.Label();
            this.FOR2 = new System.Windows.Forms.TextBox();
            this.Label8 = new System.Windows.Forms.Label();
            this.FOR1 = new System.Windows.Forms.TextBox();
            this.Label6 = new System.Windows.Forms.Label();
            this.GroupBox8 = new System.Windows.Forms.GroupBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.PROJECT_PATH = new System.Windows.Forms.TextBox();
            this.Label4 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnOpen = new System.Windows.Forms.Button();
            this.PROJECT_NAME = new System.Windows.Forms.TextBox();
            this.Label3 = new System.Windows.Forms.Label();
            this.TabPage2 = new System.Windows.Forms.TabPage();
            this.drawingdata = new System.Windows.Forms.GroupBox();
            this.REV = new System.Windows.Forms.TextBox();
            this.Label30 = new System.Windows.Forms.Label();
            this.UTSKRIVEN = new System.Windows.Forms.TextBox();
            this.Label31 = new System.Windows.Forms.Label();
            this.STATUS = new System.Windows.Forms.TextBox();
            this.Label32 = new System.Windows.Forms.Label();
            this.SIDA = new System.Windows.Forms.TextBox();
            this.Label17 = new System.Windows.Forms.Label();
            this.FORTS = new System.Windows.Forms.TextBox();
            this.Label24 = new System.Windows.Forms.Label();
            this.ANM5 = new System.Windows.Forms.TextBox();
            this.Label16 = new System.Windows.Forms.Label();
            this.ANM4 = new System.Windows.Forms.TextBox();
            this.Label19 = new System.Windows.Forms.Label();
            this.ANM3 = new System.Windows.Forms.TextBox();
            this.Label20 = new System.Windows.Forms.Label();
            this.ANM2 = new System.Windows.Forms.TextBox();
            this.Label21 = new System.Windows.Forms.Label();
            this.ANM1 = new System.Windows.Forms.TextBox();
            this.Label22 = new System.Windows.Forms.Label();
            this.GroupBox10 = new System.Windows.Forms.GroupBox();
            this.Lopnummer = new System.Windows.Forms.TextBox();
            this.Label23 = new System.Windows.Forms.Label();
            this.btnCreateDWDAs = new System.Windows.Forms.Button();
            this.btnCreateDWG = new System.Windows.Forms.Button();
            this.lblDokumentbeteckning = new System.Windows.Forms.Label();
            this.lblOBJEKT = new System.Windows.Forms.Label();
            this.lblDokumentklassifiseringskod = new System.Windows.Forms.Label();
            this.Label33 = new System.Windows.Forms.Label();
            this.Dokumentklassifiseringskod = new System.Windows.Forms.ComboBox();
            this.Label15 = new System.Windows.Forms.Label();
            this.OBJEKT = new System.Windows.Forms.ComboBox();
            this.BLANKETTYPList = new System.Windows.Forms.ComboBox();
            this.Label13 = new System.Windows.Forms.Label();
            this.Label14 = new System.Windows.Forms.Label();
            this.TabPage3 = new System.Windows.Forms.TabPage();
            this.textoptions = new System.Windows.Forms.GroupBox();
            this.Label41 = new System.Windows.Forms.Label();
            this.chkOmrade = new System.Windows.Forms.CheckBox();
            this.Label42 = new System.Windows.Forms.Label();
            this.chkRegion = new System.Windows.Forms.CheckBox();
            this.Label40 = new System.Windows.Forms.Label();
            this.txtNation = new System.Windows.Forms.TextBox();
            this.chkNation = new System.Windows.Forms.CheckBox();
            this.Label39 = new System.Windows.Forms.Label();
            this.TabPage5 = new System.Windows.Forms.TabPage();
            this.TabPage6 = new System.Windows.Forms.TabPage();
            this.TabPage7 = new System.Windows.Forms.TabPage();
            this.PictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.ASPEKT = new System.Windows.Forms.ComboBox();
            this.label34 = new System.Windows.Forms.Label();
            this.DrawingList = new System.Windows.Forms.DataGridView();
            this.btnMainToolBar = new System.Windows.Forms.Button();
            this.standards = new System.Windows.Forms.GroupBox();
            this.radioTidigare = new System.Windows.Forms.RadioButton();
            this.radioGallande = new System.Windows.Forms.RadioButton();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.lblASPEKT = new System.Windows.Forms.Label();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewDetailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupnummer = new System.Windows.Forms.GroupBox();
            this.TLENDNINGNUMMER = new System.Windows.Forms.TextBox();
            this.label36 = new System.Windows.Forms.Label();
            this.grouptext = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.TTEXTSTYLE = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.TTEXTHOJD = new System.Windows.Forms.ComboBox();
            this.label35 = new System.Windows.Forms.Label();
            this.btnBrand = new System.Windows.Forms.Button();
            this.btnSakerhet = new System.Windows.Forms.Button();
            this.btnData = new System.Windows.Forms.Button();
            this.btnTele = new System.Windows.Forms.Button();
            this.INNH5 = new System.Windows.Forms.TextBox();
            this.Label25 = new System.Windows.Forms.Label();
            this.INNH4 = new System.Windows.Forms.TextBox();
            this.Label26 = new System.Windows.Forms.Label();
            this.INNH3 = new System.Windows.Forms.TextBox();
            this.Label27 = new System.Windows.Forms.Label();
            this.INNH2 = new System.Windows.Forms.TextBox();
            this.Label28 = new System.Windows.Forms.Label();
            this.INNH1 = new System.Windows.Forms.TextBox();
            this.Label29 = new System.Windows.Forms.Label();
            this.DOKBET1 = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.OBJEKT2 = new System.Windows.Forms.TextBox();
            this.label37 = new System.Windows.Forms.Label();
            this.OBJEKT1 = new System.Windows.Forms.TextBox();
            this.label38 = new System.Windows.Forms.Label();
            this.BLANKETTYP = new System.Windows.Forms.TextBox();
            this.label43 = new System.Windows.Forms.Label();
            this.viewDetailsAllRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.syncFromDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsDwgToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnResetLayerSettings = new System.Windows.Forms.Button();
            this.btnSaveLayerSettings = new System.Windows.Forms.Button();
            this.btnImportLayerSettings = new System.Windows.Forms.Button();
            this.attributes = new System.Windows.Forms.GroupBox();
            this.avstang = new System.Windows.Forms.RadioButton();
            this.dialogruta = new System.Windows.Forms.RadioButton();
            this.kommandorad = new System.Windows.Forms.RadioButton();
            this.groupscf = new System.Windows.Forms.GroupBox();
            this.TLTSCALEFACTOR = new System.Windows.Forms.TextBox();
            this.TSCALEFACTOR = new System.Windows.Forms.TextBox();
            this.label47 = new System.Windows.Forms.Label();
            this.label48 = new System.Windows.Forms.Label();
            this.btnClearProject = new System.Windows.Forms.Button();
            this.editSelectedDrawingsDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renameSelectedDrawingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.syncDbFromDwgtoolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnSaveAs = new System.Windows.Forms.Button();
            this.chkFridokumentbeteckning = new System.Windows.Forms.CheckBox();
            this.lblDokumentbeteckningnew = new System.Windows.Forms.TextBox();
            this.SYMBOLTYPE = new System.Windows.Forms.GroupBox();
            this.radioSwelamGamla = new System.Windows.Forms.RadioButton();
            this.radioSwelamNYA = new System.Windows.Forms.RadioButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.filtercolumnlist = new System.Windows.Forms.ComboBox();
            this.filtervalue = new System.Windows.Forms.TextBox();
            this.label50 = new System.Windows.Forms.Label();
            this.btnSearch = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkFilter = new System.Windows.Forms.CheckBox();
            this.chkRegex = new System.Windows.Forms.CheckBox();
            this.btnMon = new System.Windows.Forms.Button();
            this.btnFor = new System.Windows.Forms.Button();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.label51 = new System.Windows.Forms.Label();
            this.label49 = new System.Windows.Forms.Label();
            this.txtForts = new System.Windows.Forms.TextBox();
            this.txtSida = new System.Windows.Forms.TextBox();
            this.label52 = new System.Windows.Forms.Label();
            this.teleText1 = new ValbeVik.TELEText();
            this.toolexportactivecolumns = new System.Windows.Forms.ToolStripMenuItem();
            this.saveColumnDisplayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restoreColumnDisplayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFilterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restoreFilterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.raderaFilterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Kopplasidamedfilnamn = new System.Windows.Forms.CheckBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.logodata = new System.Windows.Forms.GroupBox();
            this.chklogga = new System.Windows.Forms.CheckBox();
            this.BrowseLogo = new System.Windows.Forms.Button();
            this.LogoFileName = new System.Windows.Forms.TextBox();
            this.label53 = new System.Windows.Forms.Label();
            this.raderaVisningslageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.skapaProvningsprotoollToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.txtPROVP = new System.Windows.Forms.TextBox();
            this.label55 = new System.Windows.Forms.Label();
            this.label54 = new System.Windows.Forms.Label();
            this.DOKBET2 = new System.Windows.Forms.TextBox();
            this.Label5 = new System.Windows.Forms.Label();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.kontrolleradbMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RevDate = new System.Windows.Forms.TextBox();
            this.label56 = new System.Windows.Forms.Label();
            this.klasstabControl = new System.Windows.Forms.TabControl();
            this.tabPage14 = new System.Windows.Forms.TabPage();
            this.monter1 = new ValbeVik.Monter();
            this.fSchema1 = new ValbeVik.FSchema();
            this.lData1 = new ValbeVik.LData();
            this.brand1 = new ValbeVik.Brand();
            this.tele1 = new ValbeVik.Tele();
            this.sakerhet1 = new ValbeVik.Sakerhet();
            this.tabPage15 = new System.Windows.Forms.TabPage();
            this.systemSettings1 = new ValbeVik.SystemSettings();
            this.tabPage16 = new System.Windows.Forms.TabPage();
            this.systemSettings2 = new ValbeVik.SystemSettings();
            this.tabPage17 = new System.Windows.Forms.TabPage();
            this.systemSettings3 = new ValbeVik.SystemSettings();
            this.tabPage18 = new System.Windows.Forms.TabPage();
            this.systemSettings4 = new ValbeVik.SystemSettings();
            this.tabPage19 = new System.Windows.Forms.TabPage();
            this.systemSettings5 = new ValbeVik.SystemSettings();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.lblSFQuestion = new System.Windows.Forms.Label();
            this.lblLTSQuestion = new System.Windows.Forms.Label();
            this.TSCALEFACTOROLD = new System.Windows.Forms.ComboBox();
            this.TLTSCALEFACTOROLD = new System.Windows.Forms.ComboBox();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.tabPage9 = new System.Windows.Forms.TabPage();
            this.tabPage10 = new System.Windows.Forms.TabPage();
            this.tabPage11 = new System.Windows.Forms.TabPage();
            this.systemSettings7 = new ValbeVik.SystemSettings();
            this.systemSettings8 = new ValbeVik.SystemSettings();
            this.systemSettings9 = new ValbeVik.SystemSettings();
            this.systemSettings10 = new ValbeVik.SystemSettings();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.systemSettings6 = new ValbeVik.SystemSettings();
            this.groupkoppla = new System.Windows.Forms.GroupBox();
            this.TKOPPLA = new System.Windows.Forms.CheckBox();
            this.label57 = new System.Windows.Forms.Label();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.cmbPROJNR = new System.Windows.Forms.ComboBox();
            this.cmbDATUM = new System.Windows.Forms.ComboBox();
            this.cmbRIT = new System.Windows.Forms.ComboBox();
            this.btnKraft = new System.Windows.Forms.Button();
            this.kraft1 = new ValbeVik.kraft();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ritningmedPLine = new System.Windows.Forms.RadioButton();
            this.ritningmedLine = new System.Windows.Forms.RadioButton();
            this.PROJECT_PATHD = new System.Windows.Forms.TextBox();
            this.chkShowRelativePath = new System.Windows.Forms.CheckBox();
            this.chkActiveSelection = new System.Windows.Forms.CheckBox();
            this.chkShowRelativePathDC = new System.Windows.Forms.CheckBox();
            this.PROJECT_PATHDC = new System.Windows.Forms.TextBox();
            this.btnBrowseDC = new System.Windows.Forms.Button();
            this.label58 = new System.Windows.Forms.Label();
            this.PROJECT_PATHC = new System.Windows.Forms.TextBox();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.add2WorkSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeFromWorkSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showWorkSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.showActiveFileListtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteWorkSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showAllFileListtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.add2ActivelistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeFromActivelistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lblNumberOfDrawings = new System.Windows.Forms.Label();
            this.label59 = new System.Windows.Forms.Label();
            this.txbtnControl = new ValbeVik.TextAndButtonControl();
            this.TabControl1.SuspendLayout();
            this.TabPage1.SuspendLayout();
            this.GroupBox8.SuspendLayout();
            this.standards.SuspendLayout();
            this.GroupBox12.SuspendLayout();
            this.logodata.SuspendLayout();
            this.projectdata.SuspendLayout();
            this.textoptions.SuspendLayout();
            this.TabPage2.SuspendLayout();
            this.GroupBox10.SuspendLayout();
            this.drawingdata.SuspendLayout();
            this.TabPage3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.TabPage5.SuspendLayout();
            this.groupnummer.SuspendLayout();
            this.groupscf.SuspendLayout();
            this.grouptext.SuspendLayout();
            this.attributes.SuspendLayout();
            this.SYMBOLTYPE.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.TabPage6.SuspendLayout();
            this.groupkoppla.SuspendLayout();
            this.klasstabControl.SuspendLayout();
            this.tabPage15.SuspendLayout();
            this.tabPage16.SuspendLayout();
            this.tabPage17.SuspendLayout();
            this.tabPage18.SuspendLayout();
            this.tabPage19.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage8.SuspendLayout();
            this.tabPage9.SuspendLayout();
            this.tabPage10.SuspendLayout();
            this.tabPage11.SuspendLayout();
            this.tabPage14.SuspendLayout();
            this.TabPage7.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DrawingList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // txtPanel
            // 
            this.txtPanel.Name = "txtPanel";
            this.txtPanel.TabIndex = 0;
            this.txtPanel.Location = new System.Drawing.Point(106, 101);
            this.txtPanel.Size = new System.Drawing.Size(100, 20);
            // 
            // chkPanel
            // 
            this.chkPanel.Name = "chkPanel";
            this.chkPanel.TabIndex = 1;
            this.chkPanel.Text = "Panel";
            this.chkPanel.Location = new System.Drawing.Point(10, 101);
            this.chkPanel.Size = new System.Drawing.Size(90, 17);
            // 
            // Label44
            // 
            this.Label44.Name = "Label44";
            this.Label44.TabIndex = 2;
            this.Label44.AutoSize = true;
            this.Label44.Text = "";
            this.Label44.Location = new System.Drawing.Point(228, 104);
            this.Label44.Size = new System.Drawing.Size(10, 13);
            // 
            // txtFalt
            // 
            this.txtFalt.Name = "txtFalt";
            this.txtFalt.TabIndex = 3;
            this.txtFalt.Location = new System.Drawing.Point(324, 74);
            this.txtFalt.Size = new System.Drawing.Size(100, 20);
            // 
            // chkFalt
            // 
            this.chkFalt.Name = "chkFalt";
            this.chkFalt.TabIndex = 4;
            this.chkFalt.Text = "Fält";
            this.chkFalt.Location = new System.Drawing.Point(228, 74);
            this.chkFalt.Size = new System.Drawing.Size(90, 17);
            // 
            // Label45
            // 
            this.Label45.Name = "Label45";
            this.Label45.TabIndex = 5;
            this.Label45.AutoSize = true;
            this.Label45.Text = "";
            this.Label45.Location = new System.Drawing.Point(244, 104);
            this.Label45.Size = new System.Drawing.Size(10, 13);
            // 
            // txtFordening
            // 
            this.txtFordening.Name = "txtFordening";
            this.txtFordening.TabIndex = 6;
            this.txtFordening.Location = new System.Drawing.Point(106, 74);
            this.txtFordening.Size = new System.Drawing.Size(100, 20);
            // 
            // chkFordening
            // 
            this.chkFordening.Name = "chkFordening";
            this.chkFordening.TabIndex = 7;
            this.chkFordening.Text = "Fördelning";
            this.chkFordening.Location = new System.Drawing.Point(10, 74);
            this.chkFordening.Size = new System.Drawing.Size(90, 17);
            // 
            // Label46
            // 
            this.Label46.Name = "Label46";
            this.Label46.TabIndex = 8;
            this.Label46.AutoSize = true;
            this.Label46.Text = "";
            this.Label46.Location = new System.Drawing.Point(260, 104);
            this.Label46.Size = new System.Drawing.Size(10, 13);
            // 
            // txtByggnad
            // 
            this.txtByggnad.Name = "txtByggnad";
            this.txtByggnad.TabIndex = 9;
            this.txtByggnad.Location = new System.Drawing.Point(324, 47);
            this.txtByggnad.Size = new System.Drawing.Size(100, 20);
            // 
            // chkByggnad
            // 
            this.chkByggnad.Name = "chkByggnad";
            this.chkByggnad.TabIndex = 10;
            this.chkByggnad.Text = "Byggnad";
            this.chkByggnad.Location = new System.Drawing.Point(228, 47);
            this.chkByggnad.Size = new System.Drawing.Size(90, 17);
            // 
            // txtOmrade
            // 
            this.txtOmrade.Name = "txtOmrade";
            this.txtOmrade.TabIndex = 11;
            this.txtOmrade.Location = new System.Drawing.Point(106, 47);
            this.txtOmrade.Size = new System.Drawing.Size(100, 20);
            // 
            // txtRegion
            // 
            this.txtRegion.Name = "txtRegion";
            this.txtRegion.TabIndex = 12;
            this.txtRegion.Location = new System.Drawing.Point(324, 20);
            this.txtRegion.Size = new System.Drawing.Size(100, 20);
            // 
            // TabControl1
            // 
            this.TabControl1.Controls.Add(this.TabPage1);
            this.TabControl1.Controls.Add(this.TabPage2);
            this.TabControl1.Controls.Add(this.TabPage3);
            this.TabControl1.Controls.Add(this.TabPage5);
            this.TabControl1.Controls.Add(this.TabPage6);
            this.TabControl1.Controls.Add(this.TabPage7);
            this.TabControl1.Name = "TabControl1";
            this.TabControl1.TabIndex = 13;
            this.TabControl1.Location = new System.Drawing.Point(3, 3);
            this.TabControl1.Size = new System.Drawing.Size(900, 640);
            this.TabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.TabControl1.SelectedIndexChanged += new System.EventHandler(this.TabControl1_SelectedIndexChanged);
            this.TabControl1.Deselected += new System.Windows.Forms.TabControlEventHandler(this.TabControl1_Deselected);
            this.TabControl1.Validating += new System.ComponentModel.CancelEventHandler(this.TabControl1_Validating);
            // 
            // TabPage1
            // 
            this.TabPage1.Controls.Add(this.GroupBox8);
            this.TabPage1.Controls.Add(this.standards);
            this.TabPage1.Controls.Add(this.GroupBox12);
            this.TabPage1.Controls.Add(this.logodata);
            this.TabPage1.Controls.Add(this.projectdata);
            this.TabPage1.Controls.Add(this.textoptions);
            this.TabPage1.Name = "TabPage1";
            this.TabPage1.TabIndex = 14;
            this.TabPage1.Text = "Projekt";
            this.TabPage1.UseVisualStyleBackColor = true;
            this.TabPage1.Click += new System.EventHandler(this.TabPage1_Click);
            // 
            // GroupBox12
            // 
            this.GroupBox12.Controls.Add(this.btnSynkdatafromdatabase);
            this.GroupBox12.Controls.Add(this.btnsynkdatafromdrawing);
            this.GroupBox12.Name = "GroupBox12";
            this.GroupBox12.TabIndex = 15;
            this.GroupBox12.Text = "Synkronisera";
            this.GroupBox12.Location = new System.Drawing.Point(6, 201);
            this.GroupBox12.Size = new System.Drawing.Size(430, 52);
            this.GroupBox12.Enter += new System.EventHandler(this.GroupBox12_Enter);
            // 
            // btnsynkdatafromdrawing
            // 
            this.btnsynkdatafromdrawing.Name = "btnsynkdatafromdrawing";
            this.btnsynkdatafromdrawing.TabIndex = 16;
            this.btnsynkdatafromdrawing.Text = "Synka databas från ritningar";
            this.btnsynkdatafromdrawing.Location = new System.Drawing.Point(216, 20);
            this.btnsynkdatafromdrawing.Size = new System.Drawing.Size(200, 23);
            this.btnsynkdatafromdrawing.Click += new System.EventHandler(this.btnsynkdatafromdrawing_Click);
            // 
            // btnSynkdatafromdatabase
            // 
            this.btnSynkdatafromdatabase.Name = "btnSynkdatafromdatabase";
            this.btnSynkdatafromdatabase.TabIndex = 17;
            this.btnSynkdatafromdatabase.Text = "Synka ritningar från databas";
            this.btnSynkdatafromdatabase.Location = new System.Drawing.Point(10, 20);
            this.btnSynkdatafromdatabase.Size = new System.Drawing.Size(200, 23);
            this.btnSynkdatafromdatabase.Click += new System.EventHandler(this.btnSynkdatafromdatabase_Click);
            // 
            // projectdata
            // 
            this.projectdata.Controls.Add(this.Label6);
            this.projectdata.Controls.Add(this.FOR1);
            this.projectdata.Controls.Add(this.Label8);
            this.projectdata.Controls.Add(this.FOR2);
            this.projectdata.Controls.Add(this.Label7);
            this.projectdata.Controls.Add(this.FOR3);
            this.projectdata.Controls.Add(this.Label10);
            this.projectdata.Controls.Add(this.FOR4);
            this.projectdata.Controls.Add(this.Label12);
            this.projectdata.Controls.Add(this.RIT);
            this.projectdata.Controls.Add(this.cmbRIT);
            this.projectdata.Controls.Add(this.Label9);
            this.projectdata.Controls.Add(this.DATUM);
            this.projectdata.Controls.Add(this.cmbDATUM);
            this.projectdata.Controls.Add(this.Label11);
            this.projectdata.Controls.Add(this.PROJNR);
            this.projectdata.Controls.Add(this.cmbPROJNR);
            this.projectdata.Controls.Add(this.Label5);
            this.projectdata.Controls.Add(this.DOKBET2);
            this.projectdata.Name = "projectdata";
            this.projectdata.TabIndex = 18;
            this.projectdata.Text = "Projektdata";
            this.projectdata.Location = new System.Drawing.Point(445, 6);
            this.projectdata.Size = new System.Drawing.Size(440, 241);
            this.projectdata.Enter += new System.EventHandler(this.projectdata_Enter);
            // 
            // RIT
            // 
            this.RIT.Name = "RIT";
            this.RIT.TabIndex = 19;
            this.RIT.Location = new System.Drawing.Point(116, 128);
            this.RIT.Size = new System.Drawing.Size(150, 20);
            this.RIT.TextChanged += new System.EventHandler(this.RIT_TextChanged);
            // 
            // Label12
            // 
            this.Label12.Name = "Label12";
            this.Label12.TabIndex = 20;
            this.Label12.AutoSize = true;
            this.Label12.Text = "Ritad av";
            this.Label12.Location = new System.Drawing.Point(10, 131);
            this.Label12.Size = new System.Drawing.Size(100, 13);
            // 
            // PROJNR
            // 
            this.PROJNR.Name = "PROJNR";
            this.PROJNR.TabIndex = 21;
            this.PROJNR.Location = new System.Drawing.Point(116, 182);
            this.PROJNR.Size = new System.Drawing.Size(150, 20);
            this.PROJNR.TextChanged += new System.EventHandler(this.PROJNR_TextChanged);
            // 
            // Label11
            // 
            this.Label11.Name = "Label11";
            this.Label11.TabIndex = 22;
            this.Label11.AutoSize = true;
            this.Label11.Text = "Projektnummer";
            this.Label11.Location = new System.Drawing.Point(10, 185);
            this.Label11.Size = new System.Drawing.Size(100, 13);
            // 
            // DATUM
            // 
            this.DATUM.Name = "DATUM";
            this.DATUM.TabIndex = 23;
            this.DATUM.Location = new System.Drawing.Point(116, 155);
            this.DATUM.Size = new System.Drawing.Size(150, 20);
            this.DATUM.TextChanged += new System.EventHandler(this.PROJECTDATUM_TextChanged);
            // 
            // Label9
            // 
            this.Label9.Name = "Label9";
            this.Label9.TabIndex = 24;
            this.Label9.AutoSize = true;
            this.Label9.Text = "Datum";
            this.Label9.Location = new System.Drawing.Point(10, 158);
            this.Label9.Size = new System.Drawing.Size(100, 13);
            // 
            // FOR4
            // 
            this.FOR4.Name = "FOR4";
            this.FOR4.TabIndex = 25;
            this.FOR4.Location = new System.Drawing.Point(116, 101);
            this.FOR4.Size = new System.Drawing.Size(300, 20);
            this.FOR4.TextChanged += new System.EventHandler(this.FOR4_TextChanged);
            // 
            // Label10
            // 
            this.Label10.Name = "Label10";
            this.Label10.TabIndex = 26;
            this.Label10.AutoSize = true;
            this.Label10.Text = "Företag 4";
            this.Label10.Location = new System.Drawing.Point(10, 104);
            this.Label10.Size = new System.Drawing.Size(100, 13);
            // 
            // FOR3
            // 
            this.FOR3.Name = "FOR3";
            this.FOR3.TabIndex = 27;
            this.FOR3.Location = new System.Drawing.Point(116, 74);
            this.FOR3.Size = new System.Drawing.Size(300, 20);
            this.FOR3.TextChanged += new System.EventHandler(this.FOR3_TextChanged);
            // 
            // Label7
            // 
            this.Label7.Name = "Label7";
            this.Label7.TabIndex = 28;
            this.Label7.AutoSize = true;
            this.Label7.Text = "Företag 3";
            this.Label7.Location = new System.Drawing.Point(10, 77);
            this.Label7.Size = new System.Drawing.Size(100, 13);
            // 
            // FOR2
            // 
            this.FOR2.Name = "FOR2";
            this.FOR2.TabIndex = 29;
            this.FOR2.Location = new System.Drawing.Point(116, 47);
            this.FOR2.Size = new System.Drawing.Size(300, 20);
            this.FOR2.TextChanged += new System.EventHandler(this.FOR2_TextChanged);
            // 
            // Label8
            // 
            this.Label8.Name = "Label8";
            this.Label8.TabIndex = 30;
            this.Label8.AutoSize = true;
            this.Label8.Text = "Företag 2";
            this.Label8.Location = new System.Drawing.Point(10, 50);
            this.Label8.Size = new System.Drawing.Size(100, 13);
            // 
            // FOR1
            // 
            this.FOR1.Name = "FOR1";
            this.FOR1.TabIndex = 31;
            this.FOR1.Location = new System.Drawing.Point(116, 20);
            this.FOR1.Size = new System.Drawing.Size(300, 20);
            this.FOR1.TextChanged += new System.EventHandler(this.FOR1_TextChanged);
            // 
            // Label6
            // 
            this.Label6.Name = "Label6";
            this.Label6.TabIndex = 32;
            this.Label6.AutoSize = true;
            this.Label6.Text = "Företag 1";
            this.Label6.Location = new System.Drawing.Point(10, 23);
            this.Label6.Size = new System.Drawing.Size(100, 13);
            // 
            // GroupBox8
            // 
            this.GroupBox8.Controls.Add(this.Label3);
            this.GroupBox8.Controls.Add(this.PROJECT_NAME);
            this.GroupBox8.Controls.Add(this.btnOpen);
            this.GroupBox8.Controls.Add(this.Label4);
            this.GroupBox8.Controls.Add(this.PROJECT_PATH);
            this.GroupBox8.Controls.Add(this.btnBrowse);
            this.GroupBox8.Controls.Add(this.PROJECT_PATHD);
            this.GroupBox8.Controls.Add(this.chkShowRelativePath);
            this.GroupBox8.Controls.Add(this.btnSave);
            this.GroupBox8.Controls.Add(this.btnSaveAs);
            this.GroupBox8.Controls.Add(this.btnClearProject);
            this.GroupBox8.Name = "GroupBox8";
            this.GroupBox8.TabIndex = 33;
            this.GroupBox8.Text = "Projekt";
            this.GroupBox8.Location = new System.Drawing.Point(6, 6);
            this.GroupBox8.Size = new System.Drawing.Size(430, 133);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.TabIndex = 34;
            this.btnBrowse.Text = "Skapa nytt";
            this.btnBrowse.Location = new System.Drawing.Point(332, 47);
            this.btnBrowse.Size = new System.Drawing.Size(90, 23);
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // PROJECT_PATH
            // 
            this.PROJECT_PATH.Name = "PROJECT_PATH";
            this.PROJECT_PATH.TabIndex = 35;
            this.PROJECT_PATH.Location = new System.Drawing.Point(126, 47);
            this.PROJECT_PATH.Size = new System.Drawing.Size(200, 20);
            this.PROJECT_PATH.TextChanged += new System.EventHandler(this.PROJECT_PATH_TextChanged);
            // 
            // Label4
            // 
            this.Label4.Name = "Label4";
            this.Label4.TabIndex = 36;
            this.Label4.AutoSize = true;
            this.Label4.Text = "Projektmapp";
            this.Label4.Location = new System.Drawing.Point(10, 50);
            this.Label4.Size = new System.Drawing.Size(110, 13);
            // 
            // btnSave
            // 
            this.btnSave.Name = "btnSave";
            this.btnSave.TabIndex = 37;
            this.btnSave.Text = "Spara";
            this.btnSave.Location = new System.Drawing.Point(10, 101);
            this.btnSave.Size = new System.Drawing.Size(100, 23);
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.TabIndex = 38;
            this.btnOpen.Text = "Öppna";
            this.btnOpen.Location = new System.Drawing.Point(332, 20);
            this.btnOpen.Size = new System.Drawing.Size(90, 23);
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // PROJECT_NAME
            // 
            this.PROJECT_NAME.Name = "PROJECT_NAME";
            this.PROJECT_NAME.TabIndex = 39;
            this.PROJECT_NAME.Location = new System.Drawing.Point(126, 20);
            this.PROJECT_NAME.Size = new System.Drawing.Size(200, 20);
            this.PROJECT_NAME.Leave += new System.EventHandler(this.PROJECT_NAME_Leave);
            this.PROJECT_NAME.TextChanged += new System.EventHandler(this.PROJECT_NAME_TextChanged);
            // 
            // Label3
            // 
            this.Label3.Name = "Label3";
            this.Label3.TabIndex = 40;
            this.Label3.AutoSize = true;
            this.Label3.Text = "Projektnamn";
            this.Label3.Location = new System.Drawing.Point(10, 23);
            this.Label3.Size = new System.Drawing.Size(110, 13);
            // 
            // TabPage2
            // 
            this.TabPage2.Controls.Add(this.GroupBox10);
            this.TabPage2.Controls.Add(this.drawingdata);
            this.TabPage2.Name = "TabPage2";
            this.TabPage2.TabIndex = 41;
            this.TabPage2.Text = "Ritningsdata";
            this.TabPage2.UseVisualStyleBackColor = true;
            // 
            // drawingdata
            // 
            this.drawingdata.Controls.Add(this.label43);
            this.drawingdata.Controls.Add(this.BLANKETTYP);
            this.drawingdata.Controls.Add(this.label38);
            this.drawingdata.Controls.Add(this.OBJEKT1);
            this.drawingdata.Controls.Add(this.label37);
            this.drawingdata.Controls.Add(this.OBJEKT2);
            this.drawingdata.Controls.Add(this.label18);
            this.drawingdata.Controls.Add(this.DOKBET1);
            this.drawingdata.Controls.Add(this.Label29);
            this.drawingdata.Controls.Add(this.INNH1);
            this.drawingdata.Controls.Add(this.Label28);
            this.drawingdata.Controls.Add(this.INNH2);
            this.drawingdata.Controls.Add(this.Label27);
            this.drawingdata.Controls.Add(this.INNH3);
            this.drawingdata.Controls.Add(this.Label26);
            this.drawingdata.Controls.Add(this.INNH4);
            this.drawingdata.Controls.Add(this.Label25);
            this.drawingdata.Controls.Add(this.INNH5);
            this.drawingdata.Controls.Add(this.Label32);
            this.drawingdata.Controls.Add(this.STATUS);
            this.drawingdata.Controls.Add(this.Label30);
            this.drawingdata.Controls.Add(this.REV);
            this.drawingdata.Controls.Add(this.label56);
            this.drawingdata.Controls.Add(this.RevDate);
            this.drawingdata.Controls.Add(this.Label31);
            this.drawingdata.Controls.Add(this.UTSKRIVEN);
            this.drawingdata.Controls.Add(this.Label17);
            this.drawingdata.Controls.Add(this.SIDA);
            this.drawingdata.Controls.Add(this.Label24);
            this.drawingdata.Controls.Add(this.FORTS);
            this.drawingdata.Controls.Add(this.Label22);
            this.drawingdata.Controls.Add(this.ANM1);
            this.drawingdata.Controls.Add(this.Label21);
            this.drawingdata.Controls.Add(this.ANM2);
            this.drawingdata.Controls.Add(this.Label20);
            this.drawingdata.Controls.Add(this.ANM3);
            this.drawingdata.Controls.Add(this.Label19);
            this.drawingdata.Controls.Add(this.ANM4);
            this.drawingdata.Controls.Add(this.Label16);
            this.drawingdata.Controls.Add(this.ANM5);
            this.drawingdata.Controls.Add(this.label54);
            this.drawingdata.Controls.Add(this.txtPROVP);
            this.drawingdata.Controls.Add(this.label55);
            this.drawingdata.Name = "drawingdata";
            this.drawingdata.TabIndex = 42;
            this.drawingdata.Text = "Ritningsdata";
            this.drawingdata.Location = new System.Drawing.Point(452, 6);
            this.drawingdata.Size = new System.Drawing.Size(435, 511);
            this.drawingdata.Enter += new System.EventHandler(this.drawingdata_Enter);
            // 
            // REV
            // 
            this.REV.Name = "REV";
            this.REV.TabIndex = 43;
            this.REV.Location = new System.Drawing.Point(268, 263);
            this.REV.Size = new System.Drawing.Size(60, 20);
            // 
            // Label30
            // 
            this.Label30.Name = "Label30";
            this.Label30.TabIndex = 44;
            this.Label30.AutoSize = true;
            this.Label30.Text = "Rev";
            this.Label30.Location = new System.Drawing.Point(222, 266);
            this.Label30.Size = new System.Drawing.Size(40, 13);
            // 
            // UTSKRIVEN
            // 
            this.UTSKRIVEN.Name = "UTSKRIVEN";
            this.UTSKRIVEN.TabIndex = 45;
            this.UTSKRIVEN.Location = new System.Drawing.Point(182, 290);
            this.UTSKRIVEN.Size = new System.Drawing.Size(100, 20);
            // 
            // Label31
            // 
            this.Label31.Name = "Label31";
            this.Label31.TabIndex = 46;
            this.Label31.AutoSize = true;
            this.Label31.Text = "Utskriven";
            this.Label31.Location = new System.Drawing.Point(116, 293);
            this.Label31.Size = new System.Drawing.Size(60, 13);
            // 
            // STATUS
            // 
            this.STATUS.Name = "STATUS";
            this.STATUS.TabIndex = 47;
            this.STATUS.Location = new System.Drawing.Point(116, 263);
            this.STATUS.Size = new System.Drawing.Size(100, 20);
            // 
            // Label32
            // 
            this.Label32.Name = "Label32";
            this.Label32.TabIndex = 48;
            this.Label32.AutoSize = true;
            this.Label32.Text = "Status";
            this.Label32.Location = new System.Drawing.Point(10, 266);
            this.Label32.Size = new System.Drawing.Size(100, 13);
            // 
            // SIDA
            // 
            this.SIDA.Name = "SIDA";
            this.SIDA.TabIndex = 49;
            this.SIDA.Location = new System.Drawing.Point(116, 317);
            this.SIDA.Size = new System.Drawing.Size(100, 20);
            // 
            // Label17
            // 
            this.Label17.Name = "Label17";
            this.Label17.TabIndex = 50;
            this.Label17.AutoSize = true;
            this.Label17.Text = "Sida";
            this.Label17.Location = new System.Drawing.Point(10, 320);
            this.Label17.Size = new System.Drawing.Size(100, 13);
            // 
            // FORTS
            // 
            this.FORTS.Name = "FORTS";
            this.FORTS.TabIndex = 51;
            this.FORTS.Location = new System.Drawing.Point(268, 317);
            this.FORTS.Size = new System.Drawing.Size(100, 20);
            // 
            // Label24
            // 
            this.Label24.Name = "Label24";
            this.Label24.TabIndex = 52;
            this.Label24.AutoSize = true;
            this.Label24.Text = "Forts";
            this.Label24.Location = new System.Drawing.Point(222, 320);
            this.Label24.Size = new System.Drawing.Size(40, 13);
            // 
            // ANM5
            // 
            this.ANM5.Name = "ANM5";
            this.ANM5.TabIndex = 53;
            this.ANM5.Location = new System.Drawing.Point(116, 452);
            this.ANM5.Size = new System.Drawing.Size(300, 20);
            // 
            // Label16
            // 
            this.Label16.Name = "Label16";
            this.Label16.TabIndex = 54;
            this.Label16.AutoSize = true;
            this.Label16.Text = "Anm 5";
            this.Label16.Location = new System.Drawing.Point(10, 455);
            this.Label16.Size = new System.Drawing.Size(100, 13);
            // 
            // ANM4
            // 
            this.ANM4.Name = "ANM4";
            this.ANM4.TabIndex = 55;
            this.ANM4.Location = new System.Drawing.Point(116, 425);
            this.ANM4.Size = new System.Drawing.Size(300, 20);
            // 
            // Label19
            // 
            this.Label19.Name = "Label19";
            this.Label19.TabIndex = 56;
            this.Label19.AutoSize = true;
            this.Label19.Text = "Anm 4";
            this.Label19.Location = new System.Drawing.Point(10, 428);
            this.Label19.Size = new System.Drawing.Size(100, 13);
            // 
            // ANM3
            // 
            this.ANM3.Name = "ANM3";
            this.ANM3.TabIndex = 57;
            this.ANM3.Location = new System.Drawing.Point(116, 398);
            this.ANM3.Size = new System.Drawing.Size(300, 20);
            // 
            // Label20
            // 
            this.Label20.Name = "Label20";
            this.Label20.TabIndex = 58;
            this.Label20.AutoSize = true;
            this.Label20.Text = "Anm 3";
            this.Label20.Location = new System.Drawing.Point(10, 401);
            this.Label20.Size = new System.Drawing.Size(100, 13);
            // 
            // ANM2
            // 
            this.ANM2.Name = "ANM2";
            this.ANM2.TabIndex = 59;
            this.ANM2.Location = new System.Drawing.Point(116, 371);
            this.ANM2.Size = new System.Drawing.Size(300, 20);
            // 
            // Label21
            // 
            this.Label21.Name = "Label21";
            this.Label21.TabIndex = 60;
            this.Label21.AutoSize = true;
            this.Label21.Text = "Anm 2";
            this.Label21.Location = new System.Drawing.Point(10, 374);
            this.Label21.Size = new System.Drawing.Size(100, 13);
            // 
            // ANM1
            // 
            this.ANM1.Name = "ANM1";
            this.ANM1.TabIndex = 61;
            this.ANM1.Location = new System.Drawing.Point(116, 344);
            this.ANM1.Size = new System.Drawing.Size(300, 20);
            // 
            // Label22
            // 
            this.Label22.Name = "Label22";
            this.Label22.TabIndex = 62;
            this.Label22.AutoSize = true;
            this.Label22.Text = "Anm 1";
            this.Label22.Location = new System.Drawing.Point(10, 347);
            this.Label22.Size = new System.Drawing.Size(100, 13);
            // 
            // GroupBox10
            // 
            this.GroupBox10.Controls.Add(this.Label13);
            this.GroupBox10.Controls.Add(this.BLANKETTYPList);
            this.GroupBox10.Controls.Add(this.label34);
            this.GroupBox10.Controls.Add(this.ASPEKT);
            this.GroupBox10.Controls.Add(this.Label14);
            this.GroupBox10.Controls.Add(this.OBJEKT);
            this.GroupBox10.Controls.Add(this.Label15);
            this.GroupBox10.Controls.Add(this.Dokumentklassifiseringskod);
            this.GroupBox10.Controls.Add(this.Label23);
            this.GroupBox10.Controls.Add(this.Lopnummer);
            this.GroupBox10.Controls.Add(this.label49);
            this.GroupBox10.Controls.Add(this.txtSida);
            this.GroupBox10.Controls.Add(this.label51);
            this.GroupBox10.Controls.Add(this.txtForts);
            this.GroupBox10.Controls.Add(this.lblASPEKT);
            this.GroupBox10.Controls.Add(this.lblOBJEKT);
            this.GroupBox10.Controls.Add(this.lblDokumentklassifiseringskod);
            this.GroupBox10.Controls.Add(this.Label33);
            this.GroupBox10.Controls.Add(this.lblDokumentbeteckning);
            this.GroupBox10.Controls.Add(this.chkFridokumentbeteckning);
            this.GroupBox10.Controls.Add(this.lblDokumentbeteckningnew);
            this.GroupBox10.Controls.Add(this.Kopplasidamedfilnamn);
            this.GroupBox10.Controls.Add(this.chkActiveSelection);
            this.GroupBox10.Controls.Add(this.label58);
            this.GroupBox10.Controls.Add(this.PROJECT_PATHDC);
            this.GroupBox10.Controls.Add(this.btnBrowseDC);
            this.GroupBox10.Controls.Add(this.chkShowRelativePathDC);
            this.GroupBox10.Controls.Add(this.PROJECT_PATHC);
            this.GroupBox10.Controls.Add(this.label52);
            this.GroupBox10.Controls.Add(this.btnCreateDWG);
            this.GroupBox10.Controls.Add(this.btnCreateDWDAs);
            this.GroupBox10.Name = "GroupBox10";
            this.GroupBox10.TabIndex = 63;
            this.GroupBox10.Text = "Skapa dokument";
            this.GroupBox10.Location = new System.Drawing.Point(6, 6);
            this.GroupBox10.Size = new System.Drawing.Size(440, 349);
            // 
            // Lopnummer
            // 
            this.Lopnummer.Name = "Lopnummer";
            this.Lopnummer.TabIndex = 64;
            this.Lopnummer.Location = new System.Drawing.Point(126, 128);
            this.Lopnummer.Size = new System.Drawing.Size(100, 20);
            this.Lopnummer.EnabledChanged += new System.EventHandler(this.Lopnummer_EnabledChanged);
            this.Lopnummer.TextChanged += new System.EventHandler(this.Lopnummer_TextChanged);
            // 
            // Label23
            // 
            this.Label23.Name = "Label23";
            this.Label23.TabIndex = 65;
            this.Label23.AutoSize = true;
            this.Label23.Text = "Löpnummer";
            this.Label23.Location = new System.Drawing.Point(10, 131);
            this.Label23.Size = new System.Drawing.Size(110, 13);
            // 
            // btnCreateDWDAs
            // 
            this.btnCreateDWDAs.Name = "btnCreateDWDAs";
            this.btnCreateDWDAs.TabIndex = 66;
            this.btnCreateDWDAs.Text = "Spara som";
            this.btnCreateDWDAs.Location = new System.Drawing.Point(156, 317);
            this.btnCreateDWDAs.Size = new System.Drawing.Size(140, 23);
            this.btnCreateDWDAs.Click += new System.EventHandler(this.btnCreateDWDAs_Click);
            // 
            // btnCreateDWG
            // 
            this.btnCreateDWG.Name = "btnCreateDWG";
            this.btnCreateDWG.TabIndex = 67;
            this.btnCreateDWG.Text = "Skapa";
            this.btnCreateDWG.Location = new System.Drawing.Point(10, 317);
            this.btnCreateDWG.Size = new System.Drawing.Size(140, 23);
            this.btnCreateDWG.Click += new System.EventHandler(this.btnCreateDWG_Click);
            // 
            // lblDokumentbeteckning
            // 
            this.lblDokumentbeteckning.Name = "lblDokumentbeteckning";
            this.lblDokumentbeteckning.TabIndex = 68;
            this.lblDokumentbeteckning.AutoSize = true;
            this.lblDokumentbeteckning.Text = "";
            this.lblDokumentbeteckning.Location = new System.Drawing.Point(126, 185);
            this.lblDokumentbeteckning.Size = new System.Drawing.Size(300, 13);
            // 
            // lblOBJEKT
            // 
            this.lblOBJEKT.Name = "lblOBJEKT";
            this.lblOBJEKT.TabIndex = 69;
            this.lblOBJEKT.AutoSize = true;
            this.lblOBJEKT.Text = "";
            this.lblOBJEKT.Location = new System.Drawing.Point(116, 158);
            this.lblOBJEKT.Size = new System.Drawing.Size(150, 13);
            // 
            // lblDokumentklassifiseringskod
            // 
            this.lblDokumentklassifiseringskod.Name = "lblDokumentklassifiseringskod";
            this.lblDokumentklassifiseringskod.TabIndex = 70;
            this.lblDokumentklassifiseringskod.AutoSize = true;
            this.lblDokumentklassifiseringskod.Text = "";
            this.lblDokumentklassifiseringskod.Location = new System.Drawing.Point(272, 158);
            this.lblDokumentklassifiseringskod.Size = new System.Drawing.Size(150, 13);
            // 
            // Label33
            // 
            this.Label33.Name = "Label33";
            this.Label33.TabIndex = 71;
            this.Label33.AutoSize = true;
            this.Label33.Text = "Dokumentbeteckning";
            this.Label33.Location = new System.Drawing.Point(10, 185);
            this.Label33.Size = new System.Drawing.Size(110, 13);
            // 
            // Dokumentklassifiseringskod
            // 
            this.Dokumentklassifiseringskod.Name = "Dokumentklassifiseringskod";
            this.Dokumentklassifiseringskod.TabIndex = 72;
            this.Dokumentklassifiseringskod.Location = new System.Drawing.Point(126, 101);
            this.Dokumentklassifiseringskod.Size = new System.Drawing.Size(300, 21);
            this.Dokumentklassifiseringskod.SelectedIndexChanged += new System.EventHandler(this.Dokumentklassifiseringskod_SelectedIndexChanged);
            this.Dokumentklassifiseringskod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // Label15
            // 
            this.Label15.Name = "Label15";
            this.Label15.TabIndex = 73;
            this.Label15.AutoSize = true;
            this.Label15.Text = "Dokumentklass";
            this.Label15.Location = new System.Drawing.Point(10, 104);
            this.Label15.Size = new System.Drawing.Size(110, 13);
            // 
            // OBJEKT
            // 
            this.OBJEKT.Name = "OBJEKT";
            this.OBJEKT.TabIndex = 74;
            this.OBJEKT.Location = new System.Drawing.Point(126, 74);
            this.OBJEKT.Size = new System.Drawing.Size(300, 21);
            this.OBJEKT.SelectedIndexChanged += new System.EventHandler(this.OBJEKT_SelectedIndexChanged);
            this.OBJEKT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // BLANKETTYPList
            // 
            this.BLANKETTYPList.Name = "BLANKETTYPList";
            this.BLANKETTYPList.TabIndex = 75;
            this.BLANKETTYPList.Location = new System.Drawing.Point(126, 20);
            this.BLANKETTYPList.Size = new System.Drawing.Size(300, 21);
            this.BLANKETTYPList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.BLANKETTYPList_DrawItem);
            this.BLANKETTYPList.SelectedIndexChanged += new System.EventHandler(this.BLANKETTYP_SelectedIndexChanged);
            this.BLANKETTYPList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.BLANKETTYPList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // Label13
            // 
            this.Label13.Name = "Label13";
            this.Label13.TabIndex = 76;
            this.Label13.AutoSize = true;
            this.Label13.Text = "Blankettyp";
            this.Label13.Location = new System.Drawing.Point(10, 23);
            this.Label13.Size = new System.Drawing.Size(110, 13);
            // 
            // Label14
            // 
            this.Label14.Name = "Label14";
            this.Label14.TabIndex = 77;
            this.Label14.AutoSize = true;
            this.Label14.Text = "Objekt";
            this.Label14.Location = new System.Drawing.Point(10, 77);
            this.Label14.Size = new System.Drawing.Size(110, 13);
            // 
            // TabPage3
            // 
            this.TabPage3.Controls.Add(this.groupBox1);
            this.TabPage3.Controls.Add(this.DrawingList);
            this.TabPage3.Controls.Add(this.label59);
            this.TabPage3.Controls.Add(this.lblNumberOfDrawings);
            this.TabPage3.Name = "TabPage3";
            this.TabPage3.TabIndex = 78;
            this.TabPage3.Text = "Ritningslista";
            this.TabPage3.UseVisualStyleBackColor = true;
            // 
            // textoptions
            // 
            this.textoptions.Controls.Add(this.chkNation);
            this.textoptions.Controls.Add(this.txtNation);
            this.textoptions.Controls.Add(this.Label39);
            this.textoptions.Controls.Add(this.chkRegion);
            this.textoptions.Controls.Add(this.txtRegion);
            this.textoptions.Controls.Add(this.chkOmrade);
            this.textoptions.Controls.Add(this.txtOmrade);
            this.textoptions.Controls.Add(this.Label40);
            this.textoptions.Controls.Add(this.chkByggnad);
            this.textoptions.Controls.Add(this.txtByggnad);
            this.textoptions.Controls.Add(this.chkFordening);
            this.textoptions.Controls.Add(this.txtFordening);
            this.textoptions.Controls.Add(this.Label41);
            this.textoptions.Controls.Add(this.chkFalt);
            this.textoptions.Controls.Add(this.txtFalt);
            this.textoptions.Controls.Add(this.chkPanel);
            this.textoptions.Controls.Add(this.txtPanel);
            this.textoptions.Controls.Add(this.Label42);
            this.textoptions.Controls.Add(this.Label44);
            this.textoptions.Controls.Add(this.Label45);
            this.textoptions.Controls.Add(this.Label46);
            this.textoptions.Name = "textoptions";
            this.textoptions.TabIndex = 79;
            this.textoptions.Text = "Referensbeteckning";
            this.textoptions.Location = new System.Drawing.Point(445, 252);
            this.textoptions.Size = new System.Drawing.Size(440, 133);
            // 
            // Label41
            // 
            this.Label41.Name = "Label41";
            this.Label41.TabIndex = 80;
            this.Label41.AutoSize = true;
            this.Label41.Text = "";
            this.Label41.Location = new System.Drawing.Point(212, 77);
            this.Label41.Size = new System.Drawing.Size(10, 13);
            // 
            // chkOmrade
            // 
            this.chkOmrade.Name = "chkOmrade";
            this.chkOmrade.TabIndex = 81;
            this.chkOmrade.Text = "Område";
            this.chkOmrade.Location = new System.Drawing.Point(10, 47);
            this.chkOmrade.Size = new System.Drawing.Size(90, 17);
            // 
            // Label42
            // 
            this.Label42.Name = "Label42";
            this.Label42.TabIndex = 82;
            this.Label42.AutoSize = true;
            this.Label42.Text = "";
            this.Label42.Location = new System.Drawing.Point(212, 104);
            this.Label42.Size = new System.Drawing.Size(10, 13);
            // 
            // chkRegion
            // 
            this.chkRegion.Name = "chkRegion";
            this.chkRegion.TabIndex = 83;
            this.chkRegion.Text = "Region";
            this.chkRegion.Location = new System.Drawing.Point(228, 20);
            this.chkRegion.Size = new System.Drawing.Size(90, 17);
            // 
            // Label40
            // 
            this.Label40.Name = "Label40";
            this.Label40.TabIndex = 84;
            this.Label40.AutoSize = true;
            this.Label40.Text = "";
            this.Label40.Location = new System.Drawing.Point(212, 50);
            this.Label40.Size = new System.Drawing.Size(10, 13);
            // 
            // txtNation
            // 
            this.txtNation.Name = "txtNation";
            this.txtNation.TabIndex = 85;
            this.txtNation.Location = new System.Drawing.Point(106, 20);
            this.txtNation.Size = new System.Drawing.Size(100, 20);
            // 
            // chkNation
            // 
            this.chkNation.Name = "chkNation";
            this.chkNation.TabIndex = 86;
            this.chkNation.Text = "Nation";
            this.chkNation.Location = new System.Drawing.Point(10, 20);
            this.chkNation.Size = new System.Drawing.Size(90, 17);
            // 
            // Label39
            // 
            this.Label39.Name = "Label39";
            this.Label39.TabIndex = 87;
            this.Label39.AutoSize = true;
            this.Label39.Text = "";
            this.Label39.Location = new System.Drawing.Point(212, 23);
            this.Label39.Size = new System.Drawing.Size(10, 13);
            // 
            // TabPage5
            // 
            this.TabPage5.Controls.Add(this.teleText1);
            this.TabPage5.Controls.Add(this.groupnummer);
            this.TabPage5.Controls.Add(this.groupscf);
            this.TabPage5.Controls.Add(this.grouptext);
            this.TabPage5.Controls.Add(this.attributes);
            this.TabPage5.Controls.Add(this.SYMBOLTYPE);
            this.TabPage5.Controls.Add(this.groupBox2);
            this.TabPage5.Name = "TabPage5";
            this.TabPage5.TabIndex = 88;
            this.TabPage5.Text = "Textinställningar";
            this.TabPage5.UseVisualStyleBackColor = true;
            // 
            // TabPage6
            // 
            this.TabPage6.Controls.Add(this.btnTele);
            this.TabPage6.Controls.Add(this.btnData);
            this.TabPage6.Controls.Add(this.btnSakerhet);
            this.TabPage6.Controls.Add(this.btnBrand);
            this.TabPage6.Controls.Add(this.btnMon);
            this.TabPage6.Controls.Add(this.btnFor);
            this.TabPage6.Controls.Add(this.btnKraft);
            this.TabPage6.Controls.Add(this.btnImportLayerSettings);
            this.TabPage6.Controls.Add(this.btnSaveLayerSettings);
            this.TabPage6.Controls.Add(this.btnResetLayerSettings);
            this.TabPage6.Controls.Add(this.groupkoppla);
            this.TabPage6.Controls.Add(this.klasstabControl);
            this.TabPage6.Name = "TabPage6";
            this.TabPage6.TabIndex = 89;
            this.TabPage6.Text = "Lager o Systeminställningar";
            this.TabPage6.UseVisualStyleBackColor = true;
            // 
            // TabPage7
            // 
            this.TabPage7.Controls.Add(this.PictureBox1);
            this.TabPage7.Controls.Add(this.richTextBox1);
            this.TabPage7.Name = "TabPage7";
            this.TabPage7.TabIndex = 90;
            this.TabPage7.Text = "Om";
            this.TabPage7.UseVisualStyleBackColor = true;
            // 
            // PictureBox1
            // 
            this.PictureBox1.Name = "PictureBox1";
            this.PictureBox1.TabIndex = 91;
            this.PictureBox1.Location = new System.Drawing.Point(6, 6);
            this.PictureBox1.Size = new System.Drawing.Size(120, 120);
            // 
            // btnHelp
            // 
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.TabIndex = 92;
            this.btnHelp.Text = "Hjälp";
            this.btnHelp.Location = new System.Drawing.Point(825, 650);
            this.btnHelp.Size = new System.Drawing.Size(80, 23);
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 93;
            this.btnCancel.Text = "Avbryt";
            this.btnCancel.Location = new System.Drawing.Point(655, 650);
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Name = "btnOK";
            this.btnOK.TabIndex = 94;
            this.btnOK.Text = "OK";
            this.btnOK.Location = new System.Drawing.Point(570, 650);
            this.btnOK.Size = new System.Drawing.Size(80, 23);
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnApply
            // 
            this.btnApply.Name = "btnApply";
            this.btnApply.TabIndex = 95;
            this.btnApply.Text = "Verkställ";
            this.btnApply.Location = new System.Drawing.Point(740, 650);
            this.btnApply.Size = new System.Drawing.Size(80, 23);
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // ASPEKT
            // 
            this.ASPEKT.Name = "ASPEKT";
            this.ASPEKT.TabIndex = 96;
            this.ASPEKT.Location = new System.Drawing.Point(126, 47);
            this.ASPEKT.Size = new System.Drawing.Size(300, 21);
            this.ASPEKT.SelectedIndexChanged += new System.EventHandler(this.ASPEKT_SelectedIndexChanged);
            this.ASPEKT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // label34
            // 
            this.label34.Name = "label34";
            this.label34.TabIndex = 97;
            this.label34.AutoSize = true;
            this.label34.Text = "Aspekt";
            this.label34.Location = new System.Drawing.Point(10, 50);
            this.label34.Size = new System.Drawing.Size(110, 13);
            // 
            // DrawingList
            // 
            this.DrawingList.Name = "DrawingList";
            this.DrawingList.TabIndex = 98;
            this.DrawingList.Location = new System.Drawing.Point(6, 70);
            this.DrawingList.Size = new System.Drawing.Size(880, 510);
            this.DrawingList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.DrawingList.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DrawingList_CellClick);
            this.DrawingList.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.DrawingList_CellPainting);
            this.DrawingList.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.DrawingList_CellBeginEdit);
            this.DrawingList.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.DrawingList_CellEndEdit);
            this.DrawingList.Scroll += new System.Windows.Forms.ScrollEventHandler(this.DrawingList_Scroll);
            this.DrawingList.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DrawingList_CellDoubleClick);
            this.DrawingList.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.DrawingList_CellFormatting);
            this.DrawingList.MouseEnter += new System.EventHandler(this.DrawingList_MouseEnter);
            this.DrawingList.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.DrawingList_CellToolTipTextNeeded);
            this.DrawingList.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.DrawingList_DataBindingComplete);
            this.DrawingList.SelectionChanged += new System.EventHandler(this.DrawingList_SelectionChanged);
            this.DrawingList.Leave += new System.EventHandler(this.DrawingList_Leave);
            this.DrawingList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DrawingList.MultiSelect = true;
            this.DrawingList.AllowUserToAddRows = false;
            this.DrawingList.ContextMenuStrip = this.contextMenuStrip1;
            this.DrawingList.Controls.Add(this.txbtnControl);
            // 
            // btnMainToolBar
            // 
            this.btnMainToolBar.Name = "btnMainToolBar";
            this.btnMainToolBar.TabIndex = 99;
            this.btnMainToolBar.Location = new System.Drawing.Point(3, 650);
            this.btnMainToolBar.Size = new System.Drawing.Size(80, 23);
            this.btnMainToolBar.Visible = false;
            // 
            // standards
            // 
            this.standards.Controls.Add(this.radioGallande);
            this.standards.Controls.Add(this.radioTidigare);
            this.standards.Name = "standards";
            this.standards.TabIndex = 100;
            this.standards.Text = "Projekterings struktur";
            this.standards.Location = new System.Drawing.Point(6, 144);
            this.standards.Size = new System.Drawing.Size(430, 52);
            // 
            // radioTidigare
            // 
            this.radioTidigare.Name = "radioTidigare";
            this.radioTidigare.TabIndex = 101;
            this.radioTidigare.Text = "ver 5 Gamla standarden";
            this.radioTidigare.Location = new System.Drawing.Point(216, 20);
            this.radioTidigare.Size = new System.Drawing.Size(200, 17);
            this.radioTidigare.TabStopChanged += new System.EventHandler(this.TabStopChanged);
            this.radioTidigare.CheckedChanged += new System.EventHandler(this.radioTidigare_CheckedChanged);
            // 
            // radioGallande
            // 
            this.radioGallande.Name = "radioGallande";
            this.radioGallande.TabIndex = 102;
            this.radioGallande.Text = "ver 6 Gällande standard";
            this.radioGallande.Location = new System.Drawing.Point(10, 20);
            this.radioGallande.Size = new System.Drawing.Size(200, 17);
            this.radioGallande.TabStopChanged += new System.EventHandler(this.TabStopChanged);
            this.radioGallande.CheckedChanged += new System.EventHandler(this.radioGallande_CheckedChanged);
            // 
            // richTextBox1
            // 
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.TabIndex = 103;
            this.richTextBox1.Location = new System.Drawing.Point(135, 6);
            this.richTextBox1.Size = new System.Drawing.Size(750, 570);
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            // 
            // lblASPEKT
            // 
            this.lblASPEKT.Name = "lblASPEKT";
            this.lblASPEKT.TabIndex = 104;
            this.lblASPEKT.AutoSize = true;
            this.lblASPEKT.Text = "";
            this.lblASPEKT.Location = new System.Drawing.Point(10, 158);
            this.lblASPEKT.Size = new System.Drawing.Size(100, 13);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripMenuItem3,
            this.toolStripSeparator1,
            this.editSelectedDrawingsDataToolStripMenuItem,
            this.renameSelectedDrawingToolStripMenuItem,
            this.saveAsDwgToolStripMenuItem,
            this.selectAllToolStripMenuItem,
            this.toolStripSeparator2,
            this.syncFromDatabaseToolStripMenuItem,
            this.syncDbFromDwgtoolStripMenuItem1,
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.kontrolleradbMenuItem,
            this.skapaProvningsprotoollToolStripMenuItem,
            this.toolStripSeparator3,
            this.viewDetailsToolStripMenuItem,
            this.saveColumnDisplayToolStripMenuItem,
            this.restoreColumnDisplayToolStripMenuItem,
            this.raderaVisningslageToolStripMenuItem,
            this.saveFilterToolStripMenuItem,
            this.restoreFilterToolStripMenuItem,
            this.raderaFilterToolStripMenuItem,
            this.toolStripSeparator4,
            this.add2WorkSetToolStripMenuItem,
            this.removeFromWorkSetToolStripMenuItem,
            this.showWorkSetToolStripMenuItem,
            this.deleteWorkSetToolStripMenuItem,
            this.toolStripSeparator5,
            this.add2ActivelistToolStripMenuItem,
            this.removeFromActivelistToolStripMenuItem,
            this.showActiveFileListtoolStripMenuItem,
            this.showAllFileListtoolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(240, 600);
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Text = "Öppna";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Text = "Radera fil(er)";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // viewDetailsToolStripMenuItem
            // 
            this.viewDetailsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewDetailsAllRowToolStripMenuItem,
            this.toolexportactivecolumns});
            this.viewDetailsToolStripMenuItem.Name = "viewDetailsToolStripMenuItem";
            this.viewDetailsToolStripMenuItem.Text = "Exportera till Excel";
            // 
            // groupnummer
            // 
            this.groupnummer.Controls.Add(this.label36);
            this.groupnummer.Controls.Add(this.TLENDNINGNUMMER);
            this.groupnummer.Name = "groupnummer";
            this.groupnummer.TabIndex = 105;
            this.groupnummer.Text = "Ledningsnummer";
            this.groupnummer.Location = new System.Drawing.Point(6, 180);
            this.groupnummer.Size = new System.Drawing.Size(415, 52);
            // 
            // TLENDNINGNUMMER
            // 
            this.TLENDNINGNUMMER.Name = "TLENDNINGNUMMER";
            this.TLENDNINGNUMMER.TabIndex = 106;
            this.TLENDNINGNUMMER.Location = new System.Drawing.Point(166, 20);
            this.TLENDNINGNUMMER.Size = new System.Drawing.Size(100, 20);
            this.TLENDNINGNUMMER.TextChanged += new System.EventHandler(this.TLENDNINGNUMMER_TextChanged);
            // 
            // label36
            // 
            this.label36.Name = "label36";
            this.label36.TabIndex = 107;
            this.label36.AutoSize = true;
            this.label36.Text = "Ledningsnummer";
            this.label36.Location = new System.Drawing.Point(10, 23);
            this.label36.Size = new System.Drawing.Size(150, 13);
            // 
            // grouptext
            // 
            this.grouptext.Controls.Add(this.label1);
            this.grouptext.Controls.Add(this.TTEXTSTYLE);
            this.grouptext.Controls.Add(this.label2);
            this.grouptext.Controls.Add(this.TTEXTHOJD);
            this.grouptext.Controls.Add(this.label35);
            this.grouptext.Name = "grouptext";
            this.grouptext.TabIndex = 108;
            this.grouptext.Text = "Text";
            this.grouptext.Location = new System.Drawing.Point(6, 321);
            this.grouptext.Size = new System.Drawing.Size(415, 79);
            this.grouptext.Visible = false;
            // 
            // label1
            // 
            this.label1.Name = "label1";
            this.label1.TabIndex = 109;
            this.label1.AutoSize = true;
            this.label1.Text = "Textstil";
            this.label1.Location = new System.Drawing.Point(10, 23);
            this.label1.Size = new System.Drawing.Size(120, 13);
            // 
            // TTEXTSTYLE
            // 
            this.TTEXTSTYLE.Name = "TTEXTSTYLE";
            this.TTEXTSTYLE.TabIndex = 110;
            this.TTEXTSTYLE.Location = new System.Drawing.Point(136, 20);
            this.TTEXTSTYLE.Size = new System.Drawing.Size(150, 21);
            // 
            // label2
            // 
            this.label2.Name = "label2";
            this.label2.TabIndex = 111;
            this.label2.AutoSize = true;
            this.label2.Text = "Texthöjd";
            this.label2.Location = new System.Drawing.Point(10, 50);
            this.label2.Size = new System.Drawing.Size(120, 13);
            // 
            // TTEXTHOJD
            // 
            this.TTEXTHOJD.Name = "TTEXTHOJD";
            this.TTEXTHOJD.TabIndex = 112;
            this.TTEXTHOJD.Location = new System.Drawing.Point(136, 47);
            this.TTEXTHOJD.Size = new System.Drawing.Size(150, 21);
            this.TTEXTHOJD.Items.AddRange(new object[] {"Texthöjd 1,8 mm", "Texthöjd 2,5 mm", "Texthöjd 3,0 mm", "Texthöjd 3,5 mm", "Texthöjd 5,0 mm", "Texthöjd 7,0 mm", "Texthöjd 10,0 mm"});
            // 
            // label35
            // 
            this.label35.Name = "label35";
            this.label35.TabIndex = 113;
            this.label35.AutoSize = true;
            this.label35.Text = "";
            this.label35.Location = new System.Drawing.Point(292, 50);
            this.label35.Size = new System.Drawing.Size(10, 13);
            // 
            // btnBrand
            // 
            this.btnBrand.Name = "btnBrand";
            this.btnBrand.TabIndex = 114;
            this.btnBrand.Text = "Brand";
            this.btnBrand.Location = new System.Drawing.Point(6, 96);
            this.btnBrand.Size = new System.Drawing.Size(130, 25);
            this.btnBrand.Click += new System.EventHandler(this.btnBrand_Click);
            // 
            // btnSakerhet
            // 
            this.btnSakerhet.Name = "btnSakerhet";
            this.btnSakerhet.TabIndex = 115;
            this.btnSakerhet.Text = "Säkerhet";
            this.btnSakerhet.Location = new System.Drawing.Point(6, 66);
            this.btnSakerhet.Size = new System.Drawing.Size(130, 25);
            this.btnSakerhet.Click += new System.EventHandler(this.btnSakerhet_Click);
            // 
            // btnData
            // 
            this.btnData.Name = "btnData";
            this.btnData.TabIndex = 116;
            this.btnData.Text = "Data";
            this.btnData.Location = new System.Drawing.Point(6, 36);
            this.btnData.Size = new System.Drawing.Size(130, 25);
            this.btnData.Click += new System.EventHandler(this.btnData_Click);
            // 
            // btnTele
            // 
            this.btnTele.Name = "btnTele";
            this.btnTele.TabIndex = 117;
            this.btnTele.Text = "Tele";
            this.btnTele.Location = new System.Drawing.Point(6, 6);
            this.btnTele.Size = new System.Drawing.Size(130, 25);
            this.btnTele.Click += new System.EventHandler(this.btnTele_Click);
            // 
            // INNH5
            // 
            this.INNH5.Name = "INNH5";
            this.INNH5.TabIndex = 118;
            this.INNH5.Location = new System.Drawing.Point(116, 236);
            this.INNH5.Size = new System.Drawing.Size(300, 20);
            // 
            // Label25
            // 
            this.Label25.Name = "Label25";
            this.Label25.TabIndex = 119;
            this.Label25.AutoSize = true;
            this.Label25.Text = "Innehåll 5";
            this.Label25.Location = new System.Drawing.Point(10, 239);
            this.Label25.Size = new System.Drawing.Size(100, 13);
            // 
            // INNH4
            // 
            this.INNH4.Name = "INNH4";
            this.INNH4.TabIndex = 120;
            this.INNH4.Location = new System.Drawing.Point(116, 209);
            this.INNH4.Size = new System.Drawing.Size(300, 20);
            // 
            // Label26
            // 
            this.Label26.Name = "Label26";
            this.Label26.TabIndex = 121;
            this.Label26.AutoSize = true;
            this.Label26.Text = "Innehåll 4";
            this.Label26.Location = new System.Drawing.Point(10, 212);
            this.Label26.Size = new System.Drawing.Size(100, 13);
            // 
            // INNH3
            // 
            this.INNH3.Name = "INNH3";
            this.INNH3.TabIndex = 122;
            this.INNH3.Location = new System.Drawing.Point(116, 182);
            this.INNH3.Size = new System.Drawing.Size(300, 20);
            // 
            // Label27
            // 
            this.Label27.Name = "Label27";
            this.Label27.TabIndex = 123;
            this.Label27.AutoSize = true;
            this.Label27.Text = "Innehåll 3";
            this.Label27.Location = new System.Drawing.Point(10, 185);
            this.Label27.Size = new System.Drawing.Size(100, 13);
            // 
            // INNH2
            // 
            this.INNH2.Name = "INNH2";
            this.INNH2.TabIndex = 124;
            this.INNH2.Location = new System.Drawing.Point(116, 155);
            this.INNH2.Size = new System.Drawing.Size(300, 20);
            // 
            // Label28
            // 
            this.Label28.Name = "Label28";
            this.Label28.TabIndex = 125;
            this.Label28.AutoSize = true;
            this.Label28.Text = "Innehåll 2";
            this.Label28.Location = new System.Drawing.Point(10, 158);
            this.Label28.Size = new System.Drawing.Size(100, 13);
            // 
            // INNH1
            // 
            this.INNH1.Name = "INNH1";
            this.INNH1.TabIndex = 126;
            this.INNH1.Location = new System.Drawing.Point(116, 128);
            this.INNH1.Size = new System.Drawing.Size(300, 20);
            // 
            // Label29
            // 
            this.Label29.Name = "Label29";
            this.Label29.TabIndex = 127;
            this.Label29.AutoSize = true;
            this.Label29.Text = "Innehåll 1";
            this.Label29.Location = new System.Drawing.Point(10, 131);
            this.Label29.Size = new System.Drawing.Size(100, 13);
            // 
            // DOKBET1
            // 
            this.DOKBET1.Name = "DOKBET1";
            this.DOKBET1.TabIndex = 128;
            this.DOKBET1.Location = new System.Drawing.Point(116, 101);
            this.DOKBET1.Size = new System.Drawing.Size(300, 20);
            // 
            // label18
            // 
            this.label18.Name = "label18";
            this.label18.TabIndex = 129;
            this.label18.AutoSize = true;
            this.label18.Text = "Dokumentbeteckning";
            this.label18.Location = new System.Drawing.Point(10, 104);
            this.label18.Size = new System.Drawing.Size(100, 13);
            // 
            // OBJEKT2
            // 
            this.OBJEKT2.Name = "OBJEKT2";
            this.OBJEKT2.TabIndex = 130;
            this.OBJEKT2.Location = new System.Drawing.Point(116, 74);
            this.OBJEKT2.Size = new System.Drawing.Size(300, 20);
            // 
            // label37
            // 
            this.label37.Name = "label37";
            this.label37.TabIndex = 131;
            this.label37.AutoSize = true;
            this.label37.Text = "Objekt 2";
            this.label37.Location = new System.Drawing.Point(10, 77);
            this.label37.Size = new System.Drawing.Size(100, 13);
            // 
            // OBJEKT1
            // 
            this.OBJEKT1.Name = "OBJEKT1";
            this.OBJEKT1.TabIndex = 132;
            this.OBJEKT1.Location = new System.Drawing.Point(116, 47);
            this.OBJEKT1.Size = new System.Drawing.Size(300, 20);
            // 
            // label38
            // 
            this.label38.Name = "label38";
            this.label38.TabIndex = 133;
            this.label38.AutoSize = true;
            this.label38.Text = "Objekt 1";
            this.label38.Location = new System.Drawing.Point(10, 50);
            this.label38.Size = new System.Drawing.Size(100, 13);
            // 
            // BLANKETTYP
            // 
            this.BLANKETTYP.Name = "BLANKETTYP";
            this.BLANKETTYP.TabIndex = 134;
            this.BLANKETTYP.Location = new System.Drawing.Point(116, 20);
            this.BLANKETTYP.Size = new System.Drawing.Size(300, 20);
            // 
            // label43
            // 
            this.label43.Name = "label43";
            this.label43.TabIndex = 135;
            this.label43.AutoSize = true;
            this.label43.Text = "Blankettyp";
            this.label43.Location = new System.Drawing.Point(10, 23);
            this.label43.Size = new System.Drawing.Size(100, 13);
            // 
            // viewDetailsAllRowToolStripMenuItem
            // 
            this.viewDetailsAllRowToolStripMenuItem.Name = "viewDetailsAllRowToolStripMenuItem";
            this.viewDetailsAllRowToolStripMenuItem.Text = "Alla kolumner";
            this.viewDetailsAllRowToolStripMenuItem.Click += new System.EventHandler(this.viewDetailsAllRowToolStripMenuItem_Click);
            // 
            // syncFromDatabaseToolStripMenuItem
            // 
            this.syncFromDatabaseToolStripMenuItem.Name = "syncFromDatabaseToolStripMenuItem";
            this.syncFromDatabaseToolStripMenuItem.Text = "Synka ritningar från databas";
            this.syncFromDatabaseToolStripMenuItem.Click += new System.EventHandler(this.syncFromDatabaseToolStripMenuItem_Click);
            // 
            // saveAsDwgToolStripMenuItem
            // 
            this.saveAsDwgToolStripMenuItem.Name = "saveAsDwgToolStripMenuItem";
            this.saveAsDwgToolStripMenuItem.Text = "Spara som";
            this.saveAsDwgToolStripMenuItem.Click += new System.EventHandler(this.saveAsDwgToolStripMenuItem_Click);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.Text = "Markera alla";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // btnResetLayerSettings
            // 
            this.btnResetLayerSettings.Name = "btnResetLayerSettings";
            this.btnResetLayerSettings.TabIndex = 136;
            this.btnResetLayerSettings.Text = "Standard";
            this.btnResetLayerSettings.Location = new System.Drawing.Point(6, 290);
            this.btnResetLayerSettings.Size = new System.Drawing.Size(130, 25);
            this.btnResetLayerSettings.Click += new System.EventHandler(this.btnResetLayerSettings_Click);
            // 
            // btnSaveLayerSettings
            // 
            this.btnSaveLayerSettings.Name = "btnSaveLayerSettings";
            this.btnSaveLayerSettings.TabIndex = 137;
            this.btnSaveLayerSettings.Text = "Exportera";
            this.btnSaveLayerSettings.Location = new System.Drawing.Point(6, 260);
            this.btnSaveLayerSettings.Size = new System.Drawing.Size(130, 25);
            this.btnSaveLayerSettings.Click += new System.EventHandler(this.btnSaveLayerSettings_Click);
            // 
            // btnImportLayerSettings
            // 
            this.btnImportLayerSettings.Name = "btnImportLayerSettings";
            this.btnImportLayerSettings.TabIndex = 138;
            this.btnImportLayerSettings.Text = "Importera";
            this.btnImportLayerSettings.Location = new System.Drawing.Point(6, 230);
            this.btnImportLayerSettings.Size = new System.Drawing.Size(130, 25);
            this.btnImportLayerSettings.Click += new System.EventHandler(this.btnImportLayerSettings_Click);
            // 
            // attributes
            // 
            this.attributes.Controls.Add(this.kommandorad);
            this.attributes.Controls.Add(this.dialogruta);
            this.attributes.Controls.Add(this.avstang);
            this.attributes.Name = "attributes";
            this.attributes.TabIndex = 139;
            this.attributes.Text = "Attribut";
            this.attributes.Location = new System.Drawing.Point(430, 6);
            this.attributes.Size = new System.Drawing.Size(440, 52);
            // 
            // avstang
            // 
            this.avstang.Name = "avstang";
            this.avstang.TabIndex = 140;
            this.avstang.Text = "Avstängd";
            this.avstang.Location = new System.Drawing.Point(282, 20);
            this.avstang.Size = new System.Drawing.Size(130, 17);
            // 
            // dialogruta
            // 
            this.dialogruta.Name = "dialogruta";
            this.dialogruta.TabIndex = 141;
            this.dialogruta.Text = "Dialogruta";
            this.dialogruta.Location = new System.Drawing.Point(146, 20);
            this.dialogruta.Size = new System.Drawing.Size(130, 17);
            // 
            // kommandorad
            // 
            this.kommandorad.Name = "kommandorad";
            this.kommandorad.TabIndex = 142;
            this.kommandorad.Text = "Kommandorad";
            this.kommandorad.Location = new System.Drawing.Point(10, 20);
            this.kommandorad.Size = new System.Drawing.Size(130, 17);
            // 
            // groupscf
            // 
            this.groupscf.Controls.Add(this.label47);
            this.groupscf.Controls.Add(this.TLTSCALEFACTOROLD);
            this.groupscf.Controls.Add(this.lblLTSQuestion);
            this.groupscf.Controls.Add(this.TLTSCALEFACTOR);
            this.groupscf.Controls.Add(this.label48);
            this.groupscf.Controls.Add(this.TSCALEFACTOROLD);
            this.groupscf.Controls.Add(this.lblSFQuestion);
            this.groupscf.Controls.Add(this.TSCALEFACTOR);
            this.groupscf.Name = "groupscf";
            this.groupscf.TabIndex = 143;
            this.groupscf.Text = "Skalfaktorer";
            this.groupscf.Location = new System.Drawing.Point(6, 237);
            this.groupscf.Size = new System.Drawing.Size(415, 79);
            // 
            // TLTSCALEFACTOR
            // 
            this.TLTSCALEFACTOR.Name = "TLTSCALEFACTOR";
            this.TLTSCALEFACTOR.TabIndex = 144;
            this.TLTSCALEFACTOR.Location = new System.Drawing.Point(288, 20);
            this.TLTSCALEFACTOR.Size = new System.Drawing.Size(80, 20);
            this.TLTSCALEFACTOR.TextChanged += new System.EventHandler(this.TLTSCALEFACTOR_TextChanged);
            // 
            // TSCALEFACTOR
            // 
            this.TSCALEFACTOR.Name = "TSCALEFACTOR";
            this.TSCALEFACTOR.TabIndex = 145;
            this.TSCALEFACTOR.Location = new System.Drawing.Point(288, 47);
            this.TSCALEFACTOR.Size = new System.Drawing.Size(80, 20);
            this.TSCALEFACTOR.TextChanged += new System.EventHandler(this.TSCALEFACTOR_TextChanged);
            // 
            // label47
            // 
            this.label47.Name = "label47";
            this.label47.TabIndex = 146;
            this.label47.AutoSize = true;
            this.label47.Text = "Linjetypskala";
            this.label47.Location = new System.Drawing.Point(10, 23);
            this.label47.Size = new System.Drawing.Size(120, 13);
            // 
            // label48
            // 
            this.label48.Name = "label48";
            this.label48.TabIndex = 147;
            this.label48.AutoSize = true;
            this.label48.Text = "Överordnad skalfaktor";
            this.label48.Location = new System.Drawing.Point(10, 50);
            this.label48.Size = new System.Drawing.Size(120, 13);
            // 
            // btnClearProject
            // 
            this.btnClearProject.Name = "btnClearProject";
            this.btnClearProject.TabIndex = 148;
            this.btnClearProject.Text = "Rensa projekt";
            this.btnClearProject.Location = new System.Drawing.Point(222, 101);
            this.btnClearProject.Size = new System.Drawing.Size(100, 23);
            this.btnClearProject.Click += new System.EventHandler(this.btnClearProject_Click);
            // 
            // editSelectedDrawingsDataToolStripMenuItem
            // 
            this.editSelectedDrawingsDataToolStripMenuItem.Name = "editSelectedDrawingsDataToolStripMenuItem";
            this.editSelectedDrawingsDataToolStripMenuItem.Text = "Redigera ritningsdata";
            this.editSelectedDrawingsDataToolStripMenuItem.Click += new System.EventHandler(this.editSelectedDrawingsDataToolStripMenuItem_Click);
            // 
            // renameSelectedDrawingToolStripMenuItem
            // 
            this.renameSelectedDrawingToolStripMenuItem.Name = "renameSelectedDrawingToolStripMenuItem";
            this.renameSelectedDrawingToolStripMenuItem.Text = "Byt namn";
            this.renameSelectedDrawingToolStripMenuItem.Click += new System.EventHandler(this.renameSelectedDrawingToolStripMenuItem_Click);
            // 
            // syncDbFromDwgtoolStripMenuItem1
            // 
            this.syncDbFromDwgtoolStripMenuItem1.Name = "syncDbFromDwgtoolStripMenuItem1";
            this.syncDbFromDwgtoolStripMenuItem1.Text = "Synka databas från ritningar";
            this.syncDbFromDwgtoolStripMenuItem1.Click += new System.EventHandler(this.syncDbFromDwgtoolStripMenuItem1_Click);
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.TabIndex = 149;
            this.btnSaveAs.Text = "Spara som";
            this.btnSaveAs.Location = new System.Drawing.Point(116, 101);
            this.btnSaveAs.Size = new System.Drawing.Size(100, 23);
            this.btnSaveAs.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // chkFridokumentbeteckning
            // 
            this.chkFridokumentbeteckning.Name = "chkFridokumentbeteckning";
            this.chkFridokumentbeteckning.TabIndex = 150;
            this.chkFridokumentbeteckning.Text = "Fri dokumentbeteckning";
            this.chkFridokumentbeteckning.Location = new System.Drawing.Point(10, 209);
            this.chkFridokumentbeteckning.Size = new System.Drawing.Size(110, 17);
            this.chkFridokumentbeteckning.CheckedChanged += new System.EventHandler(this.chkFridokumentbeteckning_CheckedChanged);
            // 
            // lblDokumentbeteckningnew
            // 
            this.lblDokumentbeteckningnew.Name = "lblDokumentbeteckningnew";
            this.lblDokumentbeteckningnew.TabIndex = 151;
            this.lblDokumentbeteckningnew.Location = new System.Drawing.Point(126, 209);
            this.lblDokumentbeteckningnew.Size = new System.Drawing.Size(300, 20);
            this.lblDokumentbeteckningnew.EnabledChanged += new System.EventHandler(this.lblDokumentbeteckningnew_EnabledChanged);
            this.lblDokumentbeteckningnew.TextChanged += new System.EventHandler(this.lblDokumentbeteckningnew_TextChanged);
            // 
            // SYMBOLTYPE
            // 
            this.SYMBOLTYPE.Controls.Add(this.radioSwelamNYA);
            this.SYMBOLTYPE.Controls.Add(this.radioSwelamGamla);
            this.SYMBOLTYPE.Name = "SYMBOLTYPE";
            this.SYMBOLTYPE.TabIndex = 152;
            this.SYMBOLTYPE.Text = "Symboler";
            this.SYMBOLTYPE.Location = new System.Drawing.Point(430, 63);
            this.SYMBOLTYPE.Size = new System.Drawing.Size(440, 52);
            // 
            // radioSwelamGamla
            // 
            this.radioSwelamGamla.Name = "radioSwelamGamla";
            this.radioSwelamGamla.TabIndex = 153;
            this.radioSwelamGamla.Text = "Swelam gamla";
            this.radioSwelamGamla.Location = new System.Drawing.Point(146, 20);
            this.radioSwelamGamla.Size = new System.Drawing.Size(130, 17);
            // 
            // radioSwelamNYA
            // 
            this.radioSwelamNYA.Name = "radioSwelamNYA";
            this.radioSwelamNYA.TabIndex = 154;
            this.radioSwelamNYA.Text = "Swelam nya";
            this.radioSwelamNYA.Location = new System.Drawing.Point(10, 20);
            this.radioSwelamNYA.Size = new System.Drawing.Size(130, 17);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Text = "Importera ritningar";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // filtercolumnlist
            // 
            this.filtercolumnlist.Name = "filtercolumnlist";
            this.filtercolumnlist.TabIndex = 155;
            this.filtercolumnlist.Location = new System.Drawing.Point(76, 20);
            this.filtercolumnlist.Size = new System.Drawing.Size(180, 21);
            this.filtercolumnlist.SelectedIndexChanged += new System.EventHandler(this.filtercolumnlist_SelectedIndexChanged);
            this.filtercolumnlist.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // filtervalue
            // 
            this.filtervalue.Name = "filtervalue";
            this.filtervalue.TabIndex = 156;
            this.filtervalue.Location = new System.Drawing.Point(298, 20);
            this.filtervalue.Size = new System.Drawing.Size(200, 20);
            this.filtervalue.KeyUp += new System.Windows.Forms.KeyEventHandler(this.filtervalue_KeyUp);
            // 
            // label50
            // 
            this.label50.Name = "label50";
            this.label50.TabIndex = 157;
            this.label50.AutoSize = true;
            this.label50.Text = "Sök";
            this.label50.Location = new System.Drawing.Point(262, 23);
            this.label50.Size = new System.Drawing.Size(30, 13);
            // 
            // btnSearch
            // 
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.TabIndex = 158;
            this.btnSearch.Text = "Sök";
            this.btnSearch.Location = new System.Drawing.Point(726, 20);
            this.btnSearch.Size = new System.Drawing.Size(80, 23);
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkFilter);
            this.groupBox1.Controls.Add(this.filtercolumnlist);
            this.groupBox1.Controls.Add(this.label50);
            this.groupBox1.Controls.Add(this.filtervalue);
            this.groupBox1.Controls.Add(this.dateTimePicker1);
            this.groupBox1.Controls.Add(this.chkRegex);
            this.groupBox1.Controls.Add(this.btnSearch);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabIndex = 159;
            this.groupBox1.Text = "Filter";
            this.groupBox1.Location = new System.Drawing.Point(6, 6);
            this.groupBox1.Size = new System.Drawing.Size(880, 52);
            // 
            // chkFilter
            // 
            this.chkFilter.Name = "chkFilter";
            this.chkFilter.TabIndex = 160;
            this.chkFilter.Text = "Filter";
            this.chkFilter.Location = new System.Drawing.Point(10, 20);
            this.chkFilter.Size = new System.Drawing.Size(60, 17);
            this.chkFilter.CheckedChanged += new System.EventHandler(this.chkFilter_CheckedChanged);
            // 
            // chkRegex
            // 
            this.chkRegex.Name = "chkRegex";
            this.chkRegex.TabIndex = 161;
            this.chkRegex.Text = "Regex";
            this.chkRegex.Location = new System.Drawing.Point(660, 20);
            this.chkRegex.Size = new System.Drawing.Size(60, 17);
            this.chkRegex.CheckedChanged += new System.EventHandler(this.chkRegex_CheckedChanged);
            // 
            // btnMon
            // 
            this.btnMon.Name = "btnMon";
            this.btnMon.TabIndex = 162;
            this.btnMon.Text = "Montering";
            this.btnMon.Location = new System.Drawing.Point(6, 126);
            this.btnMon.Size = new System.Drawing.Size(130, 25);
            this.btnMon.Click += new System.EventHandler(this.btnMon_Click);
            // 
            // btnFor
            // 
            this.btnFor.Name = "btnFor";
            this.btnFor.TabIndex = 163;
            this.btnFor.Text = "Förbindningsschema";
            this.btnFor.Location = new System.Drawing.Point(6, 156);
            this.btnFor.Size = new System.Drawing.Size(130, 25);
            this.btnFor.Click += new System.EventHandler(this.btnFor_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Text = "Ändra sökväg";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // label51
            // 
            this.label51.Name = "label51";
            this.label51.TabIndex = 164;
            this.label51.AutoSize = true;
            this.label51.Text = "Forts";
            this.label51.Location = new System.Drawing.Point(334, 131);
            this.label51.Size = new System.Drawing.Size(40, 13);
            // 
            // label49
            // 
            this.label49.Name = "label49";
            this.label49.TabIndex = 165;
            this.label49.AutoSize = true;
            this.label49.Text = "Sida";
            this.label49.Location = new System.Drawing.Point(232, 131);
            this.label49.Size = new System.Drawing.Size(40, 13);
            // 
            // txtForts
            // 
            this.txtForts.Name = "txtForts";
            this.txtForts.TabIndex = 166;
            this.txtForts.Location = new System.Drawing.Point(380, 128);
            this.txtForts.Size = new System.Drawing.Size(50, 20);
            this.txtForts.TextChanged += new System.EventHandler(this.txtForts_TextChanged);
            // 
            // txtSida
            // 
            this.txtSida.Name = "txtSida";
            this.txtSida.TabIndex = 167;
            this.txtSida.Location = new System.Drawing.Point(278, 128);
            this.txtSida.Size = new System.Drawing.Size(50, 20);
            this.txtSida.TextChanged += new System.EventHandler(this.txtSida_TextChanged);
            // 
            // label52
            // 
            this.label52.Name = "label52";
            this.label52.TabIndex = 168;
            this.label52.AutoSize = true;
            this.label52.Text = "";
            this.label52.Location = new System.Drawing.Point(126, 293);
            this.label52.Size = new System.Drawing.Size(10, 13);
            // 
            // teleText1
            // 
            this.teleText1.Name = "teleText1";
            this.teleText1.TabIndex = 169;
            this.teleText1.Location = new System.Drawing.Point(6, 6);
            this.teleText1.Size = new System.Drawing.Size(415, 170);
            // 
            // toolexportactivecolumns
            // 
            this.toolexportactivecolumns.Name = "toolexportactivecolumns";
            this.toolexportactivecolumns.Text = "Visade kolumner";
            this.toolexportactivecolumns.Click += new System.EventHandler(this.toolexportactivecolumns_Click);
            // 
            // saveColumnDisplayToolStripMenuItem
            // 
            this.saveColumnDisplayToolStripMenuItem.Name = "saveColumnDisplayToolStripMenuItem";
            this.saveColumnDisplayToolStripMenuItem.Text = "Spara visningsläge";
            this.saveColumnDisplayToolStripMenuItem.Click += new System.EventHandler(this.saveColumnDisplayToolStripMenuItem_Click);
            // 
            // restoreColumnDisplayToolStripMenuItem
            // 
            this.restoreColumnDisplayToolStripMenuItem.Name = "restoreColumnDisplayToolStripMenuItem";
            this.restoreColumnDisplayToolStripMenuItem.Text = "Visningsläge";
            this.restoreColumnDisplayToolStripMenuItem.Click += new System.EventHandler(this.restoreColumnDisplayToolStripMenuItem_Click);
            // 
            // saveFilterToolStripMenuItem
            // 
            this.saveFilterToolStripMenuItem.Name = "saveFilterToolStripMenuItem";
            this.saveFilterToolStripMenuItem.Text = "Spara filter";
            this.saveFilterToolStripMenuItem.Click += new System.EventHandler(this.saveFilterToolStripMenuItem_Click);
            // 
            // restoreFilterToolStripMenuItem
            // 
            this.restoreFilterToolStripMenuItem.Name = "restoreFilterToolStripMenuItem";
            this.restoreFilterToolStripMenuItem.Text = "Filter";
            this.restoreFilterToolStripMenuItem.Click += new System.EventHandler(this.restoreFilterToolStripMenuItem_Click);
            // 
            // raderaFilterToolStripMenuItem
            // 
            this.raderaFilterToolStripMenuItem.Name = "raderaFilterToolStripMenuItem";
            this.raderaFilterToolStripMenuItem.Text = "Radera filter";
            this.raderaFilterToolStripMenuItem.Click += new System.EventHandler(this.raderaFilterToolStripMenuItem_Click);
            // 
            // Kopplasidamedfilnamn
            // 
            this.Kopplasidamedfilnamn.Name = "Kopplasidamedfilnamn";
            this.Kopplasidamedfilnamn.TabIndex = 170;
            this.Kopplasidamedfilnamn.Text = "Koppla sida med filnamn";
            this.Kopplasidamedfilnamn.Location = new System.Drawing.Point(10, 236);
            this.Kopplasidamedfilnamn.Size = new System.Drawing.Size(200, 17);
            this.Kopplasidamedfilnamn.CheckedChanged += new System.EventHandler(this.Kopplasidamedfilnamn_CheckedChanged);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // logodata
            // 
            this.logodata.Controls.Add(this.chklogga);
            this.logodata.Controls.Add(this.LogoFileName);
            this.logodata.Controls.Add(this.BrowseLogo);
            this.logodata.Controls.Add(this.label53);
            this.logodata.Name = "logodata";
            this.logodata.TabIndex = 171;
            this.logodata.Text = "Logga";
            this.logodata.Location = new System.Drawing.Point(6, 258);
            this.logodata.Size = new System.Drawing.Size(430, 79);
            // 
            // chklogga
            // 
            this.chklogga.Name = "chklogga";
            this.chklogga.TabIndex = 172;
            this.chklogga.Text = "Använd logga";
            this.chklogga.Location = new System.Drawing.Point(10, 20);
            this.chklogga.Size = new System.Drawing.Size(110, 17);
            this.chklogga.CheckedChanged += new System.EventHandler(this.chklogga_CheckedChanged);
            // 
            // BrowseLogo
            // 
            this.BrowseLogo.Name = "BrowseLogo";
            this.BrowseLogo.TabIndex = 173;
            this.BrowseLogo.Text = "...";
            this.BrowseLogo.Location = new System.Drawing.Point(332, 20);
            this.BrowseLogo.Size = new System.Drawing.Size(90, 23);
            this.BrowseLogo.Click += new System.EventHandler(this.BrowseLogo_Click);
            // 
            // LogoFileName
            // 
            this.LogoFileName.Name = "LogoFileName";
            this.LogoFileName.TabIndex = 174;
            this.LogoFileName.Location = new System.Drawing.Point(126, 20);
            this.LogoFileName.Size = new System.Drawing.Size(200, 20);
            // 
            // label53
            // 
            this.label53.Name = "label53";
            this.label53.TabIndex = 175;
            this.label53.AutoSize = true;
            this.label53.Text = "Loggans ritningsfil";
            this.label53.Location = new System.Drawing.Point(10, 50);
            this.label53.Size = new System.Drawing.Size(200, 13);
            // 
            // raderaVisningslageToolStripMenuItem
            // 
            this.raderaVisningslageToolStripMenuItem.Name = "raderaVisningslageToolStripMenuItem";
            this.raderaVisningslageToolStripMenuItem.Text = "Radera visningsläge";
            this.raderaVisningslageToolStripMenuItem.Click += new System.EventHandler(this.raderaVisningslageToolStripMenuItem_Click);
            // 
            // skapaProvningsprotoollToolStripMenuItem
            // 
            this.skapaProvningsprotoollToolStripMenuItem.Name = "skapaProvningsprotoollToolStripMenuItem";
            this.skapaProvningsprotoollToolStripMenuItem.Text = "Skapa provningsprotokoll";
            this.skapaProvningsprotoollToolStripMenuItem.Click += new System.EventHandler(this.skapaProvningsprotoollToolStripMenuItem_Click);
            // 
            // txtPROVP
            // 
            this.txtPROVP.Name = "txtPROVP";
            this.txtPROVP.TabIndex = 176;
            this.txtPROVP.Location = new System.Drawing.Point(116, 479);
            this.txtPROVP.Size = new System.Drawing.Size(100, 20);
            this.txtPROVP.Visible = false;
            // 
            // label55
            // 
            this.label55.Name = "label55";
            this.label55.TabIndex = 177;
            this.label55.AutoSize = true;
            this.label55.Text = "(tillägg till filnamn)";
            this.label55.Location = new System.Drawing.Point(222, 482);
            this.label55.Size = new System.Drawing.Size(150, 13);
            this.label55.Visible = false;
            // 
            // label54
            // 
            this.label54.Name = "label54";
            this.label54.TabIndex = 178;
            this.label54.AutoSize = true;
            this.label54.Text = "Provningsprotokoll";
            this.label54.Location = new System.Drawing.Point(10, 482);
            this.label54.Size = new System.Drawing.Size(100, 13);
            this.label54.Visible = false;
            // 
            // DOKBET2
            // 
            this.DOKBET2.Name = "DOKBET2";
            this.DOKBET2.TabIndex = 179;
            this.DOKBET2.Location = new System.Drawing.Point(116, 209);
            this.DOKBET2.Size = new System.Drawing.Size(300, 20);
            this.DOKBET2.TextChanged += new System.EventHandler(this.DOKBET2_TextChanged);
            // 
            // Label5
            // 
            this.Label5.Name = "Label5";
            this.Label5.TabIndex = 180;
            this.Label5.AutoSize = true;
            this.Label5.Text = "Dokumentbeteckning 2";
            this.Label5.Location = new System.Drawing.Point(10, 212);
            this.Label5.Size = new System.Drawing.Size(100, 13);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Text = "Ta bort från listan";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // kontrolleradbMenuItem
            // 
            this.kontrolleradbMenuItem.Name = "kontrolleradbMenuItem";
            this.kontrolleradbMenuItem.Text = "Kontrollera filer";
            this.kontrolleradbMenuItem.Click += new System.EventHandler(this.kontrolleradbMenuItem_Click);
            this.kontrolleradbMenuItem.CheckOnClick = false;
            // 
            // RevDate
            // 
            this.RevDate.Name = "RevDate";
            this.RevDate.TabIndex = 181;
            this.RevDate.Location = new System.Drawing.Point(10, 290);
            this.RevDate.Size = new System.Drawing.Size(100, 20);
            // 
            // label56
            // 
            this.label56.Name = "label56";
            this.label56.TabIndex = 182;
            this.label56.AutoSize = true;
            this.label56.Text = "Rev datum";
            this.label56.Location = new System.Drawing.Point(334, 266);
            this.label56.Size = new System.Drawing.Size(50, 13);
            // 
            // klasstabControl
            // 
            this.klasstabControl.Controls.Add(this.tabPage14);
            this.klasstabControl.Controls.Add(this.tabPage15);
            this.klasstabControl.Controls.Add(this.tabPage16);
            this.klasstabControl.Controls.Add(this.tabPage17);
            this.klasstabControl.Controls.Add(this.tabPage18);
            this.klasstabControl.Controls.Add(this.tabPage19);
            this.klasstabControl.Controls.Add(this.tabPage4);
            this.klasstabControl.Controls.Add(this.tabPage8);
            this.klasstabControl.Controls.Add(this.tabPage9);
            this.klasstabControl.Controls.Add(this.tabPage10);
            this.klasstabControl.Controls.Add(this.tabPage11);
            this.klasstabControl.Name = "klasstabControl";
            this.klasstabControl.TabIndex = 183;
            this.klasstabControl.Location = new System.Drawing.Point(145, 6);
            this.klasstabControl.Size = new System.Drawing.Size(570, 470);
            this.klasstabControl.SelectedIndexChanged += new System.EventHandler(this.klasstabControl_SelectedIndexChanged);
            this.klasstabControl.Deselected += new System.Windows.Forms.TabControlEventHandler(this.klasstabControl_Deselected);
            // 
            // tabPage14
            // 
            this.tabPage14.Controls.Add(this.monter1);
            this.tabPage14.Controls.Add(this.fSchema1);
            this.tabPage14.Controls.Add(this.kraft1);
            this.tabPage14.Controls.Add(this.lData1);
            this.tabPage14.Controls.Add(this.brand1);
            this.tabPage14.Controls.Add(this.tele1);
            this.tabPage14.Controls.Add(this.sakerhet1);
            this.tabPage14.Name = "tabPage14";
            this.tabPage14.TabIndex = 184;
            this.tabPage14.Text = "Lagernamn";
            this.tabPage14.UseVisualStyleBackColor = true;
            this.tabPage14.AutoScroll = true;
            // 
            // monter1
            // 
            this.monter1.Name = "monter1";
            this.monter1.TabIndex = 185;
            this.monter1.Location = new System.Drawing.Point(3, 3);
            // 
            // fSchema1
            // 
            this.fSchema1.Name = "fSchema1";
            this.fSchema1.TabIndex = 186;
            this.fSchema1.Location = new System.Drawing.Point(3, 3);
            // 
            // lData1
            // 
            this.lData1.Name = "lData1";
            this.lData1.TabIndex = 187;
            this.lData1.Location = new System.Drawing.Point(3, 3);
            // 
            // brand1
            // 
            this.brand1.Name = "brand1";
            this.brand1.TabIndex = 188;
            this.brand1.Location = new System.Drawing.Point(3, 3);
            // 
            // tele1
            // 
            this.tele1.Name = "tele1";
            this.tele1.TabIndex = 189;
            this.tele1.Location = new System.Drawing.Point(3, 3);
            // 
            // sakerhet1
            // 
            this.sakerhet1.Name = "sakerhet1";
            this.sakerhet1.TabIndex = 190;
            this.sakerhet1.Location = new System.Drawing.Point(3, 3);
            // 
            // tabPage15
            // 
            this.tabPage15.Controls.Add(this.systemSettings1);
            this.tabPage15.Name = "tabPage15";
            this.tabPage15.TabIndex = 191;
            this.tabPage15.Text = "1";
            this.tabPage15.UseVisualStyleBackColor = true;
            // 
            // systemSettings1
            // 
            this.systemSettings1.Name = "systemSettings1";
            this.systemSettings1.TabIndex = 192;
            this.systemSettings1.Location = new System.Drawing.Point(3, 3);
            this.systemSettings1.Size = new System.Drawing.Size(390, 340);
            // 
            // tabPage16
            // 
            this.tabPage16.Controls.Add(this.systemSettings2);
            this.tabPage16.Name = "tabPage16";
            this.tabPage16.TabIndex = 193;
            this.tabPage16.Text = "2";
            this.tabPage16.UseVisualStyleBackColor = true;
            // 
            // systemSettings2
            // 
            this.systemSettings2.Name = "systemSettings2";
            this.systemSettings2.TabIndex = 194;
            this.systemSettings2.Location = new System.Drawing.Point(3, 3);
            this.systemSettings2.Size = new System.Drawing.Size(390, 340);
            // 
            // tabPage17
            // 
            this.tabPage17.Controls.Add(this.systemSettings3);
            this.tabPage17.Name = "tabPage17";
            this.tabPage17.TabIndex = 195;
            this.tabPage17.Text = "3";
            this.tabPage17.UseVisualStyleBackColor = true;
            // 
            // systemSettings3
            // 
            this.systemSettings3.Name = "systemSettings3";
            this.systemSettings3.TabIndex = 196;
            this.systemSettings3.Location = new System.Drawing.Point(3, 3);
            this.systemSettings3.Size = new System.Drawing.Size(390, 340);
            // 
            // tabPage18
            // 
            this.tabPage18.Controls.Add(this.systemSettings4);
            this.tabPage18.Name = "tabPage18";
            this.tabPage18.TabIndex = 197;
            this.tabPage18.Text = "4";
            this.tabPage18.UseVisualStyleBackColor = true;
            // 
            // systemSettings4
            // 
            this.systemSettings4.Name = "systemSettings4";
            this.systemSettings4.TabIndex = 198;
            this.systemSettings4.Location = new System.Drawing.Point(3, 3);
            this.systemSettings4.Size = new System.Drawing.Size(390, 340);
            // 
            // tabPage19
            // 
            this.tabPage19.Controls.Add(this.systemSettings5);
            this.tabPage19.Name = "tabPage19";
            this.tabPage19.TabIndex = 199;
            this.tabPage19.Text = "5";
            this.tabPage19.UseVisualStyleBackColor = true;
            // 
            // systemSettings5
            // 
            this.systemSettings5.Name = "systemSettings5";
            this.systemSettings5.TabIndex = 200;
            this.systemSettings5.Location = new System.Drawing.Point(3, 3);
            this.systemSettings5.Size = new System.Drawing.Size(390, 340);
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.TabIndex = 201;
            this.dateTimePicker1.Location = new System.Drawing.Point(504, 20);
            this.dateTimePicker1.Size = new System.Drawing.Size(150, 20);
            this.dateTimePicker1.ValueChanged += new System.EventHandler(this.dateTimePicker1_ValueChanged);
            // 
            // lblSFQuestion
            // 
            this.lblSFQuestion.Name = "lblSFQuestion";
            this.lblSFQuestion.TabIndex = 202;
            this.lblSFQuestion.AutoSize = true;
            this.lblSFQuestion.Text = "";
            this.lblSFQuestion.Location = new System.Drawing.Point(222, 50);
            this.lblSFQuestion.Size = new System.Drawing.Size(60, 13);
            this.lblSFQuestion.Visible = false;
            // 
            // lblLTSQuestion
            // 
            this.lblLTSQuestion.Name = "lblLTSQuestion";
            this.lblLTSQuestion.TabIndex = 203;
            this.lblLTSQuestion.AutoSize = true;
            this.lblLTSQuestion.Text = "";
            this.lblLTSQuestion.Location = new System.Drawing.Point(222, 23);
            this.lblLTSQuestion.Size = new System.Drawing.Size(60, 13);
            this.lblLTSQuestion.Visible = false;
            // 
            // TSCALEFACTOROLD
            // 
            this.TSCALEFACTOROLD.Name = "TSCALEFACTOROLD";
            this.TSCALEFACTOROLD.TabIndex = 204;
            this.TSCALEFACTOROLD.Location = new System.Drawing.Point(136, 47);
            this.TSCALEFACTOROLD.Size = new System.Drawing.Size(80, 21);
            this.TSCALEFACTOROLD.SelectedIndexChanged += new System.EventHandler(this.TSCALEFACTOROLD_SelectedIndexChanged);
            this.TSCALEFACTOROLD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TSCALEFACTOROLD.Items.AddRange(new object[] {"0.5", "1", "2", "2.5", "5", "10", "20", "25", "50", "100", "?"});
            // 
            // TLTSCALEFACTOROLD
            // 
            this.TLTSCALEFACTOROLD.Name = "TLTSCALEFACTOROLD";
            this.TLTSCALEFACTOROLD.TabIndex = 205;
            this.TLTSCALEFACTOROLD.Location = new System.Drawing.Point(136, 20);
            this.TLTSCALEFACTOROLD.Size = new System.Drawing.Size(80, 21);
            this.TLTSCALEFACTOROLD.SelectedIndexChanged += new System.EventHandler(this.TLTSCALEFACTOROLD_SelectedIndexChanged);
            this.TLTSCALEFACTOROLD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TLTSCALEFACTOROLD.Items.AddRange(new object[] {"0.5", "1", "2", "2.5", "5", "10", "20", "25", "50", "100", "?"});
            // 
            // tabPage8
            // 
            this.tabPage8.Controls.Add(this.systemSettings7);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.TabIndex = 206;
            this.tabPage8.Text = "7";
            this.tabPage8.UseVisualStyleBackColor = true;
            // 
            // tabPage9
            // 
            this.tabPage9.Controls.Add(this.systemSettings8);
            this.tabPage9.Name = "tabPage9";
            this.tabPage9.TabIndex = 207;
            this.tabPage9.Text = "8";
            this.tabPage9.UseVisualStyleBackColor = true;
            // 
            // tabPage10
            // 
            this.tabPage10.Controls.Add(this.systemSettings9);
            this.tabPage10.Name = "tabPage10";
            this.tabPage10.TabIndex = 208;
            this.tabPage10.Text = "9";
            this.tabPage10.UseVisualStyleBackColor = true;
            // 
            // tabPage11
            // 
            this.tabPage11.Controls.Add(this.systemSettings10);
            this.tabPage11.Name = "tabPage11";
            this.tabPage11.TabIndex = 209;
            this.tabPage11.Text = "10";
            this.tabPage11.UseVisualStyleBackColor = true;
            // 
            // systemSettings7
            // 
            this.systemSettings7.Name = "systemSettings7";
            this.systemSettings7.TabIndex = 210;
            this.systemSettings7.Location = new System.Drawing.Point(3, 3);
            this.systemSettings7.Size = new System.Drawing.Size(390, 340);
            // 
            // systemSettings8
            // 
            this.systemSettings8.Name = "systemSettings8";
            this.systemSettings8.TabIndex = 211;
            this.systemSettings8.Location = new System.Drawing.Point(3, 3);
            this.systemSettings8.Size = new System.Drawing.Size(390, 340);
            // 
            // systemSettings9
            // 
            this.systemSettings9.Name = "systemSettings9";
            this.systemSettings9.TabIndex = 212;
            this.systemSettings9.Location = new System.Drawing.Point(3, 3);
            this.systemSettings9.Size = new System.Drawing.Size(390, 340);
            // 
            // systemSettings10
            // 
            this.systemSettings10.Name = "systemSettings10";
            this.systemSettings10.TabIndex = 213;
            this.systemSettings10.Location = new System.Drawing.Point(3, 3);
            this.systemSettings10.Size = new System.Drawing.Size(390, 340);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.systemSettings6);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.TabIndex = 214;
            this.tabPage4.Text = "6";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // systemSettings6
            // 
            this.systemSettings6.Name = "systemSettings6";
            this.systemSettings6.TabIndex = 215;
            this.systemSettings6.Location = new System.Drawing.Point(3, 3);
            this.systemSettings6.Size = new System.Drawing.Size(390, 340);
            // 
            // groupkoppla
            // 
            this.groupkoppla.Controls.Add(this.TKOPPLA);
            this.groupkoppla.Controls.Add(this.label57);
            this.groupkoppla.Name = "groupkoppla";
            this.groupkoppla.TabIndex = 216;
            this.groupkoppla.Text = "Detaljfärg";
            this.groupkoppla.Location = new System.Drawing.Point(6, 330);
            this.groupkoppla.Size = new System.Drawing.Size(130, 79);
            this.groupkoppla.Enter += new System.EventHandler(this.groupkoppla_Enter);
            // 
            // TKOPPLA
            // 
            this.TKOPPLA.Name = "TKOPPLA";
            this.TKOPPLA.TabIndex = 217;
            this.TKOPPLA.Text = "Koppla till lager";
            this.TKOPPLA.Location = new System.Drawing.Point(10, 20);
            this.TKOPPLA.Size = new System.Drawing.Size(110, 17);
            this.TKOPPLA.CheckedChanged += new System.EventHandler(this.TKOPPLA_CheckedChanged_1);
            // 
            // label57
            // 
            this.label57.Name = "label57";
            this.label57.TabIndex = 218;
            this.label57.AutoSize = true;
            this.label57.Text = "";
            this.label57.Location = new System.Drawing.Point(10, 50);
            this.label57.Size = new System.Drawing.Size(100, 13);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // cmbPROJNR
            // 
            this.cmbPROJNR.Name = "cmbPROJNR";
            this.cmbPROJNR.TabIndex = 219;
            this.cmbPROJNR.Location = new System.Drawing.Point(272, 182);
            this.cmbPROJNR.Size = new System.Drawing.Size(150, 21);
            this.cmbPROJNR.Visible = false;
            // 
            // cmbDATUM
            // 
            this.cmbDATUM.Name = "cmbDATUM";
            this.cmbDATUM.TabIndex = 220;
            this.cmbDATUM.Location = new System.Drawing.Point(272, 155);
            this.cmbDATUM.Size = new System.Drawing.Size(150, 21);
            this.cmbDATUM.Visible = false;
            // 
            // cmbRIT
            // 
            this.cmbRIT.Name = "cmbRIT";
            this.cmbRIT.TabIndex = 221;
            this.cmbRIT.Location = new System.Drawing.Point(272, 128);
            this.cmbRIT.Size = new System.Drawing.Size(150, 21);
            this.cmbRIT.Visible = false;
            // 
            // btnKraft
            // 
            this.btnKraft.Name = "btnKraft";
            this.btnKraft.TabIndex = 222;
            this.btnKraft.Text = "Kraft";
            this.btnKraft.Location = new System.Drawing.Point(6, 186);
            this.btnKraft.Size = new System.Drawing.Size(130, 25);
            this.btnKraft.Click += new System.EventHandler(this.BtnKraft_Click);
            // 
            // kraft1
            // 
            this.kraft1.Name = "kraft1";
            this.kraft1.TabIndex = 223;
            this.kraft1.Location = new System.Drawing.Point(3, 3);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ritningmedLine);
            this.groupBox2.Controls.Add(this.ritningmedPLine);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabIndex = 224;
            this.groupBox2.Text = "Ritning med";
            this.groupBox2.Location = new System.Drawing.Point(430, 120);
            this.groupBox2.Size = new System.Drawing.Size(440, 52);
            // 
            // ritningmedPLine
            // 
            this.ritningmedPLine.Name = "ritningmedPLine";
            this.ritningmedPLine.TabIndex = 225;
            this.ritningmedPLine.Text = "Polylinje";
            this.ritningmedPLine.Location = new System.Drawing.Point(146, 20);
            this.ritningmedPLine.Size = new System.Drawing.Size(130, 17);
            // 
            // ritningmedLine
            // 
            this.ritningmedLine.Name = "ritningmedLine";
            this.ritningmedLine.TabIndex = 226;
            this.ritningmedLine.Text = "Linje";
            this.ritningmedLine.Location = new System.Drawing.Point(10, 20);
            this.ritningmedLine.Size = new System.Drawing.Size(130, 17);
            // 
            // PROJECT_PATHD
            // 
            this.PROJECT_PATHD.Name = "PROJECT_PATHD";
            this.PROJECT_PATHD.TabIndex = 227;
            this.PROJECT_PATHD.Location = new System.Drawing.Point(10, 74);
            this.PROJECT_PATHD.Size = new System.Drawing.Size(316, 20);
            this.PROJECT_PATHD.ReadOnly = true;
            // 
            // chkShowRelativePath
            // 
            this.chkShowRelativePath.Name = "chkShowRelativePath";
            this.chkShowRelativePath.TabIndex = 228;
            this.chkShowRelativePath.Text = "Relativ";
            this.chkShowRelativePath.Location = new System.Drawing.Point(332, 74);
            this.chkShowRelativePath.Size = new System.Drawing.Size(90, 17);
            this.chkShowRelativePath.CheckedChanged += new System.EventHandler(this.chkShowRelativePath_CheckedChanged);
            // 
            // chkActiveSelection
            // 
            this.chkActiveSelection.Name = "chkActiveSelection";
            this.chkActiveSelection.TabIndex = 229;
            this.chkActiveSelection.Text = "Lägg till i arbetslista";
            this.chkActiveSelection.Location = new System.Drawing.Point(216, 236);
            this.chkActiveSelection.Size = new System.Drawing.Size(200, 17);
            // 
            // chkShowRelativePathDC
            // 
            this.chkShowRelativePathDC.Name = "chkShowRelativePathDC";
            this.chkShowRelativePathDC.TabIndex = 230;
            this.chkShowRelativePathDC.Text = "Relativ";
            this.chkShowRelativePathDC.Location = new System.Drawing.Point(378, 263);
            this.chkShowRelativePathDC.Size = new System.Drawing.Size(60, 17);
            this.chkShowRelativePathDC.CheckedChanged += new System.EventHandler(this.chkShowRelativePathDC_CheckedChanged);
            // 
            // PROJECT_PATHDC
            // 
            this.PROJECT_PATHDC.Name = "PROJECT_PATHDC";
            this.PROJECT_PATHDC.TabIndex = 231;
            this.PROJECT_PATHDC.Location = new System.Drawing.Point(126, 263);
            this.PROJECT_PATHDC.Size = new System.Drawing.Size(210, 20);
            this.PROJECT_PATHDC.ReadOnly = true;
            // 
            // btnBrowseDC
            // 
            this.btnBrowseDC.Name = "btnBrowseDC";
            this.btnBrowseDC.TabIndex = 232;
            this.btnBrowseDC.Text = "...";
            this.btnBrowseDC.Location = new System.Drawing.Point(342, 263);
            this.btnBrowseDC.Size = new System.Drawing.Size(30, 23);
            this.btnBrowseDC.Click += new System.EventHandler(this.btnBrowseDC_Click);
            // 
            // label58
            // 
            this.label58.Name = "label58";
            this.label58.TabIndex = 233;
            this.label58.AutoSize = true;
            this.label58.Text = "Ritningsmapp";
            this.label58.Location = new System.Drawing.Point(10, 266);
            this.label58.Size = new System.Drawing.Size(110, 13);
            // 
            // PROJECT_PATHC
            // 
            this.PROJECT_PATHC.Name = "PROJECT_PATHC";
            this.PROJECT_PATHC.TabIndex = 234;
            this.PROJECT_PATHC.Location = new System.Drawing.Point(10, 290);
            this.PROJECT_PATHC.Size = new System.Drawing.Size(110, 20);
            this.PROJECT_PATHC.TextChanged += new System.EventHandler(this.PROJECT_PATHC_TextChanged);
            this.PROJECT_PATHC.ReadOnly = true;
            this.PROJECT_PATHC.Visible = false;
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // add2WorkSetToolStripMenuItem
            // 
            this.add2WorkSetToolStripMenuItem.Name = "add2WorkSetToolStripMenuItem";
            this.add2WorkSetToolStripMenuItem.Text = "Lägg till i arbetslista";
            this.add2WorkSetToolStripMenuItem.Click += new System.EventHandler(this.add2WorkSetToolStripMenuItem_Click);
            // 
            // removeFromWorkSetToolStripMenuItem
            // 
            this.removeFromWorkSetToolStripMenuItem.Name = "removeFromWorkSetToolStripMenuItem";
            this.removeFromWorkSetToolStripMenuItem.Text = "Ta bort från arbetslista";
            // 
            // showWorkSetToolStripMenuItem
            // 
            this.showWorkSetToolStripMenuItem.Name = "showWorkSetToolStripMenuItem";
            this.showWorkSetToolStripMenuItem.Text = "Visa arbetslista";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            // 
            // showActiveFileListtoolStripMenuItem
            // 
            this.showActiveFileListtoolStripMenuItem.Name = "showActiveFileListtoolStripMenuItem";
            this.showActiveFileListtoolStripMenuItem.Text = "Visa aktiv lista";
            this.showActiveFileListtoolStripMenuItem.Click += new System.EventHandler(this.ShowActiveFileListtoolStripMenuItem_Click);
            // 
            // deleteWorkSetToolStripMenuItem
            // 
            this.deleteWorkSetToolStripMenuItem.Name = "deleteWorkSetToolStripMenuItem";
            this.deleteWorkSetToolStripMenuItem.Text = "Radera arbetslista";
            // 
            // showAllFileListtoolStripMenuItem
            // 
            this.showAllFileListtoolStripMenuItem.Name = "showAllFileListtoolStripMenuItem";
            this.showAllFileListtoolStripMenuItem.Text = "Visa alla";
            this.showAllFileListtoolStripMenuItem.Click += new System.EventHandler(this.showAllFileListtoolStripMenuItem_Click);
            // 
            // add2ActivelistToolStripMenuItem
            // 
            this.add2ActivelistToolStripMenuItem.Name = "add2ActivelistToolStripMenuItem";
            this.add2ActivelistToolStripMenuItem.Text = "Lägg till i aktiv lista";
            this.add2ActivelistToolStripMenuItem.Click += new System.EventHandler(this.Add2ActivelistToolStripMenuItem_Click);
            // 
            // removeFromActivelistToolStripMenuItem
            // 
            this.removeFromActivelistToolStripMenuItem.Name = "removeFromActivelistToolStripMenuItem";
            this.removeFromActivelistToolStripMenuItem.Text = "Ta bort från aktiv lista";
            this.removeFromActivelistToolStripMenuItem.Click += new System.EventHandler(this.RemoveFromActivelistToolStripMenuItem_Click);
            // 
            // lblNumberOfDrawings
            // 
            this.lblNumberOfDrawings.Name = "lblNumberOfDrawings";
            this.lblNumberOfDrawings.TabIndex = 235;
            this.lblNumberOfDrawings.Text = "0";
            this.lblNumberOfDrawings.AutoSize = true;
            this.lblNumberOfDrawings.Location = new System.Drawing.Point(110, 588);
            this.lblNumberOfDrawings.Size = new System.Drawing.Size(100, 13);
            // 
            // label59
            // 
            this.label59.Name = "label59";
            this.label59.TabIndex = 236;
            this.label59.Text = "Antal ritningar:";
            this.label59.AutoSize = true;
            this.label59.Location = new System.Drawing.Point(6, 588);
            this.label59.Size = new System.Drawing.Size(100, 13);
            // 
            // txbtnControl
            // 
            this.txbtnControl.Name = "txbtnControl";
            this.txbtnControl.Visible = false;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(910, 680);
            this.Controls.Add(this.TabControl1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnMainToolBar);
            this.KeyPreview = true;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = GblVal.productcaption;
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Activated += new System.EventHandler(this.frmMain_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DrawingList)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.TabPage7.ResumeLayout(false);
            this.TabPage7.PerformLayout();
            this.tabPage14.ResumeLayout(false);
            this.tabPage14.PerformLayout();
            this.tabPage11.ResumeLayout(false);
            this.tabPage11.PerformLayout();
            this.tabPage10.ResumeLayout(false);
            this.tabPage10.PerformLayout();
            this.tabPage9.ResumeLayout(false);
            this.tabPage9.PerformLayout();
            this.tabPage8.ResumeLayout(false);
            this.tabPage8.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabPage19.ResumeLayout(false);
            this.tabPage19.PerformLayout();
            this.tabPage18.ResumeLayout(false);
            this.tabPage18.PerformLayout();
            this.tabPage17.ResumeLayout(false);
            this.tabPage17.PerformLayout();
            this.tabPage16.ResumeLayout(false);
            this.tabPage16.PerformLayout();
            this.tabPage15.ResumeLayout(false);
            this.tabPage15.PerformLayout();
            this.klasstabControl.ResumeLayout(false);
            this.groupkoppla.ResumeLayout(false);
            this.groupkoppla.PerformLayout();
            this.TabPage6.ResumeLayout(false);
            this.TabPage6.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.SYMBOLTYPE.ResumeLayout(false);
            this.SYMBOLTYPE.PerformLayout();
            this.attributes.ResumeLayout(false);
            this.attributes.PerformLayout();
            this.grouptext.ResumeLayout(false);
            this.grouptext.PerformLayout();
            this.groupscf.ResumeLayout(false);
            this.groupscf.PerformLayout();
            this.groupnummer.ResumeLayout(false);
            this.groupnummer.PerformLayout();
            this.TabPage5.ResumeLayout(false);
            this.TabPage5.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.TabPage3.ResumeLayout(false);
            this.TabPage3.PerformLayout();
            this.drawingdata.ResumeLayout(false);
            this.drawingdata.PerformLayout();
            this.GroupBox10.ResumeLayout(false);
            this.GroupBox10.PerformLayout();
            this.TabPage2.ResumeLayout(false);
            this.TabPage2.PerformLayout();
            this.textoptions.ResumeLayout(false);
            this.textoptions.PerformLayout();
            this.projectdata.ResumeLayout(false);
            this.projectdata.PerformLayout();
            this.logodata.ResumeLayout(false);
            this.logodata.PerformLayout();
            this.GroupBox12.ResumeLayout(false);
            this.GroupBox12.PerformLayout();
            this.standards.ResumeLayout(false);
            this.standards.PerformLayout();
            this.GroupBox8.ResumeLayout(false);
            this.GroupBox8.PerformLayout();
            this.TabPage1.ResumeLayout(false);
            this.TabPage1.PerformLayout();
            this.TabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
