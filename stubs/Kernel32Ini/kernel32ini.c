/*
 * Stand-in for the kernel32 INI-file calls under Mono on Linux (libkernel32ini.so).
 * The parts' own DllImports of KERNEL32.DLL stay as they are; a Mono dllmap
 * (kernel32ini.config, copied as <assembly>.config) sends these entry points here:
 * GetPrivateProfileString / GetPrivateProfileStringA (8-bit strings, read as UTF-8, as Mono
 * marshals them), GetPrivateProfileStringW (UTF-16), GetPrivateProfileInt and
 * WritePrivateProfileString. Sections and keys match ignoring ASCII case, names and values are
 * trimmed, a value in matching quotes loses them, a NULL section lists the section names and a
 * NULL key the section's keys (each ending in NUL, the list in two), the return value is the
 * length copied, writing creates the file, section or key, a NULL value deletes the key and a
 * NULL key the section.
 */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct { const char *p; size_t n; } span;

static char *read_file(const char *path, size_t *len)
{
	FILE *f = path ? fopen(path, "rb") : NULL;
	char *buf = NULL;
	size_t cap = 0, n = 0, r;
	*len = 0;
	if (!f)
		return NULL;
	do {
		if (n + 4096 > cap && !(buf = realloc(buf, cap = cap * 2 + 4096)))
			break;
		r = fread(buf + n, 1, cap - n, f);
		n += r;
	} while (r > 0);
	fclose(f);
	if (buf && n >= 3 && memcmp(buf, "\xEF\xBB\xBF", 3) == 0)
		memmove(buf, buf + 3, n -= 3);
	*len = buf ? n : 0;
	return buf;
}

static span trim(const char *p, size_t n)
{
	span s;
	while (n > 0 && isspace((unsigned char)*p)) { p++; n--; }
	while (n > 0 && isspace((unsigned char)p[n - 1])) n--;
	s.p = p; s.n = n;
	return s;
}

static int same(span a, const char *b)
{
	return a.n == strlen(b) && strncasecmp(a.p, b, a.n) == 0;
}

/* Next line of text at *pos: the line without its end in *line, the whole line in *whole. */
static int next_line(const char *text, size_t len, size_t *pos, span *line, span *whole)
{
	size_t start = *pos, end = start;
	if (start >= len)
		return 0;
	while (end < len && text[end] != '\n' && text[end] != '\r') end++;
	line->p = text + start; line->n = end - start;
	if (end < len && text[end] == '\r') end++;
	if (end < len && text[end] == '\n') end++;
	whole->p = text + start; whole->n = end - start;
	*pos = end;
	return 1;
}

/* [name] gives 1 and the trimmed name; key=value gives 2 with both trimmed; else 0. */
static int parse_line(span line, span *name, span *value)
{
	span t = trim(line.p, line.n);
	const char *eq;
	if (t.n > 0 && t.p[0] == '[') {
		const char *close = memchr(t.p, ']', t.n);
		*name = trim(t.p + 1, (close ? (size_t)(close - t.p) : t.n) - 1);
		return 1;
	}
	if (t.n == 0 || t.p[0] == ';' || !(eq = memchr(t.p, '=', t.n)))
		return 0;
	*name = trim(t.p, eq - t.p);
	*value = trim(eq + 1, t.n - (eq + 1 - t.p));
	if (value->n >= 2 && (value->p[0] == '"' || value->p[0] == '\'') && value->p[value->n - 1] == value->p[0]) {
		value->p++;
		value->n -= 2;
	}
	return 2;
}

/* Copies s to out (size bytes), cut at a whole UTF-8 character; returns the bytes copied. */
static unsigned copy_value(const char *s, size_t n, char *out, unsigned size)
{
	if (n > size - 1) {
		n = size - 1;
		while (n > 0 && ((unsigned char)s[n] & 0xC0) == 0x80) n--;
	}
	memcpy(out, s, n);
	out[n] = 0;
	return (unsigned)n;
}

/* Adds one name to a NUL-separated list; 0 once the list is full (then ends it at size - 2). */
static int add_name(span s, char *out, unsigned size, unsigned *used)
{
	if (*used + s.n + 2 > size) {
		if (*used + 2 < size)
			memcpy(out + *used, s.p, size - 2 - *used);
		out[size - 2] = out[size - 1] = 0;
		*used = size - 2;
		return 0;
	}
	memcpy(out + *used, s.p, s.n);
	*used += (unsigned)s.n;
	out[(*used)++] = 0;
	out[*used] = 0;
	return 1;
}

static unsigned get_string(const char *app, const char *key, const char *def, char *out, unsigned size, const char *file)
{
	size_t len, pos = 0;
	char *text;
	span line, whole, name, value;
	int in_section = 0, kind;
	unsigned used = 0;
	if (!out || size == 0)
		return 0;
	out[0] = 0;
	if (size < 2 && (!app || !key))
		return 0;
	text = read_file(file, &len);
	while (next_line(text, len, &pos, &line, &whole)) {
		kind = parse_line(line, &name, &value);
		if (kind == 1) {
			in_section = app && same(name, app);
			if (!app && !add_name(name, out, size, &used))
				break;
		} else if (kind == 2 && in_section) {
			if (!key) {
				if (!add_name(name, out, size, &used))
					break;
			} else if (same(name, key)) {
				used = copy_value(value.p, value.n, out, size);
				free(text);
				return used;
			}
		}
	}
	free(text);
	if (!app || !key)
		return used;
	def = def ? def : "";
	return copy_value(def, strlen(def), out, size);
}

unsigned GetPrivateProfileStringA(const char *app, const char *key, const char *def, char *out, unsigned size, const char *file)
{
	return get_string(app, key, def, out, size, file);
}

unsigned GetPrivateProfileString(const char *app, const char *key, const char *def, char *out, unsigned size, const char *file)
{
	return get_string(app, key, def, out, size, file);
}

unsigned GetPrivateProfileInt(const char *app, const char *key, int def, const char *file)
{
	char buf[64];
	if (!app || !key || get_string(app, key, "", buf, sizeof buf, file) == 0)
		return (unsigned)def;
	return (unsigned)strtol(buf, NULL, 10);
}

static int append(char **buf, size_t *n, size_t *cap, const char *s, size_t len)
{
	if (*n + len > *cap && !(*buf = realloc(*buf, *cap = (*n + len) * 2 + 64)))
		return 0;
	memcpy(*buf + *n, s, len);
	*n += len;
	return 1;
}

int WritePrivateProfileString(const char *app, const char *key, const char *val, const char *file)
{
	size_t len, pos = 0, n = 0, cap = 0, insert_at = 0, elen;
	char *text, *out = NULL, *entry;
	span line, whole, name, value;
	int in_section = 0, found_section = 0, done = 0, kind, ok = 1;
	FILE *f;
	if (!app || !file)
		return 0;
	text = read_file(file, &len);
	while (next_line(text, len, &pos, &line, &whole)) {
		kind = parse_line(line, &name, &value);
		if (kind == 1 && (in_section = same(name, app)) != 0) {
			found_section = 1;
			if (!key)
				continue;
		} else if (in_section && !key) {
			continue;
		} else if (kind == 2 && in_section && !done && same(name, key)) {
			done = 1;
			if (!val)
				continue;
			ok = ok && append(&out, &n, &cap, key, strlen(key)) && append(&out, &n, &cap, "=", 1)
				&& append(&out, &n, &cap, val, strlen(val)) && append(&out, &n, &cap, "\r\n", 2);
			insert_at = n;
			continue;
		}
		ok = ok && append(&out, &n, &cap, whole.p, whole.n);
		if (in_section && (kind != 0 || trim(line.p, line.n).n > 0))
			insert_at = n;
	}
	free(text);
	if ((key && !val && !done) || (!key && !found_section)) {
		free(out);
		return 1;
	}
	if (key && val && !done) {
		if (!found_section)
			insert_at = n;
		entry = malloc(strlen(key) + strlen(val) + strlen(app) + 16);
		if (!entry || !ok) {
			free(entry);
			free(out);
			return 0;
		}
		sprintf(entry, "%s%s%s%s%s=%s\r\n",
			insert_at > 0 && out[insert_at - 1] != '\n' && out[insert_at - 1] != '\r' ? "\r\n" : "",
			found_section ? "" : "[", found_section ? "" : app, found_section ? "" : "]\r\n", key, val);
		elen = strlen(entry);
		if ((ok = append(&out, &n, &cap, entry, elen)) != 0) {
			memmove(out + insert_at + elen, out + insert_at, n - elen - insert_at);
			memcpy(out + insert_at, entry, elen);
		}
		free(entry);
	}
	if (ok && (f = fopen(file, "wb")) != NULL) {
		ok = fwrite(out ? out : "", 1, n, f) == n;
		ok = (fclose(f) == 0) && ok;
	} else {
		ok = 0;
	}
	free(out);
	return ok;
}

/* UTF-16 <-> UTF-8 for the wide entry point. */
static char *to_utf8(const uint16_t *s)
{
	size_t n = 0, i, o = 0;
	char *r;
	uint32_t c;
	if (!s)
		return NULL;
	while (s[n]) n++;
	if (!(r = malloc(n * 3 + 1)))
		return NULL;
	for (i = 0; i < n; i++) {
		c = s[i];
		if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
			c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
		if (c < 0x80) {
			r[o++] = (char)c;
		} else if (c < 0x800) {
			r[o++] = (char)(0xC0 | c >> 6);
			r[o++] = (char)(0x80 | (c & 0x3F));
		} else if (c < 0x10000) {
			r[o++] = (char)(0xE0 | c >> 12);
			r[o++] = (char)(0x80 | (c >> 6 & 0x3F));
			r[o++] = (char)(0x80 | (c & 0x3F));
		} else {
			r[o++] = (char)(0xF0 | c >> 18);
			r[o++] = (char)(0x80 | (c >> 12 & 0x3F));
			r[o++] = (char)(0x80 | (c >> 6 & 0x3F));
			r[o++] = (char)(0x80 | (c & 0x3F));
		}
	}
	r[o] = 0;
	return r;
}

/* n bytes of UTF-8 (NULs included, as in a list) to UTF-16; returns the units written. */
static size_t to_utf16(const unsigned char *s, size_t n, uint16_t *out)
{
	size_t i = 0, o = 0;
	uint32_t c;
	while (i < n) {
		c = s[i++];
		if (c >= 0xF0 && i + 2 < n) {
			c = (c & 0x07) << 18 | (s[i] & 0x3F) << 12 | (s[i + 1] & 0x3F) << 6 | (s[i + 2] & 0x3F);
			i += 3;
		} else if (c >= 0xE0 && i + 1 < n) {
			c = (c & 0x0F) << 12 | (s[i] & 0x3F) << 6 | (s[i + 1] & 0x3F);
			i += 2;
		} else if (c >= 0xC0 && i < n) {
			c = (c & 0x1F) << 6 | (s[i] & 0x3F);
			i += 1;
		}
		if (c >= 0x10000) {
			out[o++] = (uint16_t)(0xD800 + ((c - 0x10000) >> 10));
			out[o++] = (uint16_t)(0xDC00 + ((c - 0x10000) & 0x3FF));
		} else {
			out[o++] = (uint16_t)c;
		}
	}
	return o;
}

unsigned GetPrivateProfileStringW(const uint16_t *app, const uint16_t *key, const uint16_t *def, uint16_t *out, unsigned size, const uint16_t *file)
{
	char *a = to_utf8(app), *k = to_utf8(key), *d = to_utf8(def), *f = to_utf8(file);
	unsigned cap = size * 4 + 2, n, r = 0, limit;
	char *buf = malloc(cap);
	uint16_t *wide = malloc(sizeof(uint16_t) * cap);
	int list = !app || !key;
	if (out && size > 0 && buf && wide) {
		n = get_string(a, k, d, buf, cap, f);
		r = (unsigned)to_utf16((unsigned char *)buf, n, wide);
		limit = size < 2 ? 0 : size - (list ? 2 : 1);
		if (r > limit)
			r = limit;
		memcpy(out, wide, r * sizeof(uint16_t));
		out[r] = 0;
		if (list && r + 1 < size)
			out[r + 1] = 0;
	}
	free(a); free(k); free(d); free(f); free(buf); free(wide);
	return r;
}
