/*
 * STAND-IN (Windows API): the few user32/gdi32/kernel32/shell32 functions that NativeMethods
 * imports, for Linux, where those libraries do not exist. Built into libWin32Native.so next to
 * PrideRia.exe, which maps the four library names onto it (PrideRia.exe.config).
 * There is no Windows clipboard and no enhanced-metafile API here: those calls fail as the real
 * ones do when they cannot act (FALSE / NULL), and the callers handle that.
 */
#include <stdio.h>
#include <string.h>
#include <unistd.h>

/* kernel32: IsDebuggerPresent - whether a tracer is attached to this process. */
int IsDebuggerPresent(void)
{
    char line[256];
    int tracer = 0;
    FILE *status = fopen("/proc/self/status", "r");
    if (status == NULL)
        return 0;
    while (fgets(line, sizeof line, status) != NULL) {
        if (strncmp(line, "TracerPid:", 10) == 0) {
            sscanf(line + 10, "%d", &tracer);
            break;
        }
    }
    fclose(status);
    return tracer != 0;
}

/* kernel32: SleepEx - waits the given milliseconds; no alertable waits here, so it returns 0. */
unsigned int SleepEx(unsigned int milliseconds, int alertable)
{
    usleep((useconds_t)milliseconds * 1000);
    return 0;
}

/* shell32: IsUserAnAdmin - whether the process runs as root. */
int IsUserAnAdmin(void)
{
    return geteuid() == 0;
}

/* user32: clipboard - no Windows clipboard to open. */
int OpenClipboard(void *owner) { return 0; }
int EmptyClipboard(void) { return 0; }
void *SetClipboardData(unsigned int format, void *data) { return NULL; }
int CloseClipboard(void) { return 0; }

/* gdi32: enhanced metafiles - no metafile copies can be made. */
void *CopyEnhMetaFile(void *source, const void *fileName) { return NULL; }
int DeleteEnhMetaFile(void *metafile) { return 0; }
