/*
 * Covers the two libraries the presenter builds on. PDFImageGeneratorTests makes small PDFs with
 * PdfSharp and checks page dimensions and orientation, full and single-page renders into the
 * folder ImagesFolderFor names, a scrolled and cropped render under a comma-decimal culture, and
 * the refusal of bad input. StateStoreTests checks that auto-saved values come back in a fresh
 * instance, that without auto-save only Save and SaveTo write, and that RenewStore empties the
 * file. It also checks that an unreadable file is kept as .bak while the store starts empty.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using PDFProcessor;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using Xunit;

namespace PDFPresenter.Tests {
    /// <summary>
    /// Each PDF is made in a new folder, so its images folder starts with no images, as the
    /// Generate tests assert first.
    /// </summary>
    public class PDFImageGeneratorTests {
        /// <summary>
        /// A PDF with an A4 page for each entry, turned to landscape where it is true
        /// </summary>
        internal static string MakePdf(params bool[] landscape) {
            string path = Path.Combine(TestEnv.NewFolder(), "doc.pdf");
            using (PdfDocument doc = new PdfDocument()) {
                foreach (bool turned in landscape) {
                    PdfPage page = doc.AddPage();
                    // Setting 595x842 points gives an A4 portrait page, and Landscape is applied
                    // after the size. At 72 dpi such a portrait page renders at 595x842 pixels.
                    page.Width = XUnit.FromPoint(595);
                    page.Height = XUnit.FromPoint(842);
                    if (turned) {
                        page.Orientation = PageOrientation.Landscape;
                    }
                }
                doc.Save(path);
            }
            return path;
        }

        [Fact]
        public void GetPageDimensionsGivesEachPageInPointsWithItsOrientation() {
            // Sizes come back in points, so the portrait page is exactly 595x842.
            PageDimension[] pages = PDFImageGenerator.GetPageDimensions(MakePdf(false, true));
            Assert.Equal(2, pages.Length);
            Assert.False(pages[0].Landscape);
            Assert.Equal(new SizeF(595, 842), pages[0].SizePoints);
            Assert.True(pages[1].Landscape);
        }

        [Fact]
        public void GenerateRendersEveryPageIntoTheImagesFolder() {
            string pdf = MakePdf(false, false);
            Assert.False(PDFImageGenerator.ImagesAlreadyGenerated(pdf));
            // At 72 dpi one point is one pixel, and the images are named with four-digit page
            // numbers from 0001.png.
            PDFImageGenerator.Generate(pdf, 72);
            string folder = PDFImageGenerator.ImagesFolderFor(pdf);
            Assert.True(PDFImageGenerator.ImagesAlreadyGenerated(pdf));
            Assert.Equal(new[] { "0001.png", "0002.png" }, Array.ConvertAll(Directory.GetFiles(folder), Path.GetFileName));
            using (Image page = Image.FromFile(Path.Combine(folder, "0001.png"))) {
                Assert.Equal(new Size(595, 842), page.Size);
            }
        }

        [Fact]
        public void GenerateOfOnePageLeavesItUnderItsOwnNumber() {
            string pdf = MakePdf(false, true, false);
            string folder = PDFImageGenerator.ImagesFolderFor(pdf);
            // Asking for page 2 alone writes only 0002.png, even though no other page image exists
            // yet.
            PDFImageGenerator.Generate(pdf, 72, 2);
            Assert.Equal(new[] { "0002.png" }, Array.ConvertAll(Directory.GetFiles(folder), Path.GetFileName));

            // Rendered again once every page is there, the page replaces its own image alone.
            PDFImageGenerator.Generate(pdf, 72);
            // Re-rendering page 2 leaves three images, and the landscape second page has a
            // different size from the portrait first.
            PDFImageGenerator.Generate(pdf, 72, 2);
            string[] names = Array.ConvertAll(Directory.GetFiles(folder), Path.GetFileName);
            Array.Sort(names);
            Assert.Equal(new[] { "0001.png", "0002.png", "0003.png" }, names);
            using (Image first = Image.FromFile(Path.Combine(folder, "0001.png")), second = Image.FromFile(Path.Combine(folder, "0002.png"))) {
                Assert.Equal(new Size(595, 842), first.Size);
                Assert.NotEqual(first.Size, second.Size);
            }
        }

        [Fact]
        public void GenerateScrolledCroppedWritesItsZoomWithADecimalPointInAnyCulture() {
            string pdf = MakePdf(false);
            CultureInfo culture = CultureInfo.CurrentCulture;
            // German culture uses a comma as the decimal separator; the render must still succeed
            // with zoom 1.5, and the image takes the 300x200 crop size. The finally block restores
            // the culture for later tests.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try {
                PDFImageGenerator.GenerateScrolledCropped(pdf, 72, new Point(100, 50), 1.5, new Size(300, 200));
            } finally {
                CultureInfo.CurrentCulture = culture;
            }
            using (Image page = Image.FromFile(Path.Combine(PDFImageGenerator.ImagesFolderFor(pdf), "0001.png"))) {
                Assert.Equal(new Size(300, 200), page.Size);
            }
        }

        [Fact]
        public void GenerateRefusesABadPathOrResolution() {
            string pdf = MakePdf(false);
            string notPdf = Path.ChangeExtension(pdf, ".txt");
            File.Copy(pdf, notPdf);
            // A null path, a non-.pdf file and 71 dpi are each refused, and no images are left
            // behind; 72 dpi is accepted elsewhere.
            Assert.Throws<ArgumentNullException>(() => PDFImageGenerator.Generate(null, 96));
            Assert.Throws<ArgumentException>(() => PDFImageGenerator.Generate(notPdf, 96));
            Assert.Throws<ArgumentException>(() => PDFImageGenerator.Generate(pdf, 71));
            Assert.False(PDFImageGenerator.ImagesAlreadyGenerated(pdf));
        }
    }

    public class StateStoreTests {
        [Fact]
        public void AutoSavedValuesComeBackInAFreshInstance() {
            string path = Path.Combine(TestEnv.NewFolder(), "a.state");
            // Loading with true turns on auto-save, so the indexer's set writes the file at once.
            StateStore.StateStore store = StateStore.StateStore.Load(path, true);
            store["page"] = "3";
            StateStore.StateStore loaded = StateStore.StateStore.Load(path, false);
            Assert.Equal("3", loaded["page"]);
            Assert.Equal(new[] { "page" }, loaded.Keys);
            // A missing key reads as null rather than throwing.
            Assert.Null(loaded["missing"]);
        }

        [Fact]
        public void WithoutAutoSaveOnlySaveToWritesAndRenewStoreEmptiesTheFile() {
            string folder = TestEnv.NewFolder();
            string path = Path.Combine(folder, "a.state"), copy = Path.Combine(folder, "b.state");
            StateStore.StateStore store = StateStore.StateStore.Load(path, false);
            store["page"] = "3";
            // Without auto-save the value stays in memory, and a fresh Load of the file does not
            // see it.
            Assert.Null(StateStore.StateStore.Load(path, false)["page"]);
            Assert.True(store.SaveTo(copy));
            Assert.Equal("3", StateStore.StateStore.Load(copy, false)["page"]);
            store.Save();
            Assert.Equal("3", StateStore.StateStore.Load(path, false)["page"]);
            // A store loaded from the copy can itself SaveTo a third path.
            Assert.True(StateStore.StateStore.Load(copy, false).SaveTo(path + ".copy"));
            Assert.Equal("3", StateStore.StateStore.Load(path + ".copy", false)["page"]);
            // RenewStore empties the file on disk, as a fresh Load shows.
            store.RenewStore();
            Assert.Empty(StateStore.StateStore.Load(path, false).Keys);
        }

        [Fact]
        public void AnUnreadableFileLoadsAsAnEmptyStore() {
            string path = Path.Combine(TestEnv.NewFolder(), "a.state");
            File.WriteAllText(path, "not a store");
            // The unreadable content is kept in a .bak file and the store starts empty. It still
            // auto-saves new values to the original path.
            StateStore.StateStore store = StateStore.StateStore.Load(path, true);
            Assert.Empty(store.Keys);
            Assert.Equal("not a store", File.ReadAllText(path + ".bak"));
            store["x"] = 1;
            Assert.Equal(1, StateStore.StateStore.Load(path, false)["x"]);
        }
    }
}
