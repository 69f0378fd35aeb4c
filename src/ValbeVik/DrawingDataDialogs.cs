using System;
using System.Drawing;
using System.Windows.Forms;
using iutility;

namespace ValbeVik
{
    /// <summary>
    /// Edits a drawing's title-block data: one text box a field, named by its key. A field shown
    /// as GblVal.VARIES differs between the selected drawings and is left alone unless changed.
    /// On OK the boxes' values go back into the map.
    /// </summary>
    public class DrawingDataDialog : Form
    {
        private TableLayoutPanel fields;
        private Button btnOK;
        private Button btnCancel;
        private DataMap data;

        public string DrawingName;

        public DrawingDataDialog(string caption)
        {
            fields = new TableLayoutPanel();
            fields.Name = "fields";
            fields.ColumnCount = 2;
            fields.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160));
            fields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            fields.AutoScroll = true;
            fields.Location = new Point(12, 12);
            fields.Size = new Size(460, 400);
            fields.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            btnOK = new Button();
            btnOK.Name = "btnOK";
            btnOK.Text = "OK";
            btnOK.Location = new Point(316, 422);
            btnOK.Size = new Size(75, 23);
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.Click += btnOK_Click;

            btnCancel = new Button();
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "Avbryt";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(397, 422);
            btnCancel.Size = new Size(75, 23);
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            Controls.Add(fields);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(484, 457);
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = caption;
            Load += DrawingDataDialog_Load;
        }

        protected DataMap Data
        {
            get { return data; }
            set { data = value; }
        }

        private void DrawingDataDialog_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(DrawingName))
            {
                Text += " - " + DrawingName;
            }
            if (data == null)
            {
                data = new DataMap();
            }
            fields.RowCount = data.Count;
            foreach (string key in data.GetKeys())
            {
                Label label = new Label();
                label.Text = key;
                label.AutoSize = true;
                label.Anchor = AnchorStyles.Left;
                TextBox box = new TextBox();
                box.Name = key;
                box.Text = data.GetStrParam(key);
                box.Dock = DockStyle.Fill;
                fields.Controls.Add(label);
                fields.Controls.Add(box);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            data.Append(DataConverter.CtlsToDataMap(fields.Controls));
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>Edits the data of the selected drawings from the drawing list.</summary>
    public class ritningdata : DrawingDataDialog
    {
        public ritningdata() : base("Ritningsdata")
        {
        }

        public DataMap Formdata
        {
            get { return Data; }
            set { Data = value; }
        }
    }

    /// <summary>Edits the attributes of selected drawings that came from TELEREG.</summary>
    public class frmEditAttribute : DrawingDataDialog
    {
        public frmEditAttribute() : base("Redigera attribut")
        {
        }

        public DataMap FormData
        {
            get { return Data; }
            set { Data = value; }
        }
    }
}
