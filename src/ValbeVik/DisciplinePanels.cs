/*
 * The "Lagernamn" panels of the disciplines Tele (641), Data (643), Säkerhet (644) and Brand
 * (646), shown on the first page of the discipline tabs. Each holds, in Controls[0], the
 * discipline's layer and line settings named as kraft's are, with the discipline number instead
 * of 620 (TSysName641, TLayCol641 ...; the R line type as TSysLT641R, the name ApplySettings
 * drops before the settings go to the CAD program). PanelLayout lays out the panels' rows.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace ValbeVik
{
    public class Tele : UserControl
    {
        public Tele() { PanelLayout.BuildDisciplinePanel(this, "Tele", "641"); }
    }

    public class LData : UserControl
    {
        public LData() { PanelLayout.BuildDisciplinePanel(this, "Data", "643"); }
    }

    public class Sakerhet : UserControl
    {
        public Sakerhet() { PanelLayout.BuildDisciplinePanel(this, "Säkerhet", "644"); }
    }

    public class Brand : UserControl
    {
        public Brand() { PanelLayout.BuildDisciplinePanel(this, "Brand", "646"); }
    }

    internal static class PanelLayout
    {
        internal static readonly object[] TextHeights = {
            "Texthöjd 1,8 mm", "Texthöjd 2,5 mm", "Texthöjd 3,0 mm", "Texthöjd 3,5 mm",
            "Texthöjd 5,0 mm", "Texthöjd 7,0 mm", "Texthöjd 10,0 mm" };

        private static readonly object[] Colors = { "ByLayer", "ByBlock", "1", "2", "3", "4", "5", "6", "7" };
        private static readonly object[] LineTypes = { "ByLayer", "ByBlock", "Continuous" };
        private static readonly object[] LineWidths = { "0.13", "0.18", "0.25", "0.35", "0.5", "0.7" };

        internal static void BuildDisciplinePanel(UserControl panel, string caption, string number)
        {
            GroupBox group = new GroupBox();
            group.Name = "groupBox" + number;
            group.Text = caption;
            group.Location = new Point(10, 9);
            group.Size = new Size(393, 300);

            // Start values are TDsystem's defaults, so a panel the settings never fill still
            // holds a complete set.
            int y = 22;
            AddTextBox(group, "TSysName" + number, caption + " - Lagernamn", ref y).Text = caption;
            AddComboBox(group, "TLayCol" + number, caption + " - Lagerfärg", ref y, Colors, "7");
            AddComboBox(group, "TSysCol" + number, caption + " - Linjefärg", ref y, Colors, "ByLayer");
            AddComboBox(group, "TLayLT" + number, caption + " - Lagerets linjetyp", ref y, LineTypes, "Continuous");
            AddComboBox(group, "TSysLT" + number, caption + " - Linjens linjetyp", ref y, LineTypes, "Continuous");
            AddComboBox(group, "TSysLT" + number + "R", caption + " - Streckad linje", ref y, LineTypes, "Continuous");
            AddComboBox(group, "TSysLTW" + number, caption + " - Linjebredd", ref y, LineWidths, "0.25");
            AddComboBox(group, "TLayDetD" + number, caption + " - Färg på detaljer", ref y, Colors, "ByLayer");
            AddComboBox(group, "TLayColD" + number, caption + " - Lagerfärg på detaljer", ref y, Colors, "7");

            panel.Controls.Add(group);
            panel.Name = caption;
            panel.Size = new Size(415, 320);
        }

        private static void AddComboBox(GroupBox group, string name, string text, ref int y, object[] items, string value)
        {
            ComboBox box = AddComboBox(group, name, text, ref y);
            box.Items.AddRange(items);
            box.Text = value;
        }

        private static void AddLabel(GroupBox group, string text, int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(11, y + 4);
            label.Text = text;
            group.Controls.Add(label);
        }

        internal static TextBox AddTextBox(GroupBox group, string name, string text, ref int y)
        {
            AddLabel(group, text, y);
            TextBox box = new TextBox();
            box.Name = name;
            box.Location = new Point(252, y);
            box.Size = new Size(128, 20);
            group.Controls.Add(box);
            y += 27;
            return box;
        }

        internal static ComboBox AddComboBox(GroupBox group, string name, string text, ref int y)
        {
            AddLabel(group, text, y);
            ComboBox box = new ComboBox();
            box.Name = name;
            box.Location = new Point(252, y);
            box.Size = new Size(128, 21);
            group.Controls.Add(box);
            y += 27;
            return box;
        }

        internal static ElementHost AddColorHost(GroupBox group, string name, string text, out MyNamespace.MyWPFUserControl child, ref int y)
        {
            AddLabel(group, text, y + 8);
            ElementHost host = new ElementHost();
            host.Name = name;
            host.Location = new Point(251, y);
            host.Size = new Size(131, 37);
            child = new MyNamespace.MyWPFUserControl();
            host.Child = child;
            group.Controls.Add(host);
            y += 40;
            return host;
        }
    }
}
