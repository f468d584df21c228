/*
 * Declares the user32 calls for reading and changing a display's mode.
 */
using System;
using System.Runtime.InteropServices;

namespace PDFPresenter {
    internal class User32DLL {
        /// <summary>
        /// Passed as modeNum to get either the mode in use now (-1) or the mode stored in the
        /// registry (-2).
        /// </summary>
        internal const int ENUM_CURRENT_SETTINGS = -1;
        internal const int ENUM_REGISTRY_SETTINGS = -2;

        /// <summary>
        /// Bit flags for ChangeDisplaySettingsEx that can be combined with OR. CDS_TEST only checks
        /// whether the mode could be set.
        /// </summary>
        internal const int CDS_UPDATEREGISTRY = 0x00000001;
        internal const int CDS_TEST = 0x00000002;
        internal const int CDS_FULLSCREEN = 0x00000004;

        [DllImport("user32.dll")]
        internal static extern int EnumDisplaySettings(string deviceName, int modeNum, ref DEVMODE devMode);

        [DllImport("user32.dll")]
        internal static extern DISP_CHANGE ChangeDisplaySettingsEx(string deviceName, ref DEVMODE devMode, IntPtr hwnd, uint flags, IntPtr lParam);
    }
}
