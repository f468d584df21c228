/*
 * Provides one shared text box for typing an item's annotation text, which grows to fit what is
 * typed and tells its owning item to redraw after each change. Instance creates the box on the
 * first call only; later calls return that same box with its first owner until Release clears the
 * static reference. The owner's RefreshEdit and EndEdit carry out the rest of the editing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDFPresenter {
    public class AutoSizeTextBox : TextBox {
        private readonly GraphicalItem tbOwner;
        private static AutoSizeTextBox instance;
        private static Font annotationFont;
        public static AutoSizeTextBox Instance(GraphicalItem gi) {
            if (instance == null) {
                instance = new AutoSizeTextBox(gi);
            }

            return instance;
        }

        public static void Release() {
            instance = null;
        }

        private AutoSizeTextBox(GraphicalItem gi) {
            tbOwner = gi;
        }

        /// <summary>
        /// A lone carriage return is wiped, and setting Text re-enters this method once with an
        /// empty string. The measured string gets " ." appended so trailing spaces count and an
        /// empty box still has width. The box only grows; it never shrinks below its current client
        /// size.
        /// </summary>
        protected override void OnTextChanged(EventArgs e) {
            if (this.Text == "\r") {
                this.Text = string.Empty;
            }
            SizeF sz;
            using (Graphics g = tbOwner.surface.paintArea.CreateGraphics()) {
                sz = g.MeasureString(this.Text + " .", this.Font);
            }
            int newWidth = (int)sz.Width + 2;
            int newHeight = (int)sz.Height + 2;
            if (this.ClientSize.Width > newWidth) newWidth = this.ClientSize.Width;
            if (this.ClientSize.Height > newHeight) newHeight = this.ClientSize.Height;
            this.ClientSize = new Size(newWidth, newHeight);
            this.Refresh();
            base.OnTextChanged(e);
            tbOwner.RefreshEdit();
        }

        public void CloseEdit() {
            tbOwner.EndEdit();
        }

        public static Font AnnotationFont {
            get {
                // The font is created on first read at the annotation font height and is reused
                // after that.
                if (annotationFont == null) {
                    annotationFont = new Font("Arial", GlassLayer.AnnotationUnitFontHeight);
                }
                return annotationFont;
            }
            set {
                annotationFont = value;
            }
        }
    }
}
