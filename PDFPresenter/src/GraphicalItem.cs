/*
 * Defines an annotation rectangle, drawn over a page on a GlassLayer, that can carry text, a fill
 * colour and a pen colour, and can be copied to and read from the clipboard as a serialized list.
 * Text is edited in place through one static AutoSizeTextBox. Edit creates and places that box,
 * RefreshEdit redraws the mirror view as the text changes, and EndEdit copies the text back, grows
 * the rectangle to fit and removes the box. The outer bounds are cached in a field that is not
 * serialized, so the cache is empty after deserialization and is recalculated on first use. Draw
 * paints either the text or, when there is no text, a white fill or a masked highlight.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace PDFPresenter
{
    /// <summary>
    /// Serializable lets a list of items travel through the clipboard; the NonSerialized fields
    /// (surface, Deleted, outerRect) come back with default values, so a pasted item has a null
    /// surface until one is assigned.
    /// </summary>
    [Serializable]
    public class GraphicalItem
    {
        public static List<GraphicalItem> ClipBoardItems
        {
            set
            {
                // A null or empty list leaves the clipboard unchanged, and a null entry fails the
                // type test below, so the setter returns without copying anything.
                if (value != null && value.Count != 0)
                {
                    foreach (GraphicalItem gi in value)
                    {
                        if (!(gi is GraphicalItem))
                            return;
                    }

                    IDataObject data=new DataObject(
                        GraphicalItemClipFormat.Name, 
                        value
                        );
                    Clipboard.SetDataObject(data, copy: true);  // copy == keep on clipboard after exit
                }
            }
            get
            {
                // The getter returns null when the clipboard holds no data in the custom format.
                if (Clipboard.GetDataObject() is IDataObject clip &&
                    clip.GetDataPresent(GraphicalItemClipFormat.Name))
                    return (List<GraphicalItem>)clip.GetData(
                        GraphicalItemClipFormat.Name);
                else
                    return null;
            }
        }

        /// <summary>
        /// Owning layer; Edit, EndEdit and RefreshEdit all reach the paint area and annotation list
        /// through it.
        /// </summary>
        [NonSerialized]
        public GlassLayer surface;
        [NonSerialized]
        public bool Deleted;

        [NonSerialized]
        public static int blueBkMask, blueBkRop;

        /// <summary>
        /// Shared by every item, so only one item's text can be edited at a time.
        /// </summary>
        [NonSerialized]
        public static AutoSizeTextBox txt = null;

        protected string theText;
        [NonSerialized]
        private Rectangle outerRect = new Rectangle(0, 0, 0, 0);

        protected Rectangle giRect;
        protected Color penColour;
        protected Color fillColour;
        protected Color txtColour;

        [NonSerialized]
        public static System.Windows.Forms.DataFormats.Format
                GraphicalItemClipFormat =
                  DataFormats.GetFormat("MLGraphicalItems");

        public const float PenWidth = 6;

        public string Text { get { return theText; } }

        /// <summary>
        /// True for a plain highlighter stroke: the fill is not fully transparent, it is not white,
        /// and there is no text. For example, a half-transparent yellow fill with null text gives
        /// true.
        /// </summary>
        public bool IsHighlight
        {
            get
            {
                return fillColour.A != 0 && fillColour != Color.White &&
                   (theText == null || theText == string.Empty);
            }
        }

        public bool IsInvisible()
        {
            return
                penColour == Color.Transparent &&
                fillColour == Color.Transparent &&
                theText == null;
        }

        public GraphicalItem(GlassLayer s,
                        Rectangle r, Color pc, Color fc, Color tc)
        {
            surface = s;
            giRect = r;
            penColour = pc;
            fillColour = fc;
            // Goes through the property setter, so a yellow text colour is already replaced by
            // black at construction.
            TextColour = tc;
            theText = null;
        }

        public Color PenColour
        {
            get
            {
                return penColour;
            }
            // Once the pen is Transparent, every later assignment is ignored, so an item built
            // without an edge never gets one.
            set
            {
                if (penColour != Color.Transparent)
                    penColour = value;
            }
        }

        public Color TextColour
        {
            get
            {
                return txtColour;
            }
            set
            {
                // yellow text is ugly on yellow highlighter
                if (value == Color.Yellow)
                    txtColour = Color.Black;
                else
                    txtColour = value;
            }
        }

        public virtual void MoveBy(Point p)
        {
            giRect.Offset(p);
            outerRect.Width = 0;    // MUST force recalc
        }

        /// <summary>
        /// A width of 0 marks the cache as stale; MoveBy sets it, and deserialization leaves it
        /// that way.
        /// </summary>
        public Rectangle OuterRect()
        {
            //  MUST calculate outerRect because it is [NonSerialized]
            if (outerRect.Width == 0)
                outerRect = CalcOuterRect();
            return outerRect;
        }

        public virtual Rectangle CalcOuterRect()
        {
            return giRect;
        }

        public bool WithinRect(Rectangle r)
        {
            return r.Contains(OuterRect());
        }

        public bool Contains(Point p)
        {
            return OuterRect().Contains(p);
        }

        /// <summary>
        /// The whole rectangle p must lie inside giRect, not the outer bounds, and the item must be
        /// live and hold non-empty text.
        /// </summary>
        public bool TextFoundAt(Rectangle p)
        {
            return !Deleted && giRect.Contains(p) && theText != null && theText.Length > 0;
        }

        public bool IsBackGround
        {
            get
            {
                return
                    penColour == Color.White &&
                    fillColour == Color.White &&
                    txtColour == Color.White;
            }
        }

        /// <summary>
        /// Only the fill is compared; the text is not checked.
        /// </summary>
        public bool IsBlankTitle
        {
            get
            {
                return
                    fillColour == ToolColour.HandDrawnTitleColour;
            }
        }

        /// <summary>
        /// Any box still open is closed first; if txt is still set afterwards, no new box is
        /// created.
        /// </summary>
        public void Edit(string initStr)
        {
            EndTextBox();   // deals with possibility of previous not ended

            if (txt == null)
            {
                txt = AutoSizeTextBox.Instance(this);
                txt.Visible = false;
                surface.Controls.Add(txt);
                txt.Parent = surface;   // ensures scrolled OK!

                // The box is a child of surface rather than of the paint area, so the rectangle is
                // offset by the paint area's location, then shrunk one pixel on each side to sit
                // inside the border. For example, a converted rectangle (10,10,100,40) becomes
                // (11,11,98,38) before the offset.
                Rectangle paintAreaRect = GlassLayer.AnnotationToPaintAreaCoord(giRect, surface.paintArea);
                paintAreaRect.Offset(surface.paintArea.Location);
                paintAreaRect.X += 1;
                paintAreaRect.Y += 1;
                paintAreaRect.Width -= 2;
                paintAreaRect.Height -= 2;
                txt.Bounds = paintAreaRect;
                txt.Font = new Font("Arial", surface.PaintAreaFontHeight());
                txt.ForeColor = txtColour;
                // force fill colour to be white if transparent (for lasso text)
                if (fillColour.A != 255)
                    fillColour = Color.White;
                txt.BackColor = fillColour;
                // Matches Draw, which centres text whenever the pen is visible.
                if (penColour.A != 0)
                    txt.TextAlign = HorizontalAlignment.Center;

                txt.BorderStyle = BorderStyle.FixedSingle;
                txt.Multiline = true;
                txt.AcceptsReturn = true;
                txt.AcceptsTab = true;

                txt.Text = initStr;
                txt.SelectionStart = initStr.Length;

                txt.Visible = true;

                txt.BringToFront();
                txt.Refresh();
                txt.Focus();
            }
        }

        /// <summary>
        /// The text is measured in annotation units with the unit font, and the rectangle only ever
        /// grows. For example, a measured size of 80.2 x 18 makes the width at least 86 and the
        /// height at least 23.
        /// </summary>
        public void EndEdit()
        {
            if (txt!=null)
            {
                theText = txt.Text;
                SizeF sz;

                using (Graphics g = surface.paintArea.CreateGraphics())
                {
                    using (Font f = new Font("Arial", GlassLayer.AnnotationUnitFontHeight))
                    {
                        sz = g.MeasureString(theText, f);
                    }
                }
                // resize to fit
                if (giRect.Width < sz.Width + 6.5)
                    giRect.Width = (int)(sz.Width + 6.5);
                if (giRect.Height < sz.Height + 5.5)
                    giRect.Height = (int)(sz.Height + 5.5);

                txt.Visible = false;
                surface.Controls.Remove(txt);
                AutoSizeTextBox.Release();
                txt = null;

                // Empty text on a non-title item clears its fill, and if it has no pen either, the
                // item is removed from the layer's annotations.
                if (theText.Length == 0)
                {
                    if (fillColour != ToolColour.HandDrawnTitleColour)
                    {
                        fillColour = Color.Transparent;
                        if (penColour == Color.Transparent)
                            surface.Annotations.Remove(this);
                    }
                }

                // A title left blank gets a generated label with the current time, so a title item
                // never ends up with blank text.
                if (fillColour == ToolColour.HandDrawnTitleColour &&
                    theText.Trim().Length == 0)
                    theText = "Hand-drawn " + DateTime.Now.ToString("MMM dd hh:mm");

                surface.ForceRepaint();
            }
        }

        /// <summary>
        /// Does nothing without an open box, a surface or a mirror form; otherwise it measures
        /// against the mirror's paint area and repaints only the item's area there.
        /// </summary>
        public void RefreshEdit()
        {
            if (txt == null || surface == null)
                return;

            Mirror m = surface.MirrorForm;

            if (m != null)
            {
                theText = txt.Text;
                SizeF sz;

                using (Graphics g = m.paintArea.CreateGraphics())
                {
                    using (Font f = new Font("Arial", GlassLayer.AnnotationUnitFontHeight))
                    {
                        sz = g.MeasureString(theText, f);
                    }
                }

                // resize to fit
                if (giRect.Width < sz.Width + 6.5)
                    giRect.Width = (int)(sz.Width + 6.5);
                if (giRect.Height < sz.Height + 5.5)
                    giRect.Height = (int)(sz.Height + 5.5);

                // Grown by 2 pixels on each side, and for an Ellipse passed through MulByRootTwo,
                // so the invalidated area covers the item's edge; Update then paints it at once.
                Rectangle annRect = giRect;
                annRect.X -= 2;
                annRect.Y -= 2;
                annRect.Width += 4;
                annRect.Height += 4;

                if (this is Ellipse)
                    annRect = Ellipse.MulByRootTwo(annRect);

                Rectangle paintAreaRect = GlassLayer.AnnotationToPaintAreaCoord(annRect, m.paintArea);
                m.paintArea.Invalidate(paintAreaRect);

                m.paintArea.Update();

            }
        }

        /// <summary>
        /// Closes whichever box is open, no matter which item owns it.
        /// </summary>
        public static void EndTextBox()
        {
            if (txt!=null)
                txt.CloseEdit();
        }

        /// <summary>
        /// With text, the fill is painted and the text is centred for highlights and edged items,
        /// or placed top-left otherwise. Without text, only a white fill or a partly transparent
        /// fill is painted here.
        /// </summary>
        public virtual void Draw(Control p, Graphics g)
        {
            if (theText != null && theText.Length > 0)
            {
                using (SolidBrush fill = new SolidBrush(fillColour))
                    g.FillRectangle(fill, giRect);
                using (SolidBrush textBrush = new SolidBrush(txtColour))
                using (Font f = new Font("Arial", GlassLayer.AnnotationUnitFontHeight))
                {
                    if (IsHighlight || penColour.A != 0)
                    {
                        StringFormat format = StringFormat.GenericDefault;
                        format.Alignment = StringAlignment.Center;
                        format.LineAlignment = StringAlignment.Center;

                        g.DrawString(theText, 
                            f, textBrush,
                            new RectangleF(giRect.X, giRect.Y,
                            giRect.Width, giRect.Height),
                            format
                            );
                    }
                    else
                    {
                        // The cast binds first, so the offset is 6/2 = 3 pixels below the top and
                        // 4 pixels in from the left.
                        g.DrawString(theText, f,
                            textBrush, new Point(
                                giRect.X + 4,
                                giRect.Y + (int)PenWidth/2));
                    }
                }
            }
            else
            {
                if (fillColour == Color.White)
                    //  fill overides edge colour
                    using (SolidBrush fill = new SolidBrush(fillColour))
                        g.FillRectangle(fill, giRect);
                else if (fillColour.A != 0 && fillColour.A != 255)
                {
                    int mask = Chisel.GetFillColourMask(fillColour);
                    HighlightRect(g, giRect, mask);
                }
            }
        }

        public void DrawMarquee(Graphics g)
        {
            g.DrawRectangle(Pens.Black, OuterRect());
        }

        public static void HighlightRect(Graphics g, Rectangle r, int mask)
        {
            PointF[] lt = new PointF[2];
            lt[0].X = r.Left;
            lt[0].Y = r.Top;
            lt[1].X = r.Right;
            lt[1].Y = r.Bottom;

            // Raw GDI calls on the HDC ignore the Graphics transform, so the corners are converted
            // to device coordinates first.
            g.TransformPoints(CoordinateSpace.Device, CoordinateSpace.World, lt);

            // While the HDC is held the Graphics object must not be used; it is released at the
            // end, after the raster op is reset to R2_COPYPEN.
            IntPtr hdc = g.GetHdc();
            // R2_MASKPEN ANDs what is drawn with the pixels already there, so dark content
            // underneath stays dark.
            SafeNativeMethods.SetROP2((int)hdc, (int)BinaryRasterOp.R2_MASKPEN);
            int brush = SafeNativeMethods.CreateSolidBrush(mask);
            brush = SafeNativeMethods.SelectObject((int)hdc, brush);
            int original = SafeNativeMethods.SelectObject((int)hdc, SafeNativeMethods.GetStockObject(8));    // NULL_BRUSH

            SafeNativeMethods.Rectangle((int)hdc, (int)lt[0].X, (int)lt[0].Y, (int)lt[1].X, (int)lt[1].Y);

            brush = SafeNativeMethods.SelectObject((int)hdc, brush);
            SafeNativeMethods.SelectObject((int)hdc, original);

            SafeNativeMethods.SetROP2((int)hdc, (int)BinaryRasterOp.R2_COPYPEN);
            SafeNativeMethods.DeleteObject(brush);
            g.ReleaseHdc(hdc);

        }

    }
}
