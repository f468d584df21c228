/*
 * Draws a rectangle annotation: GraphicalItem's own drawing first, then the item's rectangle
 * outlined with its pen colour and width.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDFPresenter {
    [Serializable]
    public class RectShape : GraphicalItem {
        public RectShape(GlassLayer s, Rectangle r, Color pc, Color fc, Color tc) : base(s, r, pc, fc, tc) {}

        public override void Draw(Control p, Graphics g) {
            // Any typed text, on its fill, goes under the outline.
            base.Draw(p, g);
            // A fully transparent pen colour (alpha 0) draws no outline.
            if (penColour.A != 0)
                using (Pen outline = new Pen(penColour, PenWidth))
                    g.DrawRectangle(outline, giRect);
        }
    }
}
