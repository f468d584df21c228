using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDFPresenter {
    /// <summary>
    /// Names the program and its version, and says what is being loaded. One that can be
    /// dismissed closes on a click; one that cannot closes itself a few seconds after its text
    /// last changed.
    /// </summary>
    public class SplashScreen : Form {
        private readonly Label lblProgress;
        private readonly Timer closeTimer = new Timer { Interval = 3000 };

        public SplashScreen() {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            BackColor = Color.White;
            Size = new Size(400, 200);
            Label lblTitle = new Label {
                Text = "PDF Projector",
                Font = new Font("Arial", 24, FontStyle.Bold),
                TextAlign = ContentAlignment.MiddleCenter,
                Bounds = new Rectangle(0, 30, 400, 50),
            };
            Label lblVersion = new Label {
                Text = "Version " + Application.ProductVersion,
                TextAlign = ContentAlignment.MiddleCenter,
                Bounds = new Rectangle(0, 85, 400, 25),
            };
            lblProgress = new Label {
                TextAlign = ContentAlignment.MiddleCenter,
                Bounds = new Rectangle(0, 130, 400, 40),
            };
            Controls.AddRange(new Control[] { lblTitle, lblVersion, lblProgress });
            foreach (Control c in Controls) {
                c.Click += Splash_Click;
            }
            Click += Splash_Click;
            closeTimer.Tick += (s, e) => Close();
            FormClosed += (s, e) => closeTimer.Dispose();
        }

        /// <summary>
        /// Whether a click closes the splash
        /// </summary>
        public bool CanDismiss { get; set; }

        /// <summary>
        /// Shows the splash with this text and paints it at once, since the work that follows
        /// holds the UI thread.
        /// </summary>
        public string ProgressText {
            get { return lblProgress.Text; }
            set {
                lblProgress.Text = value;
                Show();
                // Lets the window be mapped and painted before the UI thread is held.
                Application.DoEvents();
                Refresh();
                closeTimer.Stop();
                closeTimer.Enabled = !CanDismiss;
            }
        }

        /// <summary>
        /// Keeps the splash in front of the projector window, when there is one
        /// </summary>
        public void SetMirror(Mirror m) {
            TopMost = m != null;
        }

        private void Splash_Click(object sender, EventArgs e) {
            if (CanDismiss) {
                Close();
            }
        }
    }
}
