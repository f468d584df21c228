/*
 * Draws a text bubble. giRect holds the text box, and the ellipse drawn around it is √2 larger
 * about the same centre, so the box's corners lie on the ellipse.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace PDFPresenter {
    [Serializable]
    public class Ellipse : GraphicalItem {
        /// <summary>
        /// Scales width and height by 724/1024, about 1/√2, and keeps the centre. A width of 100 at
        /// X 0 becomes 69 at X 16. Integer division loses a little, so MulByRootTwo of 69 returns
        /// 97, not 100. Sizes above about two million overflow the multiply.
        /// </summary>
        public static Rectangle DivByRootTwo(Rectangle r) {
            int x = r.X + r.Width / 2;
            int y = r.Y + r.Height / 2;
            r.Width *= 724; // 512 * Math.Sqrt(2);
            r.Height *= 724;
            r.Width /= 1024;
            r.Height /= 1024;
            r.X = x - r.Width / 2;
            r.Y = y - r.Height / 2;
            return r;
        }

        public static Rectangle MulByRootTwo(Rectangle r) {
            int x = r.X + r.Width / 2;
            int y = r.Y + r.Height / 2;
            r.Width *= 1024;
            r.Height *= 1024;
            r.Width /= 724; // 512 * Math.Sqrt(2);
            r.Height /= 724;
            r.X = x - r.Width / 2;
            r.Y = y - r.Height / 2;
            return r;
        }

        public override Rectangle CalcOuterRect() {
            return MulByRootTwo(giRect);
        }

        public Ellipse(GlassLayer s, Rectangle r, Color pc, Color fc, Color tc) : base(s, r, pc, fc, tc) {
            giRect = DivByRootTwo(r);
        }

        /// <summary>
        /// The white fill and the text appear only when there is text, and the text is centred in
        /// the inner box. The outline is drawn only when the pen colour is not fully transparent.
        /// </summary>
        public override void Draw(Control p, Graphics g) {
            Rectangle outerRect = MulByRootTwo(giRect);
            using (Font theFont = new Font("Arial", GlassLayer.AnnotationUnitFontHeight)) {
                if (theText != null && theText.Length > 0) {
                    using (SolidBrush fill = new SolidBrush(Color.White), textBrush = new SolidBrush(txtColour)) {
                        g.FillEllipse(fill, outerRect);
                        StringFormat sf = StringFormat.GenericDefault;
                        sf.Alignment = StringAlignment.Center;
                        sf.LineAlignment = StringAlignment.Center;
                        g.DrawString(theText, theFont, textBrush, new RectangleF(giRect.X, giRect.Y, giRect.Width, giRect.Height), sf);
                    }
                }
            }
            if (penColour.A != 0)
                using (Pen outline = new Pen(penColour, PenWidth))
                    g.DrawEllipse(outline, outerRect);
        }
    }
}
