/*
 * The path editor that the drawing list lays over a SearchPath cell: a text box for the path and a
 * button (ButtonText, "...") that picks a folder. renderControl lays the two out in the current
 * size, the button taking the right third as the cell painting does.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ValbeVik
{
    public class TextAndButtonControl : UserControl
    {
        private readonly TextBox textBox;
        private readonly Button button;

        public TextAndButtonControl()
        {
            textBox = new TextBox();
            textBox.Name = "textBox";
            button = new Button();
            button.Name = "button";
            button.Click += button_Click;
            Controls.Add(textBox);
            Controls.Add(button);
            renderControl();
        }

        public override string Text
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        public string ButtonText
        {
            get { return button.Text; }
            set { button.Text = value; }
        }

        public void renderControl()
        {
            int buttonWidth = Width / 3;
            textBox.Location = new Point(0, 0);
            textBox.Size = new Size(Width - buttonWidth, Height);
            button.Location = new Point(Width - buttonWidth, 0);
            button.Size = new Size(buttonWidth, Height);
        }

        private void button_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = textBox.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    textBox.Text = dialog.SelectedPath;
                }
            }
        }
    }
}
