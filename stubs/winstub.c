/*
 * A stand-in for the parts of Windows that PDFPresenter calls through user32.dll, Shcore.dll and
 * gdi32.dll: the display driver and the GDI renderer. It is not Windows; it lets the program run
 * under Mono, where the exe's .config maps those DLL names to this library.
 *
 * Displays: Mono names the screens "Display 0", "Display 1" ...; they are the X server's
 * Xinerama heads (or its default screen). A display's modes are the sizes of all the heads, and
 * its current settings are its head's, or what ChangeDisplaySettingsEx has set since. No X
 * screen is really changed.
 *
 * GDI: it hands out and selects handles and keeps each DC's ROP mode, and answers as Windows does
 * on success, but it draws nothing: on 64-bit Mono (int)g.GetHdc() keeps only the low 32 bits
 * of a pointer, so no surface can be reached through the HDC that the program passes.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <limits.h>
#include <X11/Xlib.h>
#include <X11/extensions/Xinerama.h>

typedef struct { int x, y; } POINT;

/* The ANSI DEVMODE of a display, as PDFPresenter.DEVMODE lays it out (156 bytes) */
typedef struct {
    char dmDeviceName[32];
    unsigned short dmSpecVersion, dmDriverVersion, dmSize, dmDriverExtra;
    unsigned int dmFields;
    int dmPositionX, dmPositionY;
    unsigned int dmDisplayOrientation, dmDisplayFixedOutput;
    short dmColor, dmDuplex, dmYResolution, dmTTOption, dmCollate;
    char dmFormName[32];
    unsigned short dmLogPixels;
    unsigned int dmBitsPerPel, dmPelsWidth, dmPelsHeight, dmDisplayFlags, dmDisplayFrequency;
    unsigned int dmICMMethod, dmICMIntent, dmMediaType, dmDitherType;
    unsigned int dmReserved1, dmReserved2, dmPanningWidth, dmPanningHeight;
} DEVMODEA;

#define DM_POSITION 0x00000020
#define DM_PELSWIDTH 0x00080000
#define DM_PELSHEIGHT 0x00100000
#define CDS_TEST 0x00000002
#define DISP_CHANGE_SUCCESSFUL 0
#define DISP_CHANGE_BADMODE (-2)
#define DISP_CHANGE_BADPARAM (-5)
#define MONITOR_DEFAULTTOPRIMARY 1
#define MONITOR_DEFAULTTONEAREST 2
#define E_INVALIDARG ((intptr_t)(int32_t)0x80070057)

#define MAX_HEADS 8
typedef struct { int x, y, w, h; } Head;
static Head real[MAX_HEADS];    /* the X server's heads */
static Head current[MAX_HEADS]; /* the settings each display has now */
static int heads = -1;
static unsigned int dpi_x = 96, dpi_y = 96;

static void load_heads(void) {
    if (heads >= 0)
        return;
    heads = 0;
    Display *d = XOpenDisplay(NULL);
    if (!d)
        return;
    int s = DefaultScreen(d), n = 0;
    XineramaScreenInfo *info = XineramaIsActive(d) ? XineramaQueryScreens(d, &n) : NULL;
    if (info) {
        for (int i = 0; i < n && i < MAX_HEADS; i++)
            real[heads++] = (Head){ info[i].x_org, info[i].y_org, info[i].width, info[i].height };
        XFree(info);
    } else {
        real[heads++] = (Head){ 0, 0, DisplayWidth(d, s), DisplayHeight(d, s) };
    }
    if (DisplayWidthMM(d, s) > 0 && DisplayHeightMM(d, s) > 0) {
        dpi_x = (unsigned int)(DisplayWidth(d, s) * 25.4 / DisplayWidthMM(d, s) + 0.5);
        dpi_y = (unsigned int)(DisplayHeight(d, s) * 25.4 / DisplayHeightMM(d, s) + 0.5);
    }
    XCloseDisplay(d);
    memcpy(current, real, sizeof real);
}

/* "Display 1" is head 1; -1 for a name that no head has */
static int head_index(const char *name) {
    load_heads();
    const char *digits = name ? strrchr(name, ' ') : NULL;
    int i = digits ? atoi(digits + 1) : -1;
    return i >= 0 && i < heads ? i : -1;
}

static int size_listed(unsigned int w, unsigned int h) {
    for (int i = 0; i < heads; i++)
        if ((unsigned int)real[i].w == w && (unsigned int)real[i].h == h)
            return 1;
    return 0;
}

/* modeNum -1 or -2: the current settings; 0, 1 ...: the listed sizes, then 0 past the last */
int EnumDisplaySettings(const char *deviceName, int modeNum, DEVMODEA *devMode) {
    int i = head_index(deviceName);
    if (i < 0 || modeNum >= heads)
        return 0;
    Head h = current[i];
    if (modeNum >= 0) {
        h.w = real[modeNum].w;
        h.h = real[modeNum].h;
    }
    devMode->dmFields = DM_POSITION | DM_PELSWIDTH | DM_PELSHEIGHT;
    devMode->dmPositionX = h.x;
    devMode->dmPositionY = h.y;
    devMode->dmPelsWidth = (unsigned int)h.w;
    devMode->dmPelsHeight = (unsigned int)h.h;
    devMode->dmBitsPerPel = 32;
    devMode->dmDisplayFrequency = 60;
    return 1;
}

/* CDS_TEST only checks the size; any other flags record the new settings */
int ChangeDisplaySettingsEx(const char *deviceName, DEVMODEA *devMode, void *hwnd, unsigned int flags, void *lParam) {
    int i = head_index(deviceName);
    if (i < 0 || !devMode)
        return DISP_CHANGE_BADPARAM;
    if ((devMode->dmFields & (DM_PELSWIDTH | DM_PELSHEIGHT)) && !size_listed(devMode->dmPelsWidth, devMode->dmPelsHeight))
        return DISP_CHANGE_BADMODE;
    if (!(flags & CDS_TEST)) {
        if (devMode->dmFields & DM_POSITION) {
            current[i].x = devMode->dmPositionX;
            current[i].y = devMode->dmPositionY;
        }
        if (devMode->dmFields & DM_PELSWIDTH)
            current[i].w = (int)devMode->dmPelsWidth;
        if (devMode->dmFields & DM_PELSHEIGHT)
            current[i].h = (int)devMode->dmPelsHeight;
    }
    return DISP_CHANGE_SUCCESSFUL;
}

/* A monitor handle is its head's index + 1 */
void *MonitorFromPoint(POINT pt, unsigned int dwFlags) {
    load_heads();
    int nearest = -1;
    long best = LONG_MAX;
    for (int i = 0; i < heads; i++) {
        Head h = current[i];
        long dx = pt.x < h.x ? h.x - pt.x : pt.x >= h.x + h.w ? pt.x - (h.x + h.w - 1) : 0;
        long dy = pt.y < h.y ? h.y - pt.y : pt.y >= h.y + h.h ? pt.y - (h.y + h.h - 1) : 0;
        if (dx == 0 && dy == 0)
            return (void *)(intptr_t)(i + 1);
        if (dx * dx + dy * dy < best) {
            best = dx * dx + dy * dy;
            nearest = i;
        }
    }
    if (dwFlags == MONITOR_DEFAULTTONEAREST && nearest >= 0)
        return (void *)(intptr_t)(nearest + 1);
    if (dwFlags == MONITOR_DEFAULTTOPRIMARY && heads > 0)
        return (void *)(intptr_t)1;
    return NULL;
}

/* X has one DPI for its screen, so every head answers the same */
intptr_t GetDpiForMonitor(void *hmonitor, int dpiType, unsigned int *dpiX, unsigned int *dpiY) {
    load_heads();
    intptr_t i = (intptr_t)hmonitor;
    if (i < 1 || i > heads || !dpiX || !dpiY)
        return E_INVALIDARG;
    *dpiX = dpi_x;
    *dpiY = dpi_y;
    return 0;
}

/* GDI: a pen's handle is odd, a brush's even; stock objects 0-5 are brushes and 6-8 pens */
#define R2_COPYPEN 13
#define STOCK_BASE 0x100
#define MAX_DCS 16
typedef struct { int hdc, rop, brush, pen; } DC;
static DC dcs[MAX_DCS];
static int next_object = 0x1000;

static int stock(int i) {
    return ((STOCK_BASE + i) << 1) | (i >= 6);
}

/* A DC's state, fresh for an HDC not seen before in its slot */
static DC *dc_for(int hdc) {
    DC *dc = &dcs[(unsigned int)hdc % MAX_DCS];
    if (dc->hdc != hdc)
        *dc = (DC){ hdc, R2_COPYPEN, stock(0), stock(7) };
    return dc;
}

int SetROP2(int hdc, int fnDrawMode) {
    if (fnDrawMode < 1 || fnDrawMode > 16)
        return 0;
    DC *dc = dc_for(hdc);
    int old = dc->rop;
    dc->rop = fnDrawMode;
    return old;
}

int CreateSolidBrush(int crColor) {
    return (next_object++) << 1;
}

int CreatePen(int fnPenStyle, int nWidth, int crColor) {
    return ((next_object++) << 1) | 1;
}

int GetStockObject(int fnObject) {
    return fnObject >= 0 && fnObject <= 8 ? stock(fnObject) : 0;
}

int SelectObject(int hdc, int hgdiobj) {
    if (!hgdiobj)
        return 0;
    DC *dc = dc_for(hdc);
    int *slot = (hgdiobj & 1) ? &dc->pen : &dc->brush;
    int old = *slot;
    *slot = hgdiobj;
    return old;
}

int Rectangle(int hdc, int nLeftRect, int nTopRect, int nRightRect, int nBottomRect) {
    return 1;
}

int MoveToEx(int hdc, int x, int y, POINT *lpPoint) {
    return 1;
}

int PolylineTo(int hdc, const POINT *lppt, int cCount) {
    return cCount > 0;
}

int DeleteObject(int hObject) {
    return hObject != 0;
}
