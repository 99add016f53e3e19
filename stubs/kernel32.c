/*
 * Stand-in for kernel32 on machines other than Windows: the three INI-file functions that
 * SynTools.IniFile calls through DllImport("kernel32"), and no others. It does the real work
 * on the file at the path given: [section] headers and key=value lines, section and key
 * matched without regard to case. The build compiles it into libkernel32.so beside the
 * assembly, where Mono finds it.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct { char *data; size_t length, capacity; } text;

static void append(text *t, const char *s, size_t n)
{
    if (t->length + n + 1 > t->capacity)
    {
        t->capacity = (t->length + n + 1) * 2;
        t->data = realloc(t->data, t->capacity);
    }
    memcpy(t->data + t->length, s, n);
    t->length += n;
    t->data[t->length] = 0;
}

/* Appends "key=value" and the end given: '\0' in a section's list, '\n' in the file. */
static void append_entry(text *t, const char *key, size_t key_length, const char *value, size_t value_length, char end)
{
    append(t, key, key_length);
    append(t, "=", 1);
    append(t, value, value_length);
    append(t, &end, 1);
}

/* The whole file, or an empty text when it cannot be read. */
static text read_file(const char *path)
{
    text t = { NULL, 0, 0 };
    char chunk[4096];
    size_t n;
    FILE *f = fopen(path, "rb");
    append(&t, "", 0);
    if (!f) return t;
    while ((n = fread(chunk, 1, sizeof chunk, f)) > 0) append(&t, chunk, n);
    fclose(f);
    return t;
}

static void trim(const char **s, size_t *n)
{
    while (*n > 0 && (**s == ' ' || **s == '\t')) { (*s)++; (*n)--; }
    while (*n > 0 && ((*s)[*n - 1] == ' ' || (*s)[*n - 1] == '\t' || (*s)[*n - 1] == '\r')) (*n)--;
}

static int same(const char *s, size_t n, const char *name)
{
    return strlen(name) == n && strncasecmp(s, name, n) == 0;
}

/* Cuts the next line off *p (without its '\n'); 0 at the end of the text. */
static int next_line(const char **p, const char **line, size_t *n)
{
    const char *end;
    if (**p == 0) return 0;
    end = strchr(*p, '\n');
    *line = *p;
    *n = end ? (size_t)(end - *p) : strlen(*p);
    *p = end ? end + 1 : *p + *n;
    return 1;
}

/* 1 if the line is a [section] header, with its trimmed name. */
static int header(const char *line, size_t n, const char **name, size_t *name_length)
{
    const char *close;
    trim(&line, &n);
    if (n < 2 || line[0] != '[' || !(close = memchr(line, ']', n))) return 0;
    *name = line + 1;
    *name_length = (size_t)(close - line - 1);
    trim(name, name_length);
    return 1;
}

/* 1 if the line is a key=value entry, with its trimmed key and value. */
static int entry(const char *line, size_t n, const char **key, size_t *key_length, const char **value, size_t *value_length)
{
    const char *equal;
    trim(&line, &n);
    if (n == 0 || line[0] == ';' || !(equal = memchr(line, '=', n))) return 0;
    *key = line;
    *key_length = (size_t)(equal - line);
    *value = equal + 1;
    *value_length = n - *key_length - 1;
    trim(key, key_length);
    trim(value, value_length);
    return 1;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *retVal, int size, const char *filePath)
{
    text file = read_file(filePath);
    const char *p = file.data, *line, *name, *k, *v;
    size_t n, name_length, k_length, v_length;
    int in_section = 0, copied;
    const char *found = def ? def : "";
    size_t found_length = strlen(found);

    while (section && key && next_line(&p, &line, &n))
    {
        if (header(line, n, &name, &name_length))
            in_section = same(name, name_length, section);
        else if (in_section && entry(line, n, &k, &k_length, &v, &v_length) && same(k, k_length, key))
        {
            found = v;
            found_length = v_length;
            break;
        }
    }
    copied = found_length < (size_t)size ? (int)found_length : size - 1;
    memcpy(retVal, found, (size_t)copied);
    retVal[copied] = 0;
    free(file.data);
    return copied;
}

int GetPrivateProfileSection(const char *section, char *lpReturnedString, int nSize, const char *lpFileName)
{
    text file = read_file(lpFileName);
    text out = { NULL, 0, 0 };
    const char *p = file.data, *line, *name, *k, *v;
    size_t n, name_length, k_length, v_length;
    int in_section = 0, count;

    append(&out, "", 0);
    while (section && next_line(&p, &line, &n))
    {
        if (header(line, n, &name, &name_length))
            in_section = same(name, name_length, section);
        else if (in_section && entry(line, n, &k, &k_length, &v, &v_length))
        {
            append_entry(&out, k, k_length, v, v_length, '\0');
        }
    }
    free(file.data);
    /* What does not fit is cut, and the buffer still ends with two nulls. */
    count = out.length < (size_t)nSize ? (int)out.length : nSize - 2;
    memcpy(lpReturnedString, out.data, (size_t)count);
    lpReturnedString[count] = 0;
    if (count == nSize - 2) lpReturnedString[count + 1] = 0;
    free(out.data);
    return count;
}

/* A NULL value deletes the key; otherwise the file, section or key is created or replaced. */
int64_t WritePrivateProfileString(const char *section, const char *key, const char *val, const char *filePath)
{
    text file, out = { NULL, 0, 0 };
    const char *p, *line, *name, *k, *v;
    size_t n, name_length, k_length, v_length;
    int in_section = 0, found_section = 0, done = 0;
    FILE *f;

    if (!section || !key) return 0;
    file = read_file(filePath);
    p = file.data;
    append(&out, "", 0);
    while (next_line(&p, &line, &n))
    {
        if (header(line, n, &name, &name_length))
        {
            if (in_section && !done && val)
            {
                append_entry(&out, key, strlen(key), val, strlen(val), '\n');
                done = 1;
            }
            in_section = same(name, name_length, section);
            found_section |= in_section;
        }
        else if (in_section && !done && entry(line, n, &k, &k_length, &v, &v_length) && same(k, k_length, key))
        {
            if (val) append_entry(&out, key, strlen(key), val, strlen(val), '\n');
            done = 1;
            continue;
        }
        append(&out, line, n);
        append(&out, "\n", 1);
    }
    if (!done && val)
    {
        if (!found_section)
        {
            append(&out, "[", 1);
            append(&out, section, strlen(section));
            append(&out, "]\n", 2);
        }
        append_entry(&out, key, strlen(key), val, strlen(val), '\n');
    }
    free(file.data);
    f = fopen(filePath, "wb");
    if (!f) { free(out.data); return 0; }
    done = fwrite(out.data, 1, out.length, f) == out.length;
    done &= fclose(f) == 0;
    free(out.data);
    return done;
}
