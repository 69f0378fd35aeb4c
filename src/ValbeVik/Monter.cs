/*
 * The settings panel of the Montering discipline (btnMon): layer names, colours, line types and
 * text of mounting drawings. Controls[0] is the group box whose named controls the main window
 * reads and fills; the TM names are the settings keys.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace ValbeVik
{
    public class Monter : UserControl
    {
        private readonly GroupBox groupBoxmonter;
        public TextBox TMLSysName;
        public TextBox TMSysName;
        public ElementHost TMLayCol;
        public MyNamespace.MyWPFUserControl TMLayColWPFChild;
        public ElementHost TMSysCol;
        public MyNamespace.MyWPFUserControl TMSysColWPFChild;
        public ComboBox TMLayLT;
        public ComboBox TMSysLT;
        public ComboBox TMSysLT1;
        public ElementHost TMLayDetD;
        public MyNamespace.MyWPFUserControl TMLayDetDWPFChild;
        public ElementHost TMLayColD;
        public MyNamespace.MyWPFUserControl TMLayColDWPFChild;
        public ComboBox TMTEXTHOJD;
        public ComboBox TMTEXTSTYLE;

        public Monter()
        {
            groupBoxmonter = new GroupBox();
            groupBoxmonter.Name = "groupBoxmonter";
            groupBoxmonter.Text = "Montering";
            groupBoxmonter.Location = new Point(10, 9);
            groupBoxmonter.Size = new Size(393, 395);

            int y = 22;
            TMLSysName = PanelLayout.AddTextBox(groupBoxmonter, "TMLSysName", "Ledningar, kablar - Lagernamn", ref y);
            TMSysName = PanelLayout.AddTextBox(groupBoxmonter, "TMSysName", "Symboler - Lagernamn", ref y);
            TMLayCol = PanelLayout.AddColorHost(groupBoxmonter, "TMLayCol", "Montering - Lagerfärg", out TMLayColWPFChild, ref y);
            TMSysCol = PanelLayout.AddColorHost(groupBoxmonter, "TMSysCol", "Montering - Linjefärg", out TMSysColWPFChild, ref y);
            TMLayLT = PanelLayout.AddComboBox(groupBoxmonter, "TMLayLT", "Montering - Lagerets linjetyp", ref y);
            TMSysLT = PanelLayout.AddComboBox(groupBoxmonter, "TMSysLT", "Montering - Linjens linjetyp", ref y);
            TMSysLT1 = PanelLayout.AddComboBox(groupBoxmonter, "TMSysLT1", "Montering - Streckad linje", ref y);
            TMLayDetD = PanelLayout.AddColorHost(groupBoxmonter, "TMLayDetD", "Montering - Färg på detaljer", out TMLayDetDWPFChild, ref y);
            TMLayColD = PanelLayout.AddColorHost(groupBoxmonter, "TMLayColD", "Montering - Lagerfärg på detaljer", out TMLayColDWPFChild, ref y);
            TMTEXTHOJD = PanelLayout.AddComboBox(groupBoxmonter, "TMTEXTHOJD", "Montering - Ange texthöjd", ref y);
            TMTEXTHOJD.Items.AddRange(PanelLayout.TextHeights);
            TMTEXTSTYLE = PanelLayout.AddComboBox(groupBoxmonter, "TMTEXTSTYLE", "Montering - Textstil", ref y);

            Controls.Add(groupBoxmonter);
            Name = "Monter";
            Size = new Size(415, 410);
        }
    }
}
