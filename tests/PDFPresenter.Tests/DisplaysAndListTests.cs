/*
 * Checks two parts of the presenter against the real desktop. The first is the Displays singleton:
 * its bounds are compared with Screen.AllScreens, and display 1 gets a new resolution through the
 * FrmDebug window and is then reverted. The second is PageFavList, filled from a folder of page
 * images, checked for which files it keeps, their order, its position text and when PageChanged
 * fires. The first test needs a second screen that offers at least one mode other than its current
 * size.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PDFPresenter.Tests {
    public class DisplaysAndListTests {
        [Fact]
        public void DisplaysFollowTheXScreensAndTheDebugWindowSetsAndRevertsAResolution() {
            Displays displays = Displays.Instance;
            // Display i is Screen.AllScreens[i] in the same order, so index 1 below is the second
            // screen.
            Assert.Equal(Screen.AllScreens.Select(s => s.Bounds), Enumerable.Range(0, displays.Count).Select(displays.GetDisplayBounds));
            Rectangle first = displays.GetDisplayBounds(1);
            // This is any size display 1 offers other than its current one; First throws if it
            // offers only the current size.
            Size other = displays.ResolutionsForDisplay(1).Select(r => r.Size).First(s => s != first.Size);

            using (FrmDebug debug = new FrmDebug()) {
                debug.Show();
                ListBox list = TestEnv.Find<ListBox>(debug);
                ComboBox modes = TestEnv.Find<ComboBox>(debug);
                Assert.Equal(displays.Count, list.Items.Count);
                list.SelectedIndex = 1;
                // Selecting a Size value directly only works because the combo box lists Size
                // values.
                modes.SelectedItem = other;
                TestEnv.Find<Button>(debug, "Set").PerformClick();
                // Set keeps the display's location and changes only its size.
                Assert.Equal(new Rectangle(first.Location, other), displays.GetDisplayBounds(1));
                TestEnv.Find<Button>(debug, "Revert").PerformClick();
                Assert.Equal(first, displays.GetDisplayBounds(1));

                // With the check box on, a SetResolution call leaves the bounds as they were; the
                // box is cleared again before the form is disposed.
                TestEnv.Find<CheckBox>(debug).Checked = true;
                displays.SetResolution(1, first.Location, other);
                Assert.Equal(first, displays.GetDisplayBounds(1));
                TestEnv.Find<CheckBox>(debug).Checked = false;
            }
            // A 123x45 size that the display does not offer is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => displays.SetResolution(1, first.Location, new Size(123, 45)));
            // Calling RevertResolutions after the earlier revert still leaves display 1 at its
            // first bounds.
            displays.RevertResolutions();
            Assert.Equal(first, displays.GetDisplayBounds(1));
        }

        [Fact]
        public void ThePagesAreTheFoldersNumberedPngsInPageOrder() {
            string folder = TestEnv.MakePages(2);
            // Renaming page 2 to 0010.png and copying page 1 under three other names shows that
            // only four-digit names count as pages, sorted by name: notes.png and 12.png are left
            // out.
            File.Move(Path.Combine(folder, "0002.png"), Path.Combine(folder, "0010.png"));
            foreach (string other in new[] { "0002.png", "notes.png", "12.png" }) {
                File.Copy(Path.Combine(folder, "0001.png"), Path.Combine(folder, other));
            }
            using (Form host = new Form()) {
                PageFavList list = new PageFavList();
                host.Controls.Add(list);
                host.Show();
                int changes = 0;
                list.PageChanged += (s, e) => changes++;
                list.PopulateFromPDFImagesFolder(folder);
                Assert.Equal(new[] { "0001.png", "0002.png", "0010.png" }, list.ImagePaths.Select(Path.GetFileName));
                // Nothing is selected right after populating, so the position text is empty.
                Assert.Equal(string.Empty, list.IndexAndLength);

                list.SelectedImagePath = Path.Combine(folder, "0010.png");
                // Selecting a page raises PageChanged once, and the text shows its 1-based
                // position over the page count.
                Assert.Equal(1, changes);
                Assert.Equal("3 / 3", list.IndexAndLength);
                // Setting null clears the selection without raising PageChanged.
                list.SelectedImagePath = null;
                Assert.Equal(1, changes);
                Assert.Null(list.SelectedImagePath);
            }
        }
    }
}
