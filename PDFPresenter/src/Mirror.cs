using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace PDFPresenter {
    /// <summary>
    /// The audience's view on the projector: the page and the glass layer's annotations, full
    /// size, in a borderless window.
    /// </summary>
    public class Mirror : Form {
        /// <summary>
        /// Sized like the glass layer's paint area, so annotations scale by its width / 4096.
        /// </summary>
        public PictureBox paintArea;

        private readonly GlassLayer glassLayer;
        private Image image;
        private bool forcedBlank;
        private string timerText;

        public Mirror(GlassLayer gl, Rectangle mirrorBounds) {
            glassLayer = gl;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            BackColor = Color.Black;
            Bounds = mirrorBounds;
            paintArea = new PictureBox { BackColor = Color.Black, Bounds = ClientRectangle };
            paintArea.Paint += PaintArea_Paint;
            Controls.Add(paintArea);
            Show();
        }

        /// <summary>
        /// Whether live drawing should go to the mirror now
        /// </summary>
        public bool CanDraw {
            get { return Visible && !ForcedBlank && image != null; }
        }

        /// <summary>
        /// While set, the projector shows black
        /// </summary>
        public bool ForcedBlank {
            get { return forcedBlank; }
            set { forcedBlank = value; paintArea.Invalidate(); }
        }

        /// <summary>
        /// The time left, shown over the page; null shows none
        /// </summary>
        public string TimerText {
            get { return timerText; }
            set { timerText = value; paintArea.Invalidate(); }
        }

        /// <summary>
        /// Fits the page as GlassLayer.LoadImage does: the whole page letterboxed, or a half page
        /// filling the height with the paint area running past the window.
        /// </summary>
        public void LoadImage(Image img, ImagePart part) {
            image = img;
            int w = ClientSize.Width, h = ClientSize.Height;
            if (img == null) {
                paintArea.Bounds = ClientRectangle;
            } else if (part == ImagePart.Whole) {
                if ((double)img.Width / img.Height < (double)w / h) {
                    int width = (int)(img.Width * ((double)h / img.Height));
                    paintArea.Bounds = new Rectangle((w - width) / 2, 0, width, h);
                } else {
                    int height = (int)(img.Height * ((double)w / img.Width));
                    paintArea.Bounds = new Rectangle(0, (h - height) / 2, w, height);
                }
            } else {
                int width = w;
                if ((double)img.Width / img.Height <= (double)w / 2 / h) {
                    width = (int)(h * img.Width / (.5 * img.Height));
                }
                int height = (int)((double)width / img.Width * img.Height);
                paintArea.Bounds = new Rectangle((w - width) / 2, part == ImagePart.Bottom ? h - height : 0, width, height);
            }
            paintArea.Invalidate();
        }

        private void PaintArea_Paint(object sender, PaintEventArgs e) {
            Graphics gr = e.Graphics;
            if (ForcedBlank || image == null) {
                gr.Clear(Color.Black);
            } else {
                gr.DrawImage(image, 0, 0, paintArea.Width, paintArea.Height);
                GraphicsContainer gc = gr.BeginContainer();
                float fFactor = (float)(paintArea.Width / 4096d);
                gr.ScaleTransform(fFactor, fFactor);
                gr.SmoothingMode = SmoothingMode.AntiAlias;
                gr.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                if (!string.IsNullOrWhiteSpace(glassLayer.CurrentPage)) {
                    foreach (GraphicalItem gi in glassLayer.Annotations.Where(i => !i.Deleted)) {
                        gi.Draw(paintArea, gr);
                    }
                }
                gr.EndContainer(gc);
                // The audience sees nothing below the reveal strip.
                if (glassLayer.StripTeaseYCoord < GlassLayer.NoStripTease) {
                    int stripPixel = GlassLayer.AnnotationToPaintAreaCoord(glassLayer.StripTeaseYCoord, paintArea);
                    gr.FillRectangle(Brushes.Black, 0, stripPixel, paintArea.Width, paintArea.Height - stripPixel);
                }
            }
            if (TimerText != null) {
                // In the top right corner of the part of the paint area inside the window
                using (Font f = new Font("Arial", 48, FontStyle.Bold)) {
                    SizeF sz = gr.MeasureString(TimerText, f);
                    float x = Math.Min(ClientSize.Width - paintArea.Left, paintArea.Width) - sz.Width - 16;
                    float y = Math.Max(0, -paintArea.Top) + 16;
                    gr.FillRectangle(Brushes.Black, x, y, sz.Width, sz.Height);
                    gr.DrawString(TimerText, f, Brushes.White, x, y);
                }
            }
        }
    }
}
