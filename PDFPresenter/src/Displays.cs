using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;

namespace PDFPresenter
{
    /// <summary>
    /// Singleton class wrapping the complexity of making modes change on multiple screens
    /// </summary>
    public class Displays
    {
        private static Displays instance;
        public static Displays Instance
        {
            get
            {
                if (instance == null)
                    instance = new Displays();

                return instance;
            }
        }

        /// <summary>
        /// Instead of messing with display modes, pretend to do so
        /// </summary>
        public bool DebugMode { get; set; }

        private DEVMODE[] allDevices;

        // Stored bounds are used to revert back to the initial display settings - if the width is zero, no
        // bounds need to be reverted
        private readonly Rectangle[] storedBounds;

        /// <summary>
        /// Gets the DPI for a display
        /// </summary>
        /// <param name="screen">The screen to get the DPI for</param>
        public static Size GetEffectiveDpi(Screen screen)
        {
            // The flag value 2 is MONITOR_DEFAULTTONEAREST, so a monitor is returned even if the
            // point lies outside every screen. The point sits one pixel inside the screen's
            // top-left corner.
            GetDpiForMonitor(MonitorFromPoint(new Point(screen.Bounds.Left + 1, screen.Bounds.Top + 1), 2), DpiType.Effective, out uint x, out uint y);
            return new Size((int)x, (int)y);
        }

        [DllImport("User32.dll", SetLastError = false)]
        private static extern IntPtr MonitorFromPoint([In] System.Drawing.Point pt, [In] uint dwFlags);

        [DllImport("Shcore.dll", SetLastError = false)]
        private static extern IntPtr GetDpiForMonitor(
            [In] IntPtr hmonitor,
            [In] DpiType dpiType,
            out uint dpiX,
            out uint dpiY);

        private Displays()
        {
            // An enumeration failure throws from here, so Instance stays null and the next access
            // tries again.
            Refresh();
            storedBounds = new Rectangle[MaxAdapters];
            for (int i = 0; i < MaxAdapters; i++)
            {
                // A zero width marks a slot with nothing to revert.
                storedBounds[i].Width = 0;
            }
        }

        public int Count
        {
            get
            {
                return allDevices.Length;
            }
        }

        // Refresh our internal understanding of what display devices we have
        void Refresh()
        {
            allDevices = new DEVMODE[Screen.AllScreens.Length];

            for (int i = 0; i < allDevices.Length; i++)
            {
                allDevices[i] = new DEVMODE() { dmDeviceName = new String(new char[32]), dmFormName = new String(new char[32]) };
                // EnumDisplaySettings needs dmSize set to the size of the structure before the
                // call.
                allDevices[i].dmSize = (short)Marshal.SizeOf(allDevices[i]);

                // With ENUM_CURRENT_SETTINGS, allDevices[i] holds the current mode of
                // Screen.AllScreens[i], so the two arrays share an index.
                if (User32DLL.EnumDisplaySettings(Screen.AllScreens[i].DeviceName, User32DLL.ENUM_CURRENT_SETTINGS, ref allDevices[i]) == 0)
                {
                       throw new InvalidOperationException("Failed to enumerate display device " + i + "/" + allDevices.Length);
                }
            }

            // Enumerate resolutions for all displays now - we enumerate each device multiple times
            // if it presents the same mode present at different depths
            allResolutions = new List<Rectangle>[allDevices.Length];
            for (int i = 0; i < allResolutions.Length; i++)
            {
                allResolutions[i] = EnumerateResolutions(i);
            }

        }

        // Determine all the available resolutions for a device
        private List<Rectangle> EnumerateResolutions(int screenIndex)
        {
            var results = new List<Rectangle>();

            DEVMODE d = new DEVMODE() { dmDeviceName = new String(new char[32]), dmFormName = new String(new char[32]) };
            d.dmSize = (short)Marshal.SizeOf(d);

            int modeNum;
            // Mode numbers are read from 0 upwards until the call returns 0. The same structure is
            // reused for every mode.
            for (modeNum = 0; User32DLL.EnumDisplaySettings(Screen.AllScreens[screenIndex].DeviceName, modeNum, ref d) != 0; modeNum++)
            {
                Rectangle displayResolution = new Rectangle()
                {
                    X = d.dmPositionX,
                    Y = d.dmPositionY,
                    Width = d.dmPelsWidth,
                    Height = d.dmPelsHeight
                };

                // If we already have this rectangle, don't store it again (i.e. skip different colour depths at the same resolution)
                bool skip = false;
                foreach (var r in results)
                {
                    // Only width and height are compared, so the first mode found keeps its
                    // position.
                    if ((r.Width == displayResolution.Width) && (r.Height == displayResolution.Height))
                    {
                        skip = true;
                        break;
                    }
                }

                if (!skip)
                {
                    results.Add(displayResolution);
                }
            }

            return results;
        }

        /// <summary>
        /// Get all resolutions for a physical display. Duplicates at different colour depths are removed
        /// </summary>
        /// <param name="idx">0-based index of a display device</param>
        /// <returns>Rectangle representing location and dimensions of all supported display modes
        /// for the indexed device, or null if the index if out of range.</returns>
        public List<Rectangle> ResolutionsForDisplay(int idx)
        {
            if ((idx < 0) || (idx >= allResolutions.Length))
                return null;

            // Returns the cached list itself, and changes made by the caller stay in it until the
            // next Refresh.
            return allResolutions[idx];
        }

        /// <summary>
        /// Identify whether a proposed resolution is defined for a screen
        /// </summary>
        /// <param name="deviceIndex">0-based index of the screen to resize</param>
        /// <param name="width">required width for the screen</param>
        /// <param name="height">required height for the screen</param>
        /// <returns>True if the supported resolutions on the display contain the required width/height, else false</returns>
        public bool SupportsResolution(int deviceIndex, int width, int height)
        {
            List<Rectangle> supportedResolutions = ResolutionsForDisplay(deviceIndex);
            if (supportedResolutions != null)
            {
                foreach (var dm in supportedResolutions)
                {
                    if ((dm.Width == width) && (dm.Height == height))
                        return true;
                }

            }
            return false;
        }

        const int MaxAdapters = 8;
        List<Rectangle>[] allResolutions;

        /// <summary>
        /// Get the bounds of a display, including offset and resolution
        /// </summary>
        /// <param name="screenNumber">0-based index into Screen.AllScreens - which physical display is being adjusted at the driver level</param>
        /// <returns>Bounds of the physical display using the windows coordinate system, including resolution</returns>
        public Rectangle GetDisplayBounds(int screenNumber)
        {
            if ((screenNumber < 0) || (screenNumber >= allDevices.Length))
            {
                throw new ArgumentException("Screen number out of range");
            }

            var displayData = allDevices[screenNumber];
            return new Rectangle(displayData.dmPositionX, displayData.dmPositionY, displayData.dmPelsWidth, displayData.dmPelsHeight);
        }

        /// <summary>
        /// Set the resolution and offset of a physical display. 
        /// </summary>
        /// <param name="screenNumber">0-based index into Screen.AllScreens - which physical display is being adjusted at the driver level</param>
        /// <param name="location">Proposed 0-based location of the screen in the new position</param>
        /// <param name="newResolution">Proposed resolution of the screen</param>
        public void SetResolution(int screenNumber, Point location, Size newResolution)
        {
           SetResolution(screenNumber, new Rectangle(location, newResolution));
        }

        /// <summary>
        /// Set the resolution and location of a display
        /// </summary>
        /// <param name="screenNumber">0-based index into Screen.AllScreens - which physical display is being adjusted at the driver level</param>
        /// <param name="bounds">Proposed 0-based bounds of the screen in the new position</param>
        public void SetResolution(int screenNumber, Rectangle bounds)
        {
            // Returns before the range check, so in debug mode a bad index does not throw and no
            // bounds are stored for reverting.
            if (DebugMode)
            {
                return;
            }

            if ((screenNumber < 0) || (screenNumber >= allDevices.Length))
            {
                throw new ArgumentException("Screen number out of range");
            }

            // Only the first change to a screen records its bounds, so any number of later changes
            // still revert to the settings found before this instance touched the screen.
            if (storedBounds[screenNumber].Width == 0)
            {
                storedBounds[screenNumber] = GetDisplayBounds(screenNumber);
            }

            allDevices[screenNumber].dmPelsWidth = bounds.Width;
            allDevices[screenNumber].dmPelsHeight = bounds.Height;
            allDevices[screenNumber].dmPositionX = bounds.X;
            allDevices[screenNumber].dmPositionY = bounds.Y;
            // Only position and size are marked as valid, so colour depth and refresh rate stay as
            // they were read.
            allDevices[screenNumber].dmFields =  DM.Position | DM.PelsWidth | DM.PelsHeight;

            // CDS_TEST checks the mode without applying it, so a rejected location or resolution
            // throws before the display changes. The bounds were already stored above, and the
            // allDevices entry keeps the proposed values until the next Refresh.
            if (User32DLL.ChangeDisplaySettingsEx(
              Screen.AllScreens[screenNumber].DeviceName,
              ref allDevices[screenNumber],
              IntPtr.Zero,
              User32DLL.CDS_TEST,
              IntPtr.Zero) != DISP_CHANGE.Successful)
            {
                throw new ArgumentException("Proposed location/resolution not valid for screen " + screenNumber + "/" + allDevices.Length);
            }

            // CDS_UPDATEREGISTRY applies the change and also saves it in the registry for the
            // current user.
            if (User32DLL.ChangeDisplaySettingsEx(
                  Screen.AllScreens[screenNumber].DeviceName,
                  ref allDevices[screenNumber],
                  IntPtr.Zero,
                  User32DLL.CDS_UPDATEREGISTRY,
                  IntPtr.Zero) != DISP_CHANGE.Successful)
            {
                throw new ArgumentException("Location/resolution could not be changed for screen " + screenNumber + "/" + allDevices.Length);
            }

            // Re-reads every screen, because the new mode can move the other screens too, and the
            // cached modes and resolutions must match Screen.AllScreens again.
            Refresh();
        }

        // Revert changes made by this instance of the program 
        public void RevertResolutions()
        {

            if (DebugMode)
            {
                return;
            }
            // Slots at or past Count stay at zero width, because SetResolution rejects those
            // indices before it stores anything.
            for (int i = 0; i < MaxAdapters; i++)
            {
                if (storedBounds[i].Width > 0)
                {
                    // The stored width is non-zero here, so SetResolution keeps the stored bounds
                    // instead of overwriting them. Clearing the slot afterwards makes a second
                    // revert do nothing. If SetResolution throws, later screens are not reverted
                    // and this slot stays set.
                    SetResolution(i, storedBounds[i]);
                    storedBounds[i].Width = 0;
                }
            }
        }

    }
}
