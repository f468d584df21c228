using System.Runtime.InteropServices;

namespace PDFPresenter {
    /// <summary>
    /// The Win32 display DEVMODE (ANSI), laid out field for field so that Marshal.SizeOf gives
    /// the size that EnumDisplaySettings and ChangeDisplaySettingsEx expect in dmSize.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct DEVMODE {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string dmDeviceName;
        public short dmSpecVersion;
        public short dmDriverVersion;
        public short dmSize;
        public short dmDriverExtra;
        public DM dmFields;
        // The display half of the union that printers use for paper settings
        public int dmPositionX;
        public int dmPositionY;
        public int dmDisplayOrientation;
        public int dmDisplayFixedOutput;
        public short dmColor;
        public short dmDuplex;
        public short dmYResolution;
        public short dmTTOption;
        public short dmCollate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string dmFormName;
        public short dmLogPixels;
        public int dmBitsPerPel;
        public int dmPelsWidth;
        public int dmPelsHeight;
        public int dmDisplayFlags;
        public int dmDisplayFrequency;
        public int dmICMMethod;
        public int dmICMIntent;
        public int dmMediaType;
        public int dmDitherType;
        public int dmReserved1;
        public int dmReserved2;
        public int dmPanningWidth;
        public int dmPanningHeight;
    }

    /// <summary>
    /// dmFields flags: which DEVMODE members hold values
    /// </summary>
    [System.Flags]
    public enum DM {
        Position = 0x00000020,
        PelsWidth = 0x00080000,
        PelsHeight = 0x00100000,
    }

    /// <summary>
    /// Result of ChangeDisplaySettingsEx
    /// </summary>
    public enum DISP_CHANGE {
        Successful = 0,
    }

    /// <summary>
    /// The kind of DPI asked of GetDpiForMonitor
    /// </summary>
    public enum DpiType {
        Effective = 0,
    }
}
