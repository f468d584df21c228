/*
 * Each tick of the one-second WinForms timer takes a second off the count and writes it to
 * Mirror.TimerText as m:ss. At zero, on Stop or on close, the text is set to null, so nothing
 * shows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDFPresenter {
    /// <summary>
    /// Counts a number of minutes down on the projector window, a second at a time.
    /// </summary>
    public class TimerConfiguration : Form {
        private readonly NumericUpDown nudMinutes;
        /// <summary>
        /// This WinForms Timer raises Tick on the UI thread, so Tick can set Mirror properties
        /// directly.
        /// </summary>
        private readonly Timer ticker = new Timer { Interval = 1000 };
        private int secondsLeft;

        public TimerConfiguration() {
            Text = "Timer";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new Size(260, 80);
            Label lblMinutes = new Label { Text = "Minutes:", Bounds = new Rectangle(10, 14, 70, 20) };
            nudMinutes = new NumericUpDown { Minimum = 1, Maximum = 180, Value = 5, Bounds = new Rectangle(90, 10, 60, 24) };
            Button btnStart = new Button { Text = "Start", Bounds = new Rectangle(10, 44, 110, 26) };
            Button btnStop = new Button { Text = "Stop", Bounds = new Rectangle(140, 44, 110, 26) };
            btnStart.Click += (s, e) => StartTimer();
            btnStop.Click += (s, e) => StopTimer();
            Controls.AddRange(new Control[] { lblMinutes, nudMinutes, btnStart, btnStop });
            ticker.Tick += Ticker_Tick;
            // Stopping on close clears the projector's timer text, so an old time is not left on
            // screen.
            FormClosed += (s, e) => { StopTimer(); ticker.Dispose(); };
        }

        /// <summary>
        /// The projector window that shows the time left
        /// </summary>
        public Mirror Mirror { get; set; }

        private void StartTimer() {
            // For example, 5 minutes gives 300 seconds, shown as 5:00 at once, before the first
            // tick. Starting again while running restarts from the full count.
            secondsLeft = (int)nudMinutes.Value * 60;
            ShowTimeLeft();
            ticker.Start();
        }

        private void StopTimer() {
            ticker.Stop();
            // With no Mirror the count still runs, but nothing is shown.
            if (Mirror != null) {
                Mirror.TimerText = null;
            }
        }

        private void Ticker_Tick(object sender, EventArgs e) {
            secondsLeft--;
            // The tick that takes 1 to 0 stops the timer, so 0:00 is never shown; the text goes
            // from 0:01 to none.
            if (secondsLeft <= 0) {
                StopTimer();
            } else {
                ShowTimeLeft();
            }
        }

        private void ShowTimeLeft() {
            if (Mirror != null) {
                // For example, 125 seconds shows as 2:05; D2 pads the seconds to two digits.
                Mirror.TimerText = string.Format("{0}:{1:D2}", secondsLeft / 60, secondsLeft % 60);
            }
        }
    }
}
