/*
 * Renders single glyphs of the Segoe MDL2 Assets icon font as square anti-aliased images, either
 * on a fresh bitmap filled with BackColor or drawn over a given image. The font size is fixed at
 * construction from the pixel size, so changing Pixels later resizes the bitmap but not the glyph.
 * Dispose frees only the font; callers own the images returned.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;

namespace PDFPresenter {
    public class FontImageBuilder : IDisposable {
        #region Properties

        public int Pixels { get; set; }

        public Color BackColor { get; set; }

        #endregion

        private readonly Font iconFont;
        public FontImageBuilder(int pixels, Color backColor) {
            Pixels = pixels;
            BackColor = backColor;
            // The em size in points is 36% of the side length, so 32 pixels gives 11.52.
            iconFont = new Font("Segoe MDL2 Assets", 0.36f * pixels, FontStyle.Regular);
        }

        public Image ImageFromCharacter(char c) {
            return ImageFromCharacter(c, Color.Black);
        }
        public Image ImageFromCharacter(char c, Color foreColor) {
            Image img = new Bitmap(Pixels, Pixels, PixelFormat.Format32bppArgb);
            using (Graphics graphics = Graphics.FromImage(img)) {
                graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
                using (SolidBrush back = new SolidBrush(BackColor))
                    graphics.FillRectangle(back, 0, 0, Pixels, Pixels);
                GraphicsUnit unit = GraphicsUnit.Pixel;
                StringFormat format = new StringFormat {
                    Alignment = StringAlignment.Center,
                    LineAlignment = StringAlignment.Center,
                };
                RectangleF bounds = img.GetBounds(ref unit);
                // Shifts the layout box down by a sixteenth of its height, 2 px for a 32 px image,
                // so the centred glyph sits that much lower.
                bounds.Y = bounds.Height / 16;
                bounds.Height -= bounds.X;
                using (SolidBrush fore = new SolidBrush(foreColor))
                    graphics.DrawString(c.ToString(), iconFont, fore, bounds, format);
            }
            return img;
        }

        /// <summary>
        /// Draws over underLay in place and returns that same image. SourceOver blends the glyph's
        /// anti-aliased edges with the pixels already there.
        /// </summary>
        public Image ImageFromCharacterAndImage(char c, Color foreColor, Image underLay) {
            using (Graphics graphics = Graphics.FromImage(underLay)) {
                graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
                graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
                GraphicsUnit unit = GraphicsUnit.Pixel;
                StringFormat format = new StringFormat {
                    Alignment = StringAlignment.Center,
                    LineAlignment = StringAlignment.Center,
                };
                RectangleF bounds = underLay.GetBounds(ref unit);
                bounds.Y = bounds.Height / 16;
                bounds.Height -= bounds.X;
                using (SolidBrush fore = new SolidBrush(foreColor))
                    graphics.DrawString(c.ToString(), iconFont, fore, bounds, format);
            }
            return underLay;
        }

        public void CreatePngFile(char c, string folder) {
            using (Image img = this.ImageFromCharacter(c))
                img.Save(System.IO.Path.Combine(folder, ToPngName(c)));
        }

        /// <summary>
        /// Builds four upper-case hex digits, most significant nibble first. For example, 'A'
        /// (0x41) gives 0041.png.
        /// </summary>
        private string ToPngName(char c) {
            string sOut = string.Empty;
            for (int i = 3; i >= 0; --i) {
                sOut += "0123456789ABCDEF"[(c >> (i * 4)) & 0xF];
            }
            return sOut + ".png";
        }

        /// <summary>
        /// Measures the line height of a 72-point Arial string in the control's pixels and divides
        /// by 72. The result is pixels per point at that control's resolution.
        /// </summary>
        public static double PixelsPerPoint(PictureBox ctrl) {
            using (Graphics g = ctrl.CreateGraphics()) {
                using (Font f = new Font("Arial", 72, GraphicsUnit.Point)) {
                    g.PageUnit = GraphicsUnit.Pixel;
                    var size = g.MeasureString("gh", f);
                    return size.Height / 72d;
                }
            }
        }

        public void Dispose() {
            this.iconFont.Dispose();
        }
    }
}
