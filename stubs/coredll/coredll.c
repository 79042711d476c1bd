/*
 * Stand-in for the device's shell library coredll.dll: only SHGetFileInfo, which
 * obbeVo.Common.FilePath.GetShellInfo calls. It names a file's type from its extension,
 * gives each extension its own icon index, and hands out a blank icon. Under Mono an
 * HICON is a libgdiplus bitmap, so the icon is made with libgdiplus.
 * Built into libcoredll.so beside MS3Config.exe, where Mono finds it for "coredll.dll".
 */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>

#define SHGFI_ICON 0x100
#define SHGFI_TYPENAME 0x400
#define SHGFI_SYSICONINDEX 0x4000
#define SHGFI_SMALLICON 0x1
#define PixelFormat32bppARGB 0x26200A

/* The layout of FilePath.ShellInfo. */
typedef struct {
    void *hIcon;
    intptr_t iIcon;
    uint32_t dwAttributes;
    char szDisplayName[260];
    char szTypeName[80];
} ShellInfo;

int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, unsigned char *scan0, void **bitmap);
int GdipCreateHICONFromBitmap(void *bitmap, void **hicon);
int GdipDisposeImage(void *image);

/* The extension after the last dot of the file name, upper-cased; empty when there is none. */
static void extension_of(const char *path, char *ext, size_t size)
{
    const char *name = path, *dot;
    size_t i;
    for (const char *p = path; *p; p++)
        if (*p == '\\' || *p == '/')
            name = p + 1;
    dot = strrchr(name, '.');
    ext[0] = 0;
    if (!dot)
        return;
    for (i = 0; dot[i + 1] && i < size - 1; i++)
        ext[i] = (char)toupper((unsigned char)dot[i + 1]);
    ext[i] = 0;
}

intptr_t SHGetFileInfo(const char *pszPath, uint32_t dwFileAttributes, ShellInfo *psfi, uint32_t cbSizeFileInfo, uint32_t uFlags)
{
    char ext[64];
    uint32_t index = 1;
    (void)dwFileAttributes;
    if (!pszPath || !psfi || cbSizeFileInfo < sizeof(ShellInfo))
        return 0;

    extension_of(pszPath, ext, sizeof ext);
    for (const char *c = ext; *c; c++)
        index = index * 31 + (unsigned char)*c;
    index %= 1000;

    if (uFlags & SHGFI_TYPENAME)
        snprintf(psfi->szTypeName, sizeof psfi->szTypeName, ext[0] ? "%s File" : "File", ext);

    if (uFlags & (SHGFI_SYSICONINDEX | SHGFI_ICON))
        psfi->iIcon = index;

    if (uFlags & SHGFI_ICON) {
        int size = (uFlags & SHGFI_SMALLICON) ? 16 : 32;
        void *bitmap = NULL;
        psfi->hIcon = NULL;
        if (GdipCreateBitmapFromScan0(size, size, 0, PixelFormat32bppARGB, NULL, &bitmap) != 0)
            return 0;
        GdipCreateHICONFromBitmap(bitmap, &psfi->hIcon);
        GdipDisposeImage(bitmap);
        if (!psfi->hIcon)
            return 0;
    }
    return 1;
}
