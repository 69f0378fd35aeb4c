/*
 * Stands in for the product's attribute mapping tool XSLBuilder (XML2XML, a separate library):
 * the mapper window and the callback slot it copies through. The window lists the attribute names
 * of SourceXML and of TargetXML (the name of each <attribute> element) and the pairs of
 * MappingFileName (<map source="" target=""/>); Koppla adds a pair, Spara writes the pairs back,
 * Verkställ (Apply) copies each mapped attribute in the open drawing through CopyAttributePointer.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace XSLBuilder
{
    public static class GblVal
    {
        /// <summary>Gives targetTag the value of sourceTag; false where that could not be done.</summary>
        public delegate bool CopyAttribute(string sourceTag, string targetTag);

        public static CopyAttribute CopyAttributePointer;
    }

    public class XSLMapper : Form
    {
        public string SourceXML { get; set; }
        public string TargetXML { get; set; }
        public string MappingFileName { get; set; }

        public ListBox lstSource, lstTarget;
        public ListView lstMappings;
        public Button btnApply;
        public Label lblStatus;

        public XSLMapper()
        {
            Text = "Attributmappning";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            ClientSize = new Size(640, 400);
            Controls.Add(new Label { Text = "Källattribut:", Location = new Point(12, 10), Size = new Size(150, 20) });
            Controls.Add(new Label { Text = "Målattribut:", Location = new Point(172, 10), Size = new Size(150, 20) });
            Controls.Add(new Label { Text = "Mappning:", Location = new Point(332, 10), Size = new Size(150, 20) });
            lstSource = new ListBox { Location = new Point(12, 32), Size = new Size(150, 290) };
            lstTarget = new ListBox { Location = new Point(172, 32), Size = new Size(150, 290) };
            lstMappings = new ListView { Location = new Point(332, 32), Size = new Size(296, 290), View = View.Details, FullRowSelect = true };
            lstMappings.Columns.Add("Källa", 140);
            lstMappings.Columns.Add("Mål", 140);
            lblStatus = new Label { Location = new Point(12, 332), Size = new Size(616, 20) };
            Button link = new Button { Text = "Koppla", Location = new Point(12, 362), Size = new Size(80, 26) };
            Button unlink = new Button { Text = "Ta bort", Location = new Point(98, 362), Size = new Size(80, 26) };
            Button save = new Button { Text = "Spara", Location = new Point(184, 362), Size = new Size(80, 26) };
            btnApply = new Button { Text = "Verkställ", Location = new Point(462, 362), Size = new Size(80, 26) };
            Button close = new Button { Text = "Stäng", Location = new Point(548, 362), Size = new Size(80, 26) };
            link.Click += (s, e) =>
            {
                if (lstSource.SelectedItem != null && lstTarget.SelectedItem != null)
                    lstMappings.Items.Add(new ListViewItem(new[] { lstSource.SelectedItem.ToString(), lstTarget.SelectedItem.ToString() }));
            };
            unlink.Click += (s, e) => { foreach (ListViewItem item in lstMappings.SelectedItems) lstMappings.Items.Remove(item); };
            save.Click += (s, e) => SaveMappings();
            btnApply.Click += (s, e) => Apply();
            close.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { lstSource, lstTarget, lstMappings, lblStatus, link, unlink, save, btnApply, close });
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                lstSource.Items.AddRange(AttributeNames(SourceXML));
                lstTarget.Items.AddRange(AttributeNames(TargetXML));
                XmlDocument doc = new XmlDocument();
                doc.Load(MappingFileName);
                foreach (XmlElement map in doc.GetElementsByTagName("map"))
                {
                    lstMappings.Items.Add(new ListViewItem(new[] { map.GetAttribute("source"), map.GetAttribute("target") }));
                }
            }
            catch (Exception ex)
            {
                lblStatus.Text = ex.Message;
            }
        }

        private static object[] AttributeNames(string file)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            return doc.GetElementsByTagName("attribute").Cast<XmlElement>().Select(a => (object)a.GetAttribute("name")).ToArray();
        }

        private void SaveMappings()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("mappings");
            doc.AppendChild(root);
            foreach (ListViewItem item in lstMappings.Items)
            {
                XmlElement map = doc.CreateElement("map");
                map.SetAttribute("source", item.SubItems[0].Text);
                map.SetAttribute("target", item.SubItems[1].Text);
                root.AppendChild(map);
            }
            doc.Save(MappingFileName);
            lblStatus.Text = "Sparad: " + MappingFileName;
        }

        /// <summary>Copies every mapped attribute and tells how many were copied.</summary>
        public void Apply()
        {
            int copied = 0;
            foreach (ListViewItem item in lstMappings.Items)
            {
                if (GblVal.CopyAttributePointer(item.SubItems[0].Text, item.SubItems[1].Text)) copied++;
            }
            lblStatus.Text = copied + " av " + lstMappings.Items.Count + " attribut kopierade.";
        }
    }
}
