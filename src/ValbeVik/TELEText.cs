/*
 * The text settings panel of the main window's text tab: text style, text height and the text
 * colours. Controls[0] is the group box whose named controls are the settings keys.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ValbeVik
{
    public class TELEText : UserControl
    {
        private readonly GroupBox groupBoxtext;
        public ComboBox TTEXTSTYLE;
        public ComboBox TTEXTHOJD;
        public TextBox TCOLTXT;
        public TextBox TCOLTXTL;

        public TELEText()
        {
            groupBoxtext = new GroupBox();
            groupBoxtext.Name = "groupBoxtext";
            groupBoxtext.Text = "Text";
            groupBoxtext.Location = new Point(10, 9);
            groupBoxtext.Size = new Size(393, 150);

            int y = 22;
            TTEXTSTYLE = PanelLayout.AddComboBox(groupBoxtext, "TTEXTSTYLE", "Textstil", ref y);
            TTEXTHOJD = PanelLayout.AddComboBox(groupBoxtext, "TTEXTHOJD", "Ange texthöjd", ref y);
            TTEXTHOJD.Items.AddRange(PanelLayout.TextHeights);
            TCOLTXT = PanelLayout.AddTextBox(groupBoxtext, "TCOLTXT", "Textfärg", ref y);
            TCOLTXTL = PanelLayout.AddTextBox(groupBoxtext, "TCOLTXTL", "Textfärg ledningsnummer", ref y);

            Controls.Add(groupBoxtext);
            Name = "TELEText";
            Size = new Size(415, 170);
        }
    }
}
