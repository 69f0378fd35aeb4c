using System;
using System.Drawing;
using System.Windows.Forms;

namespace ValbeVik
{
    /// <summary>
    /// The wait window shown while a project or the drawing list loads. Its caller shows it on a
    /// thread of its own with a message loop (Application.Run) and sets GblVal.SliderCompleted
    /// when the work is done; the window then closes and ends that loop.
    /// </summary>
    public class frmSliderN : Form
    {
        private Label lblText;
        private ProgressBar progressBar1;
        private System.Windows.Forms.Timer timer1;

        public frmSliderN()
        {
            lblText = new Label();
            lblText.Name = "lblText";
            lblText.Text = "Laddar, vänta...";
            lblText.Location = new Point(12, 12);
            lblText.Size = new Size(296, 20);

            progressBar1 = new ProgressBar();
            progressBar1.Name = "progressBar1";
            progressBar1.Style = ProgressBarStyle.Marquee;
            progressBar1.Location = new Point(12, 38);
            progressBar1.Size = new Size(296, 20);

            timer1 = new System.Windows.Forms.Timer();
            timer1.Interval = 100;
            timer1.Tick += timer1_Tick;

            Controls.Add(lblText);
            Controls.Add(progressBar1);
            ClientSize = new Size(320, 72);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ControlBox = false;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.CenterScreen;
            Text = GblVal.productcaption;
            // The timer starts on the thread that shows the window, so it ticks in that loop.
            Load += (s, e) => timer1.Start();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            if (!GblVal.SliderCompleted)
            {
                return;
            }
            timer1.Stop();
            Close();
            Application.ExitThread();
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
