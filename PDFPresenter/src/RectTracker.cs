using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace PDFPresenter {
    /// <summary>
    /// Rubber-band feedback while the left button is held down on a control. The band is drawn
    /// reversibly in screen coordinates, so drawing it twice leaves nothing behind. Every result
    /// is in the control's pixels.
    /// </summary>
    public class RectTracker {
        private readonly Control ctrl;

        public RectTracker(Control c) {
            ctrl = c;
        }

        /// <summary>
        /// A rectangle from (x, y) to where the button is released, with a positive size.
        /// </summary>
        public Rectangle TrackRect(int x, int y) {
            Point move = Follow(x, y, (from, to) => ControlPaint.DrawReversibleFrame(Span(from, to), Color.Black, FrameStyle.Dashed));
            return Span(new Point(x, y), new Point(x + move.X, y + move.Y));
        }

        /// <summary>
        /// Left/Top is the start and Right/Bottom the end of the line, so the size may be negative.
        /// </summary>
        public Rectangle TrackLine(int x, int y) {
            Point move = Follow(x, y, (from, to) => ControlPaint.DrawReversibleLine(from, to, Color.Black));
            return new Rectangle(x, y, move.X, move.Y);
        }

        /// <summary>
        /// Drags the outline of r and returns how far it was moved.
        /// </summary>
        public Point DragRect(int x, int y, Rectangle r) {
            Rectangle screenRect = ctrl.RectangleToScreen(r);
            return Follow(x, y, (from, to) => {
                Rectangle moved = screenRect;
                moved.Offset(to.X - from.X, to.Y - from.Y);
                ControlPaint.DrawReversibleFrame(moved, Color.Black, FrameStyle.Dashed);
            });
        }

        private static Rectangle Span(Point a, Point b) {
            return Rectangle.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
        }

        /// <summary>
        /// Keeps messages flowing until the left button is up, drawing the band from the start to
        /// the mouse in screen coordinates, and returns the mouse's move.
        /// </summary>
        private Point Follow(int x, int y, Action<Point, Point> drawBand) {
            Point start = ctrl.PointToScreen(new Point(x, y));
            Point last = start;
            drawBand(start, last);
            while ((Control.MouseButtons & MouseButtons.Left) != 0) {
                Application.DoEvents();
                Point now = Control.MousePosition;
                if (now != last) {
                    drawBand(start, last);
                    last = now;
                    drawBand(start, last);
                }
                Thread.Sleep(10);
            }
            drawBand(start, last);
            return new Point(last.X - start.X, last.Y - start.Y);
        }
    }
}
