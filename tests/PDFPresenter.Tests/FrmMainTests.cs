/*
 * Drives FrmMain through its menu items' PerformClick and checks the effects on the GlassLayer,
 * the PageFavList, the projector Mirror, the Settings and the annotation StateStore file. Each
 * test builds its own RunningApp; disposing it closes every open form. Pages come either from
 * folders of blank PNGs or from a PDF rendered by PDFImageGenerator, and ShowPage lists a folder
 * and selects one page in it. Box and Live are shared helpers: a fixed red rectangle, and the
 * annotations not flagged Deleted, which is what the edit-menu checks compare.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PDFPresenter.Properties;
using PDFProcessor;
using Xunit;

namespace PDFPresenter.Tests {
    /// <summary>
    /// What the main window does, through its menu handlers
    /// </summary>
    public class FrmMainTests {
        /// <summary>
        /// Each call makes a new rectangle at (400, 400), 800x400 annotation units, so two boxes
        /// differ as objects but share OuterRect.
        /// </summary>
        private static RectShape Box(GlassLayer glass) {
            return new RectShape(glass, new Rectangle(400, 400, 800, 400), Color.Red, Color.Transparent, Color.Red);
        }

        /// <summary>
        /// Items flagged Deleted are left out, so delete and redo show up as changes in this count.
        /// </summary>
        private static List<GraphicalItem> Live(GlassLayer glass) {
            return glass.Annotations.Where(gi => !gi.Deleted).ToList();
        }

        [Fact]
        public void StartsWithItsResourcesTheSplashAndTheProjectorOnDisplayOne() {
            using (RunningApp app = new RunningApp()) {
                Assert.NotNull(TestEnv.Field<ToolStripButton>(app.Form, "tbSelect").Image);
                Assert.Single(TestEnv.Field<ImageList>(app.Form, "imlMainMenu").Images);
                Assert.NotNull(app.Form.Icon);
                // After the 100 ms that RunningApp waits, the splash is still up with its first
                // progress text, and the mirror already covers display 1.
                SplashScreen splash = TestEnv.Field<SplashScreen>(app.Form, "splash");
                Assert.True(splash.Visible);
                Assert.Equal("Loading . . .", splash.ProgressText);
                Assert.Equal(Displays.Instance.GetDisplayBounds(1), app.Glass.MirrorForm.Bounds);
                Assert.True(app.Glass.MirrorForm.Visible);
            }
        }

        [Fact]
        public void OpeningAPdfRendersAndListsItsPagesAndShowsThePageLastShown() {
            // This is three portrait pages; page2 is the image of the second page in the PDF's
            // images folder.
            string pdf = PDFImageGeneratorTests.MakePdf(false, false, false);
            string page2 = Path.Combine(PDFImageGenerator.ImagesFolderFor(pdf), "0002.png");
            // These settings give the source folder, the current file name, and FilePages as that
            // file name, then $$, then the page path. LoadPDFFileAtPage reads them to pick the
            // page to show.
            Settings.Default.PDFSourceFolder = Path.GetDirectoryName(pdf);
            Settings.Default.CurrFile = "doc.pdf";
            Settings.Default.FilePages = "doc.pdf$$" + page2;
            using (RunningApp app = new RunningApp()) {
                TestEnv.Call(app.Form, "LoadPDFFileAtPage");
                Assert.Equal(3, app.List.ImagePaths.Count);
                Assert.Equal(page2, app.Glass.CurrentPage);
                Assert.Equal("2 / 3", app.List.IndexAndLength);
                // The title is the program name, the file name, three spaces and the list's
                // position text.
                Assert.Equal("PDF Projector - doc.pdf   2 / 3", app.Form.Text);
                Assert.True(app.Glass.MirrorForm.CanDraw);
            }
            // Reload rereads the saved settings; the saved FilePages still names page 2, and Trim
            // allows for whitespace around it.
            Settings.Default.Reload();
            Assert.Equal("doc.pdf$$" + page2, Settings.Default.FilePages.Trim());
        }

        [Fact]
        public void AFavouriteIsListedUnderFavouritesAndKeptInTheStoreFile() {
            string folder = TestEnv.MakePages(3);
            using (RunningApp app = new RunningApp()) {
                // ShowPage switches the list to pages when needed, so the list is visible here.
                string page = app.ShowPage(folder, 3);
                Assert.True(app.List.Visible);
                app.Click("addFavouriteToolStripMenuItem");
                // Favourites replaces the listed pages with the favourite ones, so page 3 is
                // listed and page 1 is not. The favourite is also saved in the store file under
                // Favourites, and clicking the item again hides the list.
                app.Click("favouritesToolStripMenuItem");
                Assert.Contains(page, app.List.ImagePaths);
                Assert.DoesNotContain(Path.Combine(folder, "0001.png"), app.List.ImagePaths);
                Assert.Contains(page, (List<string>)StateStore.StateStore.Load(app.StorePath, false)["Favourites"]);
                app.Click("favouritesToolStripMenuItem");
                Assert.False(app.List.Visible);
            }
        }

        [Fact]
        public void BlackAndHideMirrorEachLastUntilChosenAgain() {
            using (RunningApp app = new RunningApp()) {
                app.ShowPage(TestEnv.MakePages(1), 1);
                Mirror mirror = app.Glass.MirrorForm;
                Assert.True(mirror.CanDraw);
                // Blackout is a toggle: the first click blanks the mirror and the second lets it
                // draw again.
                app.Click("blackoutToolStripMenuItem");
                Assert.True(mirror.ForcedBlank);
                Assert.False(mirror.CanDraw);
                app.Click("blackoutToolStripMenuItem");
                Assert.True(mirror.CanDraw);
                app.Click("hideMirrorToolStripMenuItem");
                Assert.False(mirror.Visible);
                // Resizing the main window and letting 100 ms of messages run does not bring the
                // hidden mirror back; the menu item does.
                app.Form.Width -= 20;
                TestEnv.DoEvents(100);
                Assert.False(mirror.Visible);
                app.Click("hideMirrorToolStripMenuItem");
                Assert.True(mirror.Visible);
            }
        }

        [Fact]
        public void APagesAnnotationsComeBackAfterAPageChangeAndFollowTheEditMenu() {
            string folder = TestEnv.MakePages(2);
            using (RunningApp app = new RunningApp()) {
                app.ShowPage(folder, 1);
                RectShape first = Box(app.Glass), last = Box(app.Glass);
                app.Glass.Annotations.Add(first);
                app.Glass.Annotations.Add(last);
                // Delete last flags the newer box, and redo brings it back.
                app.Click("deletelastToolStripMenuItem");
                Assert.Equal(new[] { first }, Live(app.Glass));
                app.Click("redoToolStripMenuItem");
                Assert.Equal(2, Live(app.Glass).Count);

                // Page 2 starts with no annotations, and going back to page 1 restores both boxes,
                // so annotations follow their page across page changes.
                app.ShowPage(folder, 2);
                Assert.Empty(app.Glass.Annotations);
                app.ShowPage(folder, 1);
                Assert.Equal(2, Live(app.Glass).Count);

                // The first box is selected by writing the private selectedList by reflection.
                TestEnv.SetField(app.Glass, "selectedList", new List<GraphicalItem> { app.Glass.Annotations[0] });
                app.Click("cutToolStripMenuItem");
                Assert.Single(Live(app.Glass));
                app.ShowPage(folder, 2);
                // Paste on page 2 adds one copy, 32 units lower and to the right of the cut box
                // (400 becomes 432), with the same 800x400 size.
                app.Click("pasteToolStripMenuItem");
                Assert.Single(Live(app.Glass));
                Assert.Equal(new Rectangle(432, 432, 800, 400), Live(app.Glass)[0].OuterRect());
                app.Click("deleteAllToolStripMenuItem");
                Assert.Empty(Live(app.Glass));
            }
        }

        [Fact]
        public void QuittingStoresTheAnnotationsOfThePageOnScreen() {
            string page, storePath;
            using (RunningApp app = new RunningApp()) {
                page = app.ShowPage(TestEnv.MakePages(1), 1);
                storePath = app.StorePath;
                app.Glass.Annotations.Add(Box(app.Glass));
                // Closing the form stores the page's annotations, under the key that
                // GetRelativePagePath gives for the page.
                app.Form.Close();
            }
            List<GraphicalItem> stored = (List<GraphicalItem>)StateStore.StateStore.Load(storePath, false)[GlassLayer.GetRelativePagePath(page)];
            Assert.IsType<RectShape>(Assert.Single(stored));
        }

        [Fact]
        public void ClearStorageEmptiesAnnotationsAndFavouritesOnlyAfterOk() {
            string folder = TestEnv.MakePages(2);
            using (RunningApp app = new RunningApp()) {
                string page = app.ShowPage(folder, 1);
                app.Glass.Annotations.Add(Box(app.Glass));
                app.Click("addFavouriteToolStripMenuItem");
                // The next modal box is answered Cancel, so nothing is cleared: the box and the
                // favourite both stay.
                app.AnswerNextMessageBox(DialogResult.Cancel);
                app.Click("clearstorageToolStripMenuItem");
                Assert.Single(app.Glass.Annotations);
                Assert.Contains(page, (List<string>)app.Glass.AnnotationStore["Favourites"]);

                app.AnswerNextMessageBox(DialogResult.OK);
                // After OK, the annotations, the favourites and the Thumbnails folder under local
                // app data are gone. Page 1 is still empty after a page change, so nothing is
                // restored from storage.
                app.Click("clearstorageToolStripMenuItem");
                Assert.Empty(app.Glass.Annotations);
                Assert.Empty((List<string>)app.Glass.AnnotationStore["Favourites"]);
                Assert.False(Directory.Exists(Path.Combine(Application.LocalUserAppDataPath, "Thumbnails")));
                app.ShowPage(folder, 2);
                app.ShowPage(folder, 1);
                Assert.Empty(app.Glass.Annotations);
            }
        }

        [Fact]
        public void DrawingGivesABlankPageWhoseBackgroundAndTitleOutliveDeleteAll() {
            using (RunningApp app = new RunningApp()) {
                // Hand drawing makes a new page, selects it in the list, switches the list to
                // favourites and sets GraphicalItem.txt.
                app.Click("handDrawingToolStripMenuItem");
                string page = app.Glass.CurrentPage;
                Assert.True(PageFavList.IsHandDrawn(page));
                Assert.Equal(page, app.List.SelectedImagePath);
                Assert.True(app.Form.FavouritesSelected);
                Assert.NotNull(GraphicalItem.txt);

                app.Glass.Annotations.Add(Box(app.Glass));
                app.Glass.HandDrawnTakeHomeFolder = TestEnv.NewFolder();
                // SaveIfHandDrawn writes the page as the page name plus .png into
                // HandDrawnTakeHomeFolder.
                app.Glass.SaveIfHandDrawn(page);
                using (Bitmap saved = new Bitmap(Path.Combine(app.Glass.HandDrawnTakeHomeFolder, page + ".png"))) {
                    // The box's left edge, halfway down, is converted to panel pixels and reads
                    // red in the saved image, so the image is saved at panel scale.
                    Rectangle box = GlassLayer.AnnotationToPaintAreaCoord(Box(app.Glass).OuterRect(), app.Glass.paintArea);
                    Assert.Equal(Color.Red.ToArgb(), saved.GetPixel(box.Left, box.Top + box.Height / 2).ToArgb());
                }
                // On a hand-drawn page, delete all leaves two live items: the background and the
                // blank title. Once text mode ends, the title's text starts with "Hand-drawn ".
                app.Click("deleteAllToolStripMenuItem");
                List<GraphicalItem> live = Live(app.Glass);
                Assert.Equal(2, live.Count);
                Assert.True(live[0].IsBackGround);
                Assert.True(live[1].IsBlankTitle);
                app.Glass.EndTextMode();
                Assert.StartsWith("Hand-drawn ", live[1].Text);
            }
        }

        [Fact]
        public void CaptureMakesAPageOfTheProjectorImage() {
            using (RunningApp app = new RunningApp()) {
                app.ShowPage(TestEnv.MakePages(1), 1);
                // Capture saves the projector image at the mirror's size as a new hand-drawn page
                // in local app data, and leaves the mirror shown.
                app.Click("captureToolStripMenuItem");
                string page = app.Glass.CurrentPage;
                Assert.True(PageFavList.IsHandDrawn(page));
                using (Image captured = Image.FromFile(Path.Combine(Application.LocalUserAppDataPath, page + ".png"))) {
                    Assert.Equal(app.Glass.MirrorForm.Size, captured.Size);
                }
                Assert.True(app.Glass.MirrorForm.Visible);
                Assert.False(app.Form.MirrorHidden);

                // When the mirror is hidden, capturing keeps it hidden and MirrorHidden stays
                // true.
                app.Click("hideMirrorToolStripMenuItem");
                app.Click("captureToolStripMenuItem");
                Assert.False(app.Glass.MirrorForm.Visible);
                Assert.True(app.Form.MirrorHidden);
            }
        }
    }
}
