using System;
using System.Runtime.InteropServices;

namespace PDFPresenter {
    /// <summary>
    /// GDI calls used to draw highlights with a raster operation, which GDI+ does not offer.
    /// Handles are passed as int, the way GraphicalItem and Chisel call them.
    /// </summary>
    internal static class SafeNativeMethods {
        [StructLayout(LayoutKind.Sequential)]
        public struct Win32Point {
            public int x;
            public int y;
        }

        [DllImport("gdi32.dll")]
        internal static extern int SetROP2(int hdc, int fnDrawMode);

        [DllImport("gdi32.dll")]
        internal static extern int CreateSolidBrush(int crColor);

        [DllImport("gdi32.dll")]
        internal static extern int CreatePen(int fnPenStyle, int nWidth, int crColor);

        [DllImport("gdi32.dll")]
        internal static extern int SelectObject(int hdc, int hgdiobj);

        [DllImport("gdi32.dll")]
        internal static extern int GetStockObject(int fnObject);

        [DllImport("gdi32.dll")]
        internal static extern bool Rectangle(int hdc, int nLeftRect, int nTopRect, int nRightRect, int nBottomRect);

        [DllImport("gdi32.dll")]
        internal static extern bool MoveToEx(int hdc, int x, int y, IntPtr lpPoint);

        [DllImport("gdi32.dll")]
        internal static extern unsafe bool PolylineTo(int hdc, Win32Point* lppt, int cCount);

        [DllImport("gdi32.dll")]
        internal static extern bool DeleteObject(int hObject);
    }

    /// <summary>
    /// GDI raster operations (SetROP2 modes)
    /// </summary>
    public enum BinaryRasterOp {
        R2_MASKPEN = 9,
        R2_COPYPEN = 13,
    }
}
