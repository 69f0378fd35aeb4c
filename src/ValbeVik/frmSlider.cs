/*
 * The splash window RunUI shows on its own thread while the licence is checked. It closes, and
 * ends its thread's message loop, once GblVal.SliderCompleted is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ValbeVik
{
    public class frmSlider : Form
    {
        private readonly Timer watch = new Timer { Interval = 200 };

        public frmSlider()
        {
            Text = GblVal.productcaption;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(320, 70);
            Controls.Add(new Label { Text = GblVal.productcaption + " startar...", Location = new Point(12, 10), Size = new Size(296, 20) });
            Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Location = new Point(12, 36), Size = new Size(296, 20) });
            watch.Tick += Watch_Tick;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Started here, so the timer runs on the thread that shows the window.
            watch.Start();
        }

        private void Watch_Tick(object sender, EventArgs e)
        {
            if (GblVal.SliderCompleted)
            {
                watch.Stop();
                Close();
                Application.ExitThread();
            }
        }
    }
}
