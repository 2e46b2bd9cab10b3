/* Stand-in for Windows Installer's msi.dll, a Windows system component that cannot be had
   off Windows. It exports only MsiEnableLogW, the one call that src/NativeMethods.cs binds:
   it creates the log file, overwriting it unless APPEND is set, and returns a Windows error
   code, 0 for success. The message kinds in mode are not used, as nothing is installed here. */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>

#define INSTALLLOGATTRIBUTES_APPEND 1
#define ERROR_SUCCESS 0
#define ERROR_PATH_NOT_FOUND 3
#define ERROR_ACCESS_DENIED 5
#define ERROR_NOT_ENOUGH_MEMORY 8

/* Turns a null-terminated UTF-16 string into a new UTF-8 one, joining surrogate pairs. */
static char *utf16_to_utf8(const uint16_t *text)
{
    size_t length = 0;
    while (text[length] != 0)
        length++;
    char *result = malloc(length * 3 + 1);
    if (result == NULL)
        return NULL;
    char *out = result;
    for (size_t i = 0; i < length; i++) {
        uint32_t c = text[i];
        if (c >= 0xD800 && c < 0xDC00 && text[i + 1] >= 0xDC00 && text[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (text[++i] - 0xDC00);
        if (c < 0x80) {
            *out++ = (char)c;
        } else if (c < 0x800) {
            *out++ = (char)(0xC0 | (c >> 6));
            *out++ = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            *out++ = (char)(0xE0 | (c >> 12));
            *out++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *out++ = (char)(0x80 | (c & 0x3F));
        } else {
            *out++ = (char)(0xF0 | (c >> 18));
            *out++ = (char)(0x80 | ((c >> 12) & 0x3F));
            *out++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *out++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *out = '\0';
    return result;
}

uint32_t MsiEnableLogW(uint32_t mode, const uint16_t *path, uint32_t attributes)
{
    (void)mode;
    if (path == NULL)
        return ERROR_SUCCESS; /* a null path turns logging off */
    char *name = utf16_to_utf8(path);
    if (name == NULL)
        return ERROR_NOT_ENOUGH_MEMORY;
    FILE *file = fopen(name, (attributes & INSTALLLOGATTRIBUTES_APPEND) ? "a" : "w");
    int error = errno;
    free(name);
    if (file == NULL)
        return (error == EACCES || error == EPERM) ? ERROR_ACCESS_DENIED : ERROR_PATH_NOT_FOUND;
    fclose(file);
    return ERROR_SUCCESS;
}
