/*
 * Main form of the CAD add-in, declared as a partial class, plus a few helpers that report the
 * machine's memory, free system-disk space, screen resolution and display scale factor. The
 * constructor builds the controls through InitializeComponent, gives the discipline tab control a
 * fixed size and records the first instance in a static field that getInstance hands out
 * afterwards. The two screen helpers get a device context for the whole desktop and read its
 * capabilities through the gdi32 GetDeviceCaps import declared here. The memory and disk helpers
 * return text with a " GB" suffix, and the scaling helper returns 1.0 whenever it cannot show a
 * factor above 1. The fields hold the form's state and controls; beyond their initial values, none
 * of them is read or written by the code in this file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Linq.Expressions;
using System.Windows;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Media;
using System.Runtime.InteropServices;
using Ookii.Dialogs.WinForms;
using iutility;
using System.Windows.Shapes;

namespace ValbeVik
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Instance handed out by getInstance. The constructor and getInstance only assign it while
        /// it is still null, so the first frmMain ever built keeps this slot, and a second form
        /// created with new is not the one getInstance returns.
        /// </summary>
        private static frmMain _view;
        private System.Windows.Forms.Button Buttontorestore;
        private bool addnewdrawingandclose;
        private bool formloaded;
        private bool boolCallClickMon;
        private BLANKETTYPS XmlData;
        private string lblDokumentbeteckningnewForObjekt;
        /// <summary>
        /// Public and static, so one list is shared by every frmMain and by any outside caller. It
        /// has no initializer, so it stays null until some code assigns it.
        /// </summary>
        public static List<int> completedIndexList;
        private bool vchkactiveselection;
        private string aktivarbet;
        private string vvsklass;
        private string lastklass;
        private int previoustabindex;
        /// <summary>
        /// Untyped table: keys and values come back as object and must be cast by whoever reads
        /// them. It has no initializer, so it is null until assigned, unlike savedata below.
        /// </summary>
        private Hashtable dataloaded;
        private PropertiesBL DataList;
        private iutility.DataMap data;
        /// <summary>
        /// Kept sorted by its int key, so enumeration yields rows in ascending key order whatever
        /// order they were added in. Calling Add with a key that is already present throws
        /// ArgumentException, so callers must check or use the indexer to replace.
        /// </summary>
        private SortedList<int, System.Windows.Forms.DataGridViewRow> selectedRows;
        private FilterColumn oldselectectcolumn;
        private string cSearchPattern;
        private string activesystemkey;
        private List<System.Windows.Forms.TabPage> klasstabs;
        private string checkingcolumnstring;
        private bool ControlKey;
        private bool ShiftKey;
        private System.Windows.Forms.ToolTip toolTip1;
        internal System.Windows.Forms.TextBox txtPanel;
        internal System.Windows.Forms.CheckBox chkPanel;
        internal System.Windows.Forms.Label Label44;
        internal System.Windows.Forms.TextBox txtFalt;
        internal System.Windows.Forms.CheckBox chkFalt;
        internal System.Windows.Forms.Label Label45;
        internal System.Windows.Forms.TextBox txtFordening;
        internal System.Windows.Forms.CheckBox chkFordening;
        internal System.Windows.Forms.Label Label46;
        internal System.Windows.Forms.TextBox txtByggnad;
        internal System.Windows.Forms.CheckBox chkByggnad;
        internal System.Windows.Forms.TextBox txtOmrade;
        internal System.Windows.Forms.TextBox txtRegion;
        internal System.Windows.Forms.TabControl TabControl1;
        internal System.Windows.Forms.TabPage TabPage1;
        internal System.Windows.Forms.GroupBox GroupBox12;
        internal System.Windows.Forms.Button btnsynkdatafromdrawing;
        internal System.Windows.Forms.Button btnSynkdatafromdatabase;
        internal System.Windows.Forms.GroupBox projectdata;
        internal System.Windows.Forms.TextBox RIT;
        internal System.Windows.Forms.Label Label12;
        internal System.Windows.Forms.TextBox PROJNR;
        internal System.Windows.Forms.Label Label11;
        internal System.Windows.Forms.TextBox DATUM;
        internal System.Windows.Forms.Label Label9;
        internal System.Windows.Forms.TextBox FOR4;
        internal System.Windows.Forms.Label Label10;
        internal System.Windows.Forms.TextBox FOR3;
        internal System.Windows.Forms.Label Label7;
        internal System.Windows.Forms.TextBox FOR2;
        internal System.Windows.Forms.Label Label8;
        internal System.Windows.Forms.TextBox FOR1;
        internal System.Windows.Forms.Label Label6;
        internal System.Windows.Forms.GroupBox GroupBox8;
        internal System.Windows.Forms.Button btnBrowse;
        internal System.Windows.Forms.TextBox PROJECT_PATH;
        internal System.Windows.Forms.Label Label4;
        internal System.Windows.Forms.Button btnSave;
        internal System.Windows.Forms.Button btnOpen;
        internal System.Windows.Forms.TextBox PROJECT_NAME;
        internal System.Windows.Forms.Label Label3;
        internal System.Windows.Forms.TabPage TabPage2;
        internal System.Windows.Forms.GroupBox drawingdata;
        internal System.Windows.Forms.TextBox REV;
        internal System.Windows.Forms.Label Label30;
        internal System.Windows.Forms.TextBox UTSKRIVEN;
        internal System.Windows.Forms.Label Label31;
        internal System.Windows.Forms.TextBox STATUS;
        internal System.Windows.Forms.Label Label32;
        internal System.Windows.Forms.TextBox SIDA;
        internal System.Windows.Forms.Label Label17;
        internal System.Windows.Forms.TextBox FORTS;
        internal System.Windows.Forms.Label Label24;
        internal System.Windows.Forms.TextBox ANM5;
        internal System.Windows.Forms.Label Label16;
        internal System.Windows.Forms.TextBox ANM4;
        internal System.Windows.Forms.Label Label19;
        internal System.Windows.Forms.TextBox ANM3;
        internal System.Windows.Forms.Label Label20;
        internal System.Windows.Forms.TextBox ANM2;
        internal System.Windows.Forms.Label Label21;
        internal System.Windows.Forms.TextBox ANM1;
        internal System.Windows.Forms.Label Label22;
        internal System.Windows.Forms.GroupBox GroupBox10;
        internal System.Windows.Forms.TextBox Lopnummer;
        internal System.Windows.Forms.Label Label23;
        internal System.Windows.Forms.Button btnCreateDWDAs;
        internal System.Windows.Forms.Button btnCreateDWG;
        internal System.Windows.Forms.Label lblDokumentbeteckning;
        internal System.Windows.Forms.Label lblOBJEKT;
        internal System.Windows.Forms.Label lblDokumentklassifiseringskod;
        internal System.Windows.Forms.Label Label33;
        internal System.Windows.Forms.ComboBox Dokumentklassifiseringskod;
        internal System.Windows.Forms.Label Label15;
        internal System.Windows.Forms.ComboBox OBJEKT;
        internal System.Windows.Forms.ComboBox BLANKETTYPList;
        internal System.Windows.Forms.Label Label13;
        internal System.Windows.Forms.Label Label14;
        internal System.Windows.Forms.TabPage TabPage3;
        internal System.Windows.Forms.GroupBox textoptions;
        internal System.Windows.Forms.Label Label41;
        internal System.Windows.Forms.CheckBox chkOmrade;
        internal System.Windows.Forms.Label Label42;
        internal System.Windows.Forms.CheckBox chkRegion;
        internal System.Windows.Forms.Label Label40;
        internal System.Windows.Forms.TextBox txtNation;
        internal System.Windows.Forms.CheckBox chkNation;
        internal System.Windows.Forms.Label Label39;
        internal System.Windows.Forms.TabPage TabPage5;
        internal System.Windows.Forms.TabPage TabPage6;
        internal System.Windows.Forms.TabPage TabPage7;
        internal System.Windows.Forms.PictureBox PictureBox1;
        internal System.Windows.Forms.Button btnHelp;
        internal System.Windows.Forms.Button btnCancel;
        internal System.Windows.Forms.Button btnOK;
        internal System.Windows.Forms.Button btnApply;
        internal System.Windows.Forms.ComboBox ASPEKT;
        internal System.Windows.Forms.Label label34;
        public System.Windows.Forms.DataGridView DrawingList;
        internal System.Windows.Forms.Button btnMainToolBar;
        private System.Windows.Forms.GroupBox standards;
        private System.Windows.Forms.RadioButton radioTidigare;
        private System.Windows.Forms.RadioButton radioGallande;
        private System.Windows.Forms.RichTextBox richTextBox1;
        internal System.Windows.Forms.Label lblASPEKT;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewDetailsToolStripMenuItem;
        public System.Windows.Forms.GroupBox groupnummer;
        public System.Windows.Forms.TextBox TLENDNINGNUMMER;
        private System.Windows.Forms.Label label36;
        public System.Windows.Forms.GroupBox grouptext;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.ComboBox TTEXTSTYLE;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.ComboBox TTEXTHOJD;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Button btnBrand;
        private System.Windows.Forms.Button btnSakerhet;
        private System.Windows.Forms.Button btnData;
        private System.Windows.Forms.Button btnTele;
        internal System.Windows.Forms.TextBox INNH5;
        internal System.Windows.Forms.Label Label25;
        internal System.Windows.Forms.TextBox INNH4;
        internal System.Windows.Forms.Label Label26;
        internal System.Windows.Forms.TextBox INNH3;
        internal System.Windows.Forms.Label Label27;
        internal System.Windows.Forms.TextBox INNH2;
        internal System.Windows.Forms.Label Label28;
        internal System.Windows.Forms.TextBox INNH1;
        internal System.Windows.Forms.Label Label29;
        internal System.Windows.Forms.TextBox DOKBET1;
        internal System.Windows.Forms.Label label18;
        internal System.Windows.Forms.TextBox OBJEKT2;
        internal System.Windows.Forms.Label label37;
        internal System.Windows.Forms.TextBox OBJEKT1;
        internal System.Windows.Forms.Label label38;
        internal System.Windows.Forms.TextBox BLANKETTYP;
        internal System.Windows.Forms.Label label43;
        private System.Windows.Forms.ToolStripMenuItem viewDetailsAllRowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem syncFromDatabaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsDwgToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.Button btnResetLayerSettings;
        private System.Windows.Forms.Button btnSaveLayerSettings;
        private System.Windows.Forms.Button btnImportLayerSettings;
        private System.Windows.Forms.GroupBox attributes;
        private System.Windows.Forms.RadioButton avstang;
        private System.Windows.Forms.RadioButton dialogruta;
        private System.Windows.Forms.RadioButton kommandorad;
        public System.Windows.Forms.GroupBox groupscf;
        public System.Windows.Forms.TextBox TLTSCALEFACTOR;
        public System.Windows.Forms.TextBox TSCALEFACTOR;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.Button btnClearProject;
        private System.Windows.Forms.ToolStripMenuItem editSelectedDrawingsDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem renameSelectedDrawingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem syncDbFromDwgtoolStripMenuItem1;
        internal System.Windows.Forms.Button btnSaveAs;
        private System.Windows.Forms.CheckBox chkFridokumentbeteckning;
        private System.Windows.Forms.TextBox lblDokumentbeteckningnew;
        private System.Windows.Forms.GroupBox SYMBOLTYPE;
        private System.Windows.Forms.RadioButton radioSwelamGamla;
        private System.Windows.Forms.RadioButton radioSwelamNYA;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ComboBox filtercolumnlist;
        private System.Windows.Forms.TextBox filtervalue;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkFilter;
        private System.Windows.Forms.CheckBox chkRegex;
        private System.Windows.Forms.Button btnMon;
        private System.Windows.Forms.Button btnFor;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.Label label49;
        internal System.Windows.Forms.TextBox txtForts;
        internal System.Windows.Forms.TextBox txtSida;
        private System.Windows.Forms.Label label52;
        private TELEText teleText1;
        private System.Windows.Forms.ToolStripMenuItem toolexportactivecolumns;
        private System.Windows.Forms.ToolStripMenuItem saveColumnDisplayToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem restoreColumnDisplayToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveFilterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem restoreFilterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem raderaFilterToolStripMenuItem;
        private System.Windows.Forms.CheckBox Kopplasidamedfilnamn;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.GroupBox logodata;
        private System.Windows.Forms.CheckBox chklogga;
        internal System.Windows.Forms.Button BrowseLogo;
        internal System.Windows.Forms.TextBox LogoFileName;
        internal System.Windows.Forms.Label label53;
        private System.Windows.Forms.ToolStripMenuItem raderaVisningslageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem skapaProvningsprotoollToolStripMenuItem;
        private System.Windows.Forms.TextBox txtPROVP;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.Label label54;
        internal System.Windows.Forms.TextBox DOKBET2;
        internal System.Windows.Forms.Label Label5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem kontrolleradbMenuItem;
        internal System.Windows.Forms.TextBox RevDate;
        internal System.Windows.Forms.Label label56;
        private System.Windows.Forms.TabControl klasstabControl;
        private System.Windows.Forms.TabPage tabPage14;
        private Monter monter1;
        private FSchema fSchema1;
        private LData lData1;
        private Brand brand1;
        private Tele tele1;
        private Sakerhet sakerhet1;
        private System.Windows.Forms.TabPage tabPage15;
        private SystemSettings systemSettings1;
        private System.Windows.Forms.TabPage tabPage16;
        private SystemSettings systemSettings2;
        private System.Windows.Forms.TabPage tabPage17;
        private SystemSettings systemSettings3;
        private System.Windows.Forms.TabPage tabPage18;
        private SystemSettings systemSettings4;
        private System.Windows.Forms.TabPage tabPage19;
        private SystemSettings systemSettings5;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        public System.Windows.Forms.Label lblSFQuestion;
        public System.Windows.Forms.Label lblLTSQuestion;
        public System.Windows.Forms.ComboBox TSCALEFACTOROLD;
        public System.Windows.Forms.ComboBox TLTSCALEFACTOROLD;
        private System.Windows.Forms.TabPage tabPage8;
        private System.Windows.Forms.TabPage tabPage9;
        private System.Windows.Forms.TabPage tabPage10;
        private System.Windows.Forms.TabPage tabPage11;
        private SystemSettings systemSettings7;
        private SystemSettings systemSettings8;
        private SystemSettings systemSettings9;
        private SystemSettings systemSettings10;
        private System.Windows.Forms.TabPage tabPage4;
        private SystemSettings systemSettings6;
        private System.Windows.Forms.GroupBox groupkoppla;
        public System.Windows.Forms.CheckBox TKOPPLA;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ComboBox cmbPROJNR;
        private System.Windows.Forms.ComboBox cmbDATUM;
        private System.Windows.Forms.ComboBox cmbRIT;
        private System.Windows.Forms.Button btnKraft;
        private kraft kraft1;
        private System.Windows.Forms.GroupBox groupBox2;
        public System.Windows.Forms.RadioButton ritningmedPLine;
        public System.Windows.Forms.RadioButton ritningmedLine;
        internal System.Windows.Forms.TextBox PROJECT_PATHD;
        private System.Windows.Forms.CheckBox chkShowRelativePath;
        private System.Windows.Forms.CheckBox chkActiveSelection;
        private System.Windows.Forms.CheckBox chkShowRelativePathDC;
        internal System.Windows.Forms.TextBox PROJECT_PATHDC;
        internal System.Windows.Forms.Button btnBrowseDC;
        internal System.Windows.Forms.Label label58;
        internal System.Windows.Forms.TextBox PROJECT_PATHC;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem add2WorkSetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeFromWorkSetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showWorkSetToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem showActiveFileListtoolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteWorkSetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showAllFileListtoolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem add2ActivelistToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeFromActivelistToolStripMenuItem;
        private System.Windows.Forms.Label lblNumberOfDrawings;
        private System.Windows.Forms.Label label59;

        /// <summary>
        /// Field initializers run before the constructor body, so this count is already zero when
        /// InitializeComponent runs.
        /// </summary>
        private int formloadcount = 0;
        /// <summary>
        /// Created unsignaled (false), so any thread that calls WaitOne on it blocks until Set is
        /// called, and Reset puts it back into that blocking state.
        /// </summary>
        private System.Threading.ManualResetEvent mre = new System.Threading.ManualResetEvent(false);
        bool manual = false;
        /// <summary>
        /// Starts as an empty table rather than null, so lookups and adds work from the moment the
        /// form is constructed.
        /// </summary>
        Hashtable savedata = new Hashtable();
        private bool b4reset = false;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent has to run first because it creates klasstabControl, and setting
        /// Size before it would use a null field. The fixed 570 x 470 size then replaces whatever
        /// size the layout code gave the tab control. Only the first form constructed claims _view;
        /// later ones leave it pointing at the earlier form.
        /// </summary>
        public frmMain()
        {
            InitializeComponent();
            klasstabControl.Size = new System.Drawing.Size(570, 470);
            if (_view == null) _view = this;
        }

        /// <summary>
        /// Creates the form lazily on the first call. The constructor already stores itself in
        /// _view, so the assignment here stores the same object again. Nothing here clears _view,
        /// so callers keep getting the first form ever built, even after it has been closed.
        /// </summary>
        public static frmMain getInstance()
        {
            if (_view == null) _view = new frmMain();
            return _view;
        }

        /// <summary>
        /// Reads the total installed physical memory in bytes through the Visual Basic ComputerInfo
        /// class and returns it as whole gigabytes with a " GB" suffix.
        /// </summary>
        public string getAvailableRAM()
        {
            Microsoft.VisualBasic.Devices.ComputerInfo ci = new Microsoft.VisualBasic.Devices.ComputerInfo();
            ulong mem = ci.TotalPhysicalMemory;
            // 1024*1024*1024 is 1073741824, which fits in an int, and dividing the ulong by it is
            // integer division, so the result is cut off, not rounded. For example, 17179869184
            // bytes gives "16 GB", 8.5 GB of memory gives "8 GB" and anything under 1 GB gives "0
            // GB".
            return (mem / (1024 * 1024 * 1024)).ToString() + " GB";
        }

        /// <summary>
        /// Reports the free space on the drive that holds the Windows directory, in gigabytes with
        /// two decimals.
        /// </summary>
        public string getAvailableHDSpace()
        {
            // A WINDIR value such as C:\Windows gives the root C:\. The variable must be set:
            // GetPathRoot returns null for a null path, and DriveInfo cannot be built from a null
            // root.
            string root = System.IO.Path.GetPathRoot(Environment.GetEnvironmentVariable("WINDIR"));
            DriveInfo dirinf = new DriveInfo(root);
            // AvailableFreeSpace is the space open to the current user, so it reflects disk
            // quotas, unlike TotalFreeSpace. Dividing by 1073741824.0 in double keeps the
            // fraction; for example, 53687091200 bytes gives 50.0.
            double availableFreeSpace = dirinf.AvailableFreeSpace / 1073741824.0;
            // The 0.00 format rounds to two decimal places and uses the current culture's decimal
            // separator. So 50.0 prints as 50.00 GB, or as 50,00 GB under a culture that uses a
            // comma.
            return string.Format("{0:0.00}", availableFreeSpace) + " GB";
        }

        /// <summary>
        /// Win32 GetDeviceCaps from gdi32, shared by both screen helpers. It returns the capability
        /// that the caller's index selects, for the given device context, as an int.
        /// </summary>
        [DllImport("gdi32.dll")]
        static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        /// <summary>
        /// Passing a null window handle gives a Graphics for the whole desktop. Its device context
        /// is then asked for the two values stored as the logical height and width.
        /// </summary>
        public string GetScreenResolution()
        {
            Graphics g = Graphics.FromHwnd(IntPtr.Zero);
            IntPtr desktop = g.GetHdc();
            int LogicalScreenHeight = GetDeviceCaps(desktop, 10);
            int LogicalScreenWidth = GetDeviceCaps(desktop, 8);
            g.ReleaseHdc(desktop);
            g.Dispose();
            // The width comes first in the text, as in "1920 x 1080", even though the height is
            // queried first.
            return LogicalScreenWidth.ToString() + " x " + LogicalScreenHeight.ToString();
        }

        /// <summary>
        /// Returns a display scale factor above 1 when either of two measurements shows one, and
        /// otherwise 1.0. It first compares the value stored as the physical height with the
        /// logical height, and then the value stored as LOGPIXELSX with the 96.0 baseline.
        /// </summary>
        public float GetScalingFactor()
        {
            try
            {
                Graphics g = Graphics.FromHwnd(IntPtr.Zero);
                IntPtr desktop = g.GetHdc();

                int LogicalScreenHeight = GetDeviceCaps(desktop, 10);
                int LogicalScreenWidth = GetDeviceCaps(desktop, 8);
                int PhysicalScreenHeight = GetDeviceCaps(desktop, 117);
                int PhysicalScreenWidth = GetDeviceCaps(desktop, 118);
                int LOGPIXELSX = GetDeviceCaps(desktop, 90);
                g.ReleaseHdc(desktop);
                g.Dispose();

                // Float division keeps the fraction, so 2160 over 1440 gives 1.5.
                float ScreenScalingFactor = (float)PhysicalScreenHeight / (float)LogicalScreenHeight;
                float ScreenScalingFactor2 = (float)PhysicalScreenWidth / (float)LogicalScreenWidth;
                // At exactly 96 this gives 1, which is not taken below; 120 gives 1.25 and 144
                // gives 1.5.
                float ScreenScalingFactor3 = (float)LOGPIXELSX / 96.0f;

                // The order matters: the height ratio wins whenever it exceeds 1, and the per-inch
                // ratio is only tried when it does not. For example, 1080 over 1080 with 120
                // returns 1.25, while 1080 over 1080 with 96 falls through to the final 1.0.
                if (ScreenScalingFactor > 1) { return ScreenScalingFactor; }
                if (ScreenScalingFactor3 > 1) { return ScreenScalingFactor3; }
            }
            catch (Exception e)
            {
                // Any failure is shown to the user with its stack trace, and execution then
                // continues to the return below, so callers get 1.0 instead of an exception.
                System.Windows.Forms.MessageBox.Show(e.Message + " " + e.StackTrace);
            }

            return 1.0f;
        }

        private void MyDataGridView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        void DeleteRow_Click(object sender, EventArgs e)
        {
            int index = DrawingList.Rows.GetFirstRow(System.Windows.Forms.DataGridViewElementStates.Selected);
        }

        /// <summary>
        /// Private auto-properties that start as false until something assigns them.
        /// </summary>
        private bool AutoClickMonterFschema { get; set; }
        private bool EnableSaveAs { get; set; }

        /// <summary>
        /// Sets TabStop back to true on the RadioButton that raised the event, so the button stays
        /// reachable with the Tab key after its TabStop changes. Assigning true when the value is
        /// already true raises no further change, so the handler does not call itself again. The
        /// cast throws InvalidCastException if the handler is attached to any control that is not a
        /// RadioButton.
        /// </summary>
        private void TabStopChanged(object sender, EventArgs e)
        {
            ((System.Windows.Forms.RadioButton)sender).TabStop = true;
        }
    }
}
