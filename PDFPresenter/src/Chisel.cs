/*
 * Draws freehand strokes and single segments as wide solid lines through GDI with a mask raster
 * operation, so each stroke darkens what lies beneath instead of covering it. Draw and DrawLine
 * both turn the annotation-unit chisel width into a paint-area pen width and pass their points to
 * DrawChisel. DrawChisel works directly on the Graphics' device context and restores its pen and
 * raster mode before handing it back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PDFPresenter {
    [System.Serializable]
    public class Chisel : FreeForm {

        public Chisel(GlassLayer s, Point mDown, Color pc) : base(s, mDown, pc) {}

        public const int AnnotationUnitChiselWidth = 56;

        public int PaintAreaChiselWidth() {
            return GlassLayer.AnnotationToPaintAreaCoord(AnnotationUnitChiselWidth, surface.paintArea);
        }
        /// <summary>
        /// The base bounds grow vertically by one pen width, half above and half below, so the
        /// thick stroke's top and bottom edges fall inside.
        /// </summary>
        public override Rectangle CalcOuterRect() {
            Rectangle r = base.CalcOuterRect();
            r.Y -= PaintAreaChiselWidth() / 2;
            r.Height += PaintAreaChiselWidth();
            return r;
        }

        public override void Draw(Control pa, Graphics g) {
            PictureBox ctrl = (PictureBox)pa;
            if (ctrl == null) return;
            // DrawChisel needs a starting point plus at least one more point for its polyline
            // array.
            if (ptList.Count < 2) return;
            int penWidth = GlassLayer.AnnotationToPaintAreaCoord(Chisel.AnnotationUnitChiselWidth, ctrl);
            Chisel.DrawChisel(g, penWidth, penColour, ptList);
            System.GC.Collect();
        }

        private static List<Point> ptPair;
        /// <summary>
        /// One static two-point list is reused, cleared and refilled on each call.
        /// </summary>
        public static void DrawLine(Graphics g, PictureBox paintArea, Point p1, Point p2,
                                    Color c) {
            int penWidth = GlassLayer.AnnotationToPaintAreaCoord(Chisel.AnnotationUnitChiselWidth, paintArea);
            if (ptPair == null) {
                ptPair = new List<Point>(2);
            }
            ptPair.Clear();
            ptPair.Add(p1);
            ptPair.Add(p2);
            DrawChisel(g, penWidth, c, ptPair);
        }

        /// <summary>
        /// Packs RGB into a GDI COLORREF with red in the low byte and alpha dropped. For example,
        /// (0,160,0) gives 160&lt;&lt;8 = 0x00A000.
        /// </summary>
        public static int GetFillColourMask(Color col) {
            return col.R + (col.G << 8) + (col.B << 16);
        }

        public unsafe static void DrawChisel(Graphics g,
                                             int penWidth,
                                             Color color,
                                             List<Point> ptList) {

            GraphicsContainer graphicsContainer = g.BeginContainer();
            Point[] pts = ptList.ToArray();
            // GDI calls on the raw HDC ignore the GDI+ world transform, so the points are
            // converted to device coordinates first.
            g.TransformPoints(CoordinateSpace.Device, CoordinateSpace.World, pts);

            IntPtr hdcPtr = g.GetHdc();
            int hdc = (int)hdcPtr;
            int gdiColourMask = Chisel.GetFillColourMask(color);
            
            // R2_MASKPEN sets each pixel to the screen colour AND the pen colour. A yellow stroke
            // stays yellow over white but turns black over pure blue.
            SafeNativeMethods.SetROP2(hdc, (int)BinaryRasterOp.R2_MASKPEN);

            int pen = SafeNativeMethods.CreatePen(0, penWidth, gdiColourMask); // PS_SOLID
            // SelectObject returns the previous pen, so pen now holds the old one. The second swap
            // puts the old pen back and returns the created pen so it can be deleted.
            pen = SafeNativeMethods.SelectObject(hdc, pen);
            
            // The first point goes to MoveToEx, and the rest fill this array for PolylineTo.
            var win32Points = new SafeNativeMethods.Win32Point[pts.Length - 1];
            for (int i = 1; i < pts.Length; ++i) {
                win32Points[i - 1].x = pts[i].X;
                win32Points[i - 1].y = pts[i].Y;
            }

            fixed (SafeNativeMethods.Win32Point* p = win32Points) {
                SafeNativeMethods.MoveToEx(hdc, pts[0].X, pts[0].Y, IntPtr.Zero);
                SafeNativeMethods.PolylineTo(hdc, p, win32Points.Length);
            }
            
            pen = SafeNativeMethods.SelectObject(hdc, pen);
            
            SafeNativeMethods.SetROP2(hdc, (int)BinaryRasterOp.R2_COPYPEN);
            SafeNativeMethods.DeleteObject(pen);

            // The HDC goes back as GetHdc gave it; a pointer need not survive the trip through int.
            g.ReleaseHdc(hdcPtr);
            g.EndContainer(graphicsContainer);

        }
    }
}
