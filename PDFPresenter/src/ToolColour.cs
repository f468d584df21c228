/*
 * Fixed opaque palette for annotation tools: saturated pen colours for strokes, pale brush colours
 * for fills, and one colour for hand-drawn titles.
 */
using System.Drawing;

namespace PDFPresenter {
    public static class ToolColour {

        public static readonly Color RedPen = Color.Red;
        public static readonly Color BluePen = Color.Blue;
        public static readonly Color GreenPen = Color.FromArgb(0, 160, 0);
        public static readonly Color YellowPen = Color.Yellow;
        public static readonly Color MagentaPen = Color.FromArgb(192, 0, 192);
        public static readonly Color BlackPen = Color.Black;

        /// <summary>
        /// The three-argument FromArgb sets alpha to 255, so each brush colour fills fully opaque.
        /// </summary>
        public static readonly Color PinkBrush = Color.FromArgb(255, 174, 201);
        public static readonly Color AzureBrush = Color.FromArgb(153, 217, 234);
        public static readonly Color LimeBrush = Color.FromArgb(181, 230, 29);
        public static readonly Color CanaryBrush = Color.FromArgb(255, 255, 128);
        public static readonly Color LavenderBrush = Color.FromArgb(200, 191, 231);
        public static readonly Color GreyBrush = Color.FromArgb(192, 192, 192);

        public static readonly Color HandDrawnTitleColour = Color.FromArgb(64, 0, 128);
    }
}
