/*
 * Stores a freehand stroke on a GlassLayer as a list of points, starting at the mouse-down
 * position and extended through AddPoint, which also keeps the text box rectangle centred on the
 * latest accepted point. MoveBy shifts the base rectangle and every point together. CalcOuterRect
 * derives the bounds from the points and any text box. Draw joins consecutive points with lines,
 * and EndPointList trims spare list capacity once the stroke is finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace PDFPresenter
{
    [Serializable]
    public class FreeForm : GraphicalItem
    {
        // Points in the GraphicalItem

        protected List<Point> ptList;

        private bool hasArrowHead;

        private const int TBWidth = 120;
        private const int TBHeight = 30;

        /// <summary>
        /// The text box starts as a 120x30 rectangle centred on mDown, e.g. mDown (200,100) gives
        /// location (140,85); a Transparent pen colour makes the fill passed to the base a
        /// translucent yellow.
        /// </summary>
        public FreeForm(GlassLayer s, Point mDown, Color pc)
            : base(s, new Rectangle(new Point(mDown.X - (TBWidth / 2), mDown.Y - (TBHeight / 2)), new Size(TBWidth, TBHeight)),
                  pc, pc == Color.Transparent ? Color.FromArgb(64, 255, 255, 0) : Color.Transparent, pc)
        {
            ptList = new List<Point>(1024);
            ptList.Add(mDown);
            hasArrowHead = false;
        }

        // Change the GisRect and the GIPoints when moving by an offset

        public override void MoveBy(Point p)
        {
            base.MoveBy(p);
            // Point is a struct, so each element is copied, offset and written back; offsetting
            // the indexer result directly would change only a temporary copy.
            for (int i = 0; i < ptList.Count; i++)
            {
                Point tmp = ptList[i];
                tmp.Offset(p.X, p.Y);
                ptList[i] = tmp;
            }
        }

        public override Rectangle CalcOuterRect()
        {
            if (ptList.Count <= 0)
            {
                return new Rectangle(0, 0, 0, 0);
            }

            Point tmp = ptList[0];
            int left, right, top, bottom;
            left = right = tmp.X;
            top = bottom = tmp.Y;

            // The else-if is sound because the first point seeds both left and right, so no later
            // value can be below one and above the other.
            for (int i = 1; i < ptList.Count; i++)
            {
                tmp = ptList[i];
                if (tmp.X < left)
                {
                    left = tmp.X;
                }
                else if (tmp.X > right)
                {
                    right = tmp.X;
                }

                if (tmp.Y < top)
                {
                    top = tmp.Y;
                }
                else if (tmp.Y > bottom)
                {
                    bottom = tmp.Y;
                }
            }

            // If there is text, include the text box in the outer rectangle

            if (theText != null && theText.Length > 0)
            {
                if (giRect.Left < left)
                {
                    left = giRect.X;
                }
                if (giRect.Right > right)
                {
                    right = giRect.Right;
                }

                if (giRect.Top < top)
                {
                    top = giRect.Top;
                }
                if (giRect.Bottom > bottom)
                {
                    bottom = giRect.Bottom;
                }
            }

            // A little adjustment if the 'width' or the 'height' are too small

            if (bottom - top < 16)
            {
                top = (bottom + top - 16) / 2;
                bottom = top + 16;
            }
            if (right - left < 16)
            {
                left = (right + left - 16) / 2;
                right = left + 16;
            }

            return new Rectangle(left, top, right - left, bottom - top);
        }

        public void SetArrow()
        {
            hasArrowHead = true;
        }

        public void AddPoint(Point nxtPt)
        {
            // Relies on the list holding at least one point, which the constructor ensures.
            Point oldPt = ptList[ptList.Count - 1];
            int xOff = oldPt.X - nxtPt.X;
            int yOff = oldPt.Y - nxtPt.Y;
            // If close points reject it.
            // This stops too many points in the list.

            if (xOff <= 1 && xOff >= -1 && yOff <= 1 && yOff >= -1)
            {
                return;
            }
            ptList.Add(nxtPt);
            giRect.Location = new Point(nxtPt.X - (TBWidth / 2), nxtPt.Y - (TBHeight / 2));
        }

        public void EndPointList()
        {
            // Releases the 1024-point preallocation; later AddPoint calls still work, the list
            // simply grows again.
            ptList.Capacity = ptList.Count;
        }

        // Display on the Glass Layer - lines joining the points,
        // and a rectangle around the text if there is any

        public override void Draw(Control pa, Graphics g)
        {
            Pen p = new Pen(penColour, PenWidth); // '2' invisible on rotated page
            p.EndCap = LineCap.Round;
            // The arrow cap is used only for a two-point stroke and sits at the start, i.e. the
            // first point recorded.
            if (ptList.Count == 2 && hasArrowHead)
            {
                using (AdjustableArrowCap aCap = new AdjustableArrowCap(6, 8))
                    p.CustomStartCap = aCap;
            }
            else
            {
                p.StartCap = LineCap.Round;
            }
            // A single point has no segment to draw, so it is shown as a 3-pixel dot.
            if (ptList.Count == 1)
            {
                Point tmp = ptList[0];
                using (SolidBrush dot = new SolidBrush(penColour))
                    g.FillEllipse(dot, tmp.X - 1.5f, tmp.Y - 1.5f, 3, 3);
            }
            for (int i = 1; i < ptList.Count; i++)
            {
                g.DrawLine(p, ptList[i - 1], ptList[i]);
            }

            base.Draw(pa, g);

            // Now also draw the text cloud

            if (theText != null && theText.Length > 0)
            {
                // The text box outline uses the same pen as the stroke.
                g.DrawRectangle(p, giRect);
            }
            p.Dispose();
        }
    }
}
