/* Stand-in for kernel32's INI calls off Windows: the two that FenviLia's WinAPI imports,
   GetPrivateProfileStringW (UTF-16 strings) and WritePrivateProfileStringA (UTF-8 strings).
   INI files are read and written as UTF-8; section and key names match without regard to case. */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef uint16_t WCHAR;

static char *utf16_to_utf8(const WCHAR *w)
{
    size_t n = 0, i = 0;
    char *s;
    while (w[n])
        n++;
    s = malloc(n * 3 + 1);
    for (size_t k = 0; k < n; k++)
    {
        uint32_t c = w[k];
        if (c >= 0xD800 && c < 0xDC00 && w[k + 1] >= 0xDC00 && w[k + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (w[++k] - 0xDC00);
        if (c < 0x80)
            s[i++] = (char)c;
        else if (c < 0x800)
        {
            s[i++] = (char)(0xC0 | c >> 6);
            s[i++] = (char)(0x80 | (c & 0x3F));
        }
        else if (c < 0x10000)
        {
            s[i++] = (char)(0xE0 | c >> 12);
            s[i++] = (char)(0x80 | (c >> 6 & 0x3F));
            s[i++] = (char)(0x80 | (c & 0x3F));
        }
        else
        {
            s[i++] = (char)(0xF0 | c >> 18);
            s[i++] = (char)(0x80 | (c >> 12 & 0x3F));
            s[i++] = (char)(0x80 | (c >> 6 & 0x3F));
            s[i++] = (char)(0x80 | (c & 0x3F));
        }
    }
    s[i] = 0;
    return s;
}

/* Copies the UTF-8 string into buf as UTF-16, cut to size - 1 characters; returns how many were copied. */
static int utf8_to_utf16(const unsigned char *s, WCHAR *buf, int size)
{
    int n = 0;
    while (*s && n < size - 1)
    {
        uint32_t c = *s++;
        int extra = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        c &= extra ? 0x3F >> extra : 0x7F;
        for (; extra > 0 && (*s & 0xC0) == 0x80; extra--)
            c = c << 6 | (*s++ & 0x3F);
        if (c >= 0x10000)
        {
            if (n + 2 > size - 1)
                break;
            buf[n++] = (WCHAR)(0xD800 + ((c - 0x10000) >> 10));
            c = 0xDC00 + ((c - 0x10000) & 0x3FF);
        }
        buf[n++] = (WCHAR)c;
    }
    if (size > 0)
        buf[n] = 0;
    return n;
}

static char *read_file(const char *path)
{
    FILE *f = fopen(path, "rb");
    char *text;
    long len;
    if (!f)
        return NULL;
    fseek(f, 0, SEEK_END);
    len = ftell(f);
    fseek(f, 0, SEEK_SET);
    text = malloc(len + 1);
    len = (long)fread(text, 1, len, f);
    text[len] = 0;
    fclose(f);
    if (strncmp(text, "\xEF\xBB\xBF", 3) == 0)
        memmove(text, text + 3, len - 2);
    return text;
}

static char *trim(char *s)
{
    char *end = s + strlen(s);
    while (isspace((unsigned char)*s))
        s++;
    while (end > s && isspace((unsigned char)end[-1]))
        *--end = 0;
    return s;
}

/* A section header "[name]" gives 1 when it names sect, 0 when it names another; -1 for any other line. */
static int is_section(char *line, const char *sect)
{
    char *end = strchr(line, ']');
    if (line[0] != '[' || !end)
        return -1;
    *end = 0;
    return strcasecmp(trim(line + 1), sect) == 0;
}

/* The trimmed value of a "key=value" line when its key is key, else NULL. */
static char *key_value(char *line, const char *key)
{
    char *eq = strchr(line, '=');
    if (!eq)
        return NULL;
    *eq = 0;
    return strcasecmp(trim(line), key) == 0 ? trim(eq + 1) : NULL;
}

int GetPrivateProfileStringW(const WCHAR *sect, const WCHAR *key, const WCHAR *def, WCHAR *buf, int size, const WCHAR *file)
{
    char *sect8 = utf16_to_utf8(sect), *key8 = utf16_to_utf8(key), *file8 = utf16_to_utf8(file);
    static const WCHAR empty[1] = { 0 };
    char *def8 = utf16_to_utf8(def ? def : empty);
    char *text = read_file(file8), *value = NULL, *save = NULL;
    int in_section = 0, n;

    for (char *line = text ? strtok_r(text, "\n", &save) : NULL; line && !value; line = strtok_r(NULL, "\n", &save))
    {
        int header = is_section(trim(line), sect8);
        if (header >= 0)
            in_section = header;
        else if (in_section)
            value = key_value(line, key8);
    }
    n = utf8_to_utf16((const unsigned char *)(value ? value : def8), buf, size);
    free(sect8);
    free(key8);
    free(file8);
    free(def8);
    free(text);
    return n;
}

long WritePrivateProfileStringA(const char *sect, const char *key, const char *val, const char *file)
{
    char *text = read_file(file), *p;
    FILE *out = fopen(file, "wb");
    int in_section = 0, done = 0;

    if (!out)
    {
        free(text);
        return 0;
    }
    for (p = text ? text : ""; *p;)
    {
        char *nl = strchr(p, '\n');
        size_t len = nl ? (size_t)(nl - p + 1) : strlen(p);
        char *line = strndup(p, len), *t = trim(line);
        int header = done ? -1 : is_section(t, sect);

        if (header >= 0)
        {
            if (in_section)
            {
                fprintf(out, "%s=%s\n", key, val);
                done = 1;
            }
            in_section = header;
        }
        if (!done && in_section && header < 0 && key_value(t, key))
        {
            fprintf(out, "%s=%s\n", key, val);
            done = 1;
        }
        else
        {
            fwrite(p, 1, len, out);
            if (!nl)
                fputc('\n', out);
        }
        free(line);
        p += len;
    }
    if (!done)
    {
        if (!in_section)
            fprintf(out, "[%s]\n", sect);
        fprintf(out, "%s=%s\n", key, val);
    }
    free(text);
    return fclose(out) == 0;
}
