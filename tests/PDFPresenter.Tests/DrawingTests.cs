/*
 * Checks the drawing side of the presenter. It covers the GlassLayer tool cursors, how a page
 * image is fitted into the panel and copied to the projector Mirror, and a shape's text surviving
 * a round trip through StateStore. It also checks the highlighter helpers, the conversion between
 * panel pixels and annotation units, and the countdown that TimerConfiguration shows on the
 * projector. Each test gets a fresh 800x600 host form, a GlassLayer filling it and a mirror of the
 * same size. Annotation coordinates are in units where the paint area's width is 4096, on both
 * axes, so positions here are given in those units.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PDFPresenter.Tests {
    /// <summary>
    /// The glass layer and its projector window, joined as FrmMain joins them, on an 800x600 panel
    /// with a projector of the same size
    /// </summary>
    public class DrawingTests : IDisposable {
        private readonly Form host;
        private readonly GlassLayer glass;

        public DrawingTests() {
            // Queued window messages are processed first, before the new host form is made.
            TestEnv.DoEvents();
            host = new Form { ClientSize = new Size(800, 600) };
            glass = new GlassLayer { Dock = DockStyle.Fill };
            host.Controls.Add(glass);
            host.Show();
            // Making the mirror the same size as the panel means both fit a page the same way,
            // which the layout test compares.
            glass.CreateMirrorAt(new Rectangle(0, 0, 800, 600));
            TestEnv.DoEvents();
        }

        public void Dispose() {
            // The mirror is a separate window from the host, so it is disposed on its own before
            // the host.
            glass.MirrorForm.Dispose();
            host.Dispose();
        }

        [Fact]
        public void EachToolGetsTheCursorAtItsIndexAndAToolPastTheListTheArrow() {
            // toolCursors is a static list read by reflection. Index n belongs to the tool whose
            // value is n, so the tool values must run exactly from 1 to Count-1.
            GlassLayer.LoadCursors();
            List<Cursor> cursors = TestEnv.Field<List<Cursor>>(typeof(GlassLayer), "toolCursors");
            Assert.Equal(Enumerable.Range(1, cursors.Count - 1), Enum.GetValues(typeof(ToolType)).Cast<int>());
            foreach (ToolType tt in Enum.GetValues(typeof(ToolType))) {
                glass.CurrToolType = tt;
                Assert.Same(cursors[(int)tt], glass.Cursor);
            }
            Assert.Same(Cursors.Arrow, cursors[(int)ToolType.TTSelect]);
            // The eleven cursors from TTText onward are all different, which together with the
            // select tool's arrow makes 12, the number of tools.
            Assert.Equal(12, cursors.Skip(2).Distinct().Count() + 1);
            // A tool value one past the end of the list has no cursor, and the layer falls back to
            // the arrow.
            glass.CurrToolType = (ToolType)cursors.Count;
            Assert.Same(Cursors.Arrow, glass.Cursor);
        }

        [Fact]
        public void TheWholePageIsLetterboxedAndAHalfFillsTheHeightOnBothScreens() {
            // A 600x1600 page in the 800x600 panel is limited by height: the scale 600/1600 =
            // 0.375 gives 225x600, centred at x = (800-225)/2 = 287 after truncation.
            glass.CurrentPage = Path.Combine(TestEnv.MakePages(1, 600, 1600), "0001.png");
            Assert.Equal(new Rectangle(287, 0, 225, 600), glass.paintArea.Bounds);
            Assert.Equal(glass.paintArea.Bounds, glass.MirrorForm.paintArea.Bounds);
            // Top fills the height with the upper half: the scale 600/800 = 0.75 gives 450x1200,
            // centred at x 175. Bottom shifts the same area up by 600 so the lower half shows.
            glass.ShownPart = ImagePart.Top;
            Assert.Equal(new Rectangle(175, 0, 450, 1200), glass.paintArea.Bounds);
            Assert.Equal(glass.paintArea.Bounds, glass.MirrorForm.paintArea.Bounds);
            glass.ShownPart = ImagePart.Bottom;
            Assert.Equal(new Rectangle(175, -600, 450, 1200), glass.MirrorForm.paintArea.Bounds);
            glass.ShownPart = ImagePart.Whole;
            Assert.Equal(new Rectangle(287, 0, 225, 600), glass.MirrorForm.paintArea.Bounds);
        }

        [Fact]
        public void ARectangleTakesTypedTextSurvivesTheStoreAndIsDrawnWithItsPen() {
            glass.CurrentPage = Path.Combine(TestEnv.MakePages(1), "0001.png");
            // The rectangle is given in annotation units and is made before the tool is chosen.
            glass.Annotations.Add(new RectShape(glass, new Rectangle(400, 400, 2000, 1000), Color.Blue, Color.Transparent, Color.Blue));
            glass.CurrToolType = ToolType.TTRect;
            // The private key handler is called directly with the rectangle tool current, and the
            // typed 'A' becomes the rectangle's text. EndTextMode closes the entry before the list
            // is stored.
            TestEnv.Call(glass, "GlassLayer_KeyPress", glass, new KeyPressEventArgs('A'));
            glass.EndTextMode();

            string path = Path.Combine(TestEnv.NewFolder(), "a.state");
            // Assigning into a store loaded with auto-save writes the list to the file. A second,
            // non-saving Load then reads back a separate copy, so the RectShape and its text have
            // been through serialisation.
            StateStore.StateStore.Load(path, true)["page"] = glass.Annotations;
            RectShape stored = Assert.IsType<RectShape>(((List<GraphicalItem>)StateStore.StateStore.Load(path, false)["page"])[0]);
            Assert.Equal("A", stored.Text);
            using (Bitmap bmp = new Bitmap(2600, 1600)) {
                using (Graphics g = Graphics.FromImage(bmp)) {
                    // Draw is given no layer and draws straight onto the 2600x1600 bitmap in
                    // annotation units: the top edge at y 400 is blue at x 1000, and the inside
                    // point (500, 500) comes out white.
                    stored.Draw(null, g);
                }
                Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(1000, 400).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(500, 500).ToArgb());
            }
        }

        [Fact]
        public void AStrokeOnThePageIsDrawnOnTheProjectorUnlessItIsBlanked() {
            // The page matches the panel size, so one page pixel is one panel pixel. The stroke
            // from 1000 to 3000 units at y 1000 lands at about x 195 to 586, y 195 (1000 * 800 /
            // 4096 ≈ 195).
            glass.CurrentPage = Path.Combine(TestEnv.MakePages(1, 800, 600), "0001.png");
            FreeForm stroke = new FreeForm(glass, new Point(1000, 1000), Color.Red);
            stroke.AddPoint(new Point(3000, 1000));
            glass.Annotations.Add(stroke);
            Mirror mirror = glass.MirrorForm;
            using (Bitmap bmp = new Bitmap(800, 600)) {
                mirror.paintArea.DrawToBitmap(bmp, new Rectangle(0, 0, 800, 600));
                Color onStroke = bmp.GetPixel(400, 195);
                // Only strong red with little green is required here, not one exact colour.
                Assert.True(onStroke.R > 200 && onStroke.G < 100, onStroke.ToString());
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(400, 300).ToArgb());
                // ForcedBlank stops the mirror from drawing, and the same pixel then reads black.
                mirror.ForcedBlank = true;
                Assert.False(mirror.CanDraw);
                mirror.paintArea.DrawToBitmap(bmp, new Rectangle(0, 0, 800, 600));
                Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(400, 195).ToArgb());
            }
        }

        [Fact]
        public void TheHighlightersPassTheirDeviceContextBackToGdiPlus() {
            // Once a Graphics hands out its device context, further GDI+ calls on it throw until
            // the context is released. The closing DrawLine therefore passes only if both helpers
            // give the context back.
            using (Bitmap bmp = new Bitmap(200, 200)) {
                Graphics g = Graphics.FromImage(bmp);
                Chisel.DrawChisel(g, 10, ToolColour.CanaryBrush, new List<Point> { new Point(10, 10), new Point(150, 150) });
                GraphicalItem.HighlightRect(g, new Rectangle(10, 10, 50, 50), Chisel.GetFillColourMask(ToolColour.CanaryBrush));
                g.DrawLine(Pens.Black, 0, 0, 10, 10);
                g.Dispose();
            }
        }

        [Fact]
        public void CoordinatesScaleTo4096UnitsAndRoundHalvesUp() {
            // A width of 1024 makes one pixel four units: x 256 becomes 1024, and y 1 becomes 4,
            // because y is also scaled by the width.
            PictureBox paintArea = new PictureBox { Width = 1024 };
            Assert.Equal(new Point(1024, 4), GlassLayer.PaintAreaToAnnotationCoord(new Point(256, 1), paintArea));
            // Going back, 2/4 = 0.5 rounds up to 1 and 1/4 = 0.25 rounds down to 0.
            Assert.Equal(new Rectangle(64, 1, 1, 0), GlassLayer.AnnotationToPaintAreaCoord(new Rectangle(256, 2, 2, 1), paintArea));
            Assert.Equal(12d, GlassLayer.AnnotationToPaintAreaCoord((double)GlassLayer.AnnotationUnitFontHeight, paintArea));
            // ScaleInt(100, 4096, 1000) is 100 * 4096 / 1000 = 409.6, rounded to 410.
            Assert.Equal(410, GlassLayer.ScaleInt(100, 4096, 1000));
        }

        [Fact]
        public void TheTimerCountsMinutesDownOnTheProjector() {
            // The dialog writes to the mirror assigned here. Start with one minute shows 1:00 at
            // once, and after more than a second the text reads 0:59. Stop sets the text back to
            // null.
            using (TimerConfiguration timer = new TimerConfiguration { Mirror = glass.MirrorForm }) {
                timer.Show();
                TestEnv.Find<NumericUpDown>(timer).Value = 1;
                TestEnv.Find<Button>(timer, "Start").PerformClick();
                Assert.Equal("1:00", glass.MirrorForm.TimerText);
                TestEnv.DoEvents(1300);
                Assert.Equal("0:59", glass.MirrorForm.TimerText);
                TestEnv.Find<Button>(timer, "Stop").PerformClick();
                Assert.Null(glass.MirrorForm.TimerText);
            }
        }
    }
}
