using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace ValbeVik
{
    /// <summary>
    /// A small modal window for a step that takes a while: once shown it runs DoWork on a worker
    /// thread, moves its bar by GblVal.ThreadIndex when Total is known (otherwise the bar just
    /// runs), and closes itself when the work is done. An error is shown before it closes.
    /// </summary>
    public class ProgressForm : Form
    {
        protected Label lblText;
        protected ProgressBar progressBar1;
        private System.Windows.Forms.Timer timer1;
        private Thread worker;
        private Exception failure;

        public ProgressForm(string text)
        {
            lblText = new Label();
            lblText.Name = "lblText";
            lblText.Text = text;
            lblText.Location = new Point(12, 12);
            lblText.Size = new Size(360, 20);

            progressBar1 = new ProgressBar();
            progressBar1.Name = "progressBar1";
            progressBar1.Location = new Point(12, 38);
            progressBar1.Size = new Size(360, 20);

            timer1 = new System.Windows.Forms.Timer();
            timer1.Interval = 100;
            timer1.Tick += timer1_Tick;

            Controls.Add(lblText);
            Controls.Add(progressBar1);
            ClientSize = new Size(384, 72);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = GblVal.productcaption;
            Shown += ProgressForm_Shown;
        }

        /// <summary>The work the window stands for.</summary>
        protected virtual void DoWork()
        {
        }

        /// <summary>How far GblVal.ThreadIndex counts when the work is done; 0 when unknown.</summary>
        protected virtual int Total
        {
            get { return 0; }
        }

        private void ProgressForm_Shown(object sender, EventArgs e)
        {
            if (Total > 0)
            {
                progressBar1.Maximum = Total;
            }
            else
            {
                progressBar1.Style = ProgressBarStyle.Marquee;
            }
            worker = new Thread(() =>
            {
                try
                {
                    DoWork();
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
            });
            worker.IsBackground = true;
            worker.Start();
            timer1.Start();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            if (Total > 0)
            {
                progressBar1.Value = Math.Max(0, Math.Min(progressBar1.Maximum, GblVal.ThreadIndex));
            }
            if (worker.IsAlive)
            {
                return;
            }
            timer1.Stop();
            if (failure != null)
            {
                MessageBox.Show(this, "Fel: " + failure.Message, GblVal.productcaption);
            }
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                timer1.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
