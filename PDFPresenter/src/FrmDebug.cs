/*
 * Lists the displays and changes or reverts their resolutions, all through the shared
 * Displays.Instance. Selecting a display fills the resolution list. Set checks the chosen size
 * with SupportsResolution, then applies it at the display's current position. Revert calls
 * RevertResolutions. After either one, the display list is rebuilt so the new bounds appear. The
 * DebugMode box writes straight to Displays.Instance.DebugMode, and ListDisplays reads it back
 * each time the window is shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PDFPresenter {
    /// <summary>
    /// Lists the displays with their bounds, DPI and resolutions, and sets or reverts a display's
    /// resolution through Displays, or only pretends to in DebugMode.
    /// </summary>
    public class FrmDebug : Form {
        private readonly ListBox lstDisplays;
        private readonly ComboBox cboResolutions;
        private readonly CheckBox chkDebugMode;

        public FrmDebug() {
            Text = "Displays";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new Size(420, 220);
            lstDisplays = new ListBox { Bounds = new Rectangle(10, 10, 400, 100) };
            cboResolutions = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Bounds = new Rectangle(10, 120, 200, 24) };
            Button btnSet = new Button { Text = "Set", Bounds = new Rectangle(220, 119, 90, 26) };
            Button btnRevert = new Button { Text = "Revert", Bounds = new Rectangle(320, 119, 90, 26) };
            chkDebugMode = new CheckBox { Text = "DebugMode (pretend to change display modes)", Bounds = new Rectangle(10, 160, 400, 24) };
            Controls.AddRange(new Control[] { lstDisplays, cboResolutions, btnSet, btnRevert, chkDebugMode });
            lstDisplays.SelectedIndexChanged += (s, e) => ListResolutions();
            btnSet.Click += BtnSet_Click;
            btnRevert.Click += BtnRevert_Click;
            chkDebugMode.CheckedChanged += (s, e) => Displays.Instance.DebugMode = chkDebugMode.Checked;
            // VisibleChanged fires on hide as well as on show, so the list is rebuilt each time
            // FrmMain shows this window again.
            VisibleChanged += (s, e) => ListDisplays();
            // FrmMain shows this one window again each time, so closing it only hides it.
            FormClosing += (s, e) => {
                if (e.CloseReason == CloseReason.UserClosing) {
                    e.Cancel = true;
                    Hide();
                }
            };
        }

        private void ListDisplays() {
            // Keeps the old selection across the rebuild; -1, meaning none, becomes 0 so the first
            // display is chosen.
            int selected = Math.Max(lstDisplays.SelectedIndex, 0);
            // Setting Checked raises CheckedChanged, which writes the same value back to
            // Displays.Instance.
            chkDebugMode.Checked = Displays.Instance.DebugMode;
            lstDisplays.Items.Clear();
            for (int i = 0; i < Displays.Instance.Count; i++) {
                Rectangle b = Displays.Instance.GetDisplayBounds(i);
                // Pairs display i of Displays with Screen.AllScreens[i], so both must list the
                // displays in the same order.
                Size dpi = Displays.GetEffectiveDpi(Screen.AllScreens[i]);
                lstDisplays.Items.Add(string.Format("{0}: {1} x {2} at {3},{4}, {5} x {6} dpi", i, b.Width, b.Height, b.X, b.Y, dpi.Width, dpi.Height));
            }
            // If there are now fewer displays than the old index, nothing is selected.
            if (selected < lstDisplays.Items.Count) {
                // Setting SelectedIndex raises SelectedIndexChanged, which refills the resolution
                // list.
                lstDisplays.SelectedIndex = selected;
            }
        }

        private void ListResolutions() {
            cboResolutions.Items.Clear();
            List<Rectangle> modes = Displays.Instance.ResolutionsForDisplay(lstDisplays.SelectedIndex);
            if (modes != null) {
                foreach (Rectangle r in modes) {
                    // Items are stored as Size so BtnSet_Click can pattern-match them; the combo
                    // shows Size.ToString, e.g. {Width=1920, Height=1080}.
                    cboResolutions.Items.Add(new Size(r.Width, r.Height));
                }
            }
        }

        private void BtnSet_Click(object sender, EventArgs e) {
            int display = lstDisplays.SelectedIndex;
            // Nothing happens unless both a display and a resolution are chosen.
            if (display < 0 || !(cboResolutions.SelectedItem is Size size)) {
                return;
            }
            if (!Displays.Instance.SupportsResolution(display, size.Width, size.Height)) {
                MessageBox.Show(this, "Resolution not supported by display " + display, "Set resolution");
                return;
            }
            try {
                // Passes the display's current top-left corner, so only the size changes.
                Displays.Instance.SetResolution(display, Displays.Instance.GetDisplayBounds(display).Location, size);
            } catch (ArgumentException ex) {
                MessageBox.Show(this, ex.Message, "Set resolution");
            }
            ListDisplays();
        }

        private void BtnRevert_Click(object sender, EventArgs e) {
            try {
                Displays.Instance.RevertResolutions();
            } catch (ArgumentException ex) {
                MessageBox.Show(this, ex.Message, "Revert resolutions");
            }
            ListDisplays();
        }
    }
}
