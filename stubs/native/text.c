/*
 * Stand-in for the native rules plugin that the DllImport lines of src/TPP/ name (a plain
 * stand-in, not the game's rules): text codes.
 *
 * NtvCodeConv hands out a code for a text (the same text always gets the same code) and
 * NtvTextConv gives the text back; code 0 is the empty text. The getters that return name
 * codes intern plain readable text made from the registered data or the ids the same way.
 */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "native.h"

static char **texts;            /* texts[code - 1] */
static uint32_t text_count, text_cap;
static uint32_t *index_of;      /* open addressing on the text's hash: code, 0 = empty slot */
static uint32_t index_cap;

static uint64_t hash(const char *s)
{
    uint64_t h = 1469598103934665603ull;
    while (*s) h = (h ^ (unsigned char)*s++) * 1099511628211ull;
    return h;
}

static void index_put(uint32_t code)
{
    uint32_t i = (uint32_t)hash(texts[code - 1]) & (index_cap - 1);
    while (index_of[i]) i = (i + 1) & (index_cap - 1);
    index_of[i] = code;
}

uint64_t text_code(const char *text)
{
    if (!text || !*text) return 0;
    if (index_cap) {
        uint32_t i = (uint32_t)hash(text) & (index_cap - 1);
        for (; index_of[i]; i = (i + 1) & (index_cap - 1))
            if (!strcmp(texts[index_of[i] - 1], text)) return index_of[i];
    }
    if (text_count == text_cap) {
        text_cap = text_cap ? text_cap * 2 : 256;
        texts = realloc(texts, text_cap * sizeof *texts);
    }
    texts[text_count++] = strdup(text);
    if (text_count * 2 > index_cap) {
        free(index_of);
        index_cap = index_cap ? index_cap * 2 : 512;
        index_of = calloc(index_cap, sizeof *index_of);
        for (uint32_t c = 1; c < text_count; c++) index_put(c);
    }
    index_put(text_count);
    return text_count;
}

uint64_t text_codef(const char *fmt, ...)
{
    char buf[256];
    va_list ap;
    va_start(ap, fmt);
    vsnprintf(buf, sizeof buf, fmt, ap);
    va_end(ap);
    return text_code(buf);
}

/* Writes at most size - 1 bytes and the terminating zero into the caller's buffer. */
void copy_text(char *buf, uint32_t size, const char *text)
{
    if (!buf || !size) return;
    size_t n = strlen(text);
    if (n > size - 1) n = size - 1;
    memcpy(buf, text, n);
    buf[n] = 0;
}

/* bufSize is the managed character count; the zero-terminated text is read whole. */
EXPORT uint64_t NtvCodeConv(const char *text, uint32_t bufSize)
{
    (void)bufSize;
    return text_code(text);
}

EXPORT void NtvTextConv(char *buf, uint32_t bufSize, uint64_t code)
{
    copy_text(buf, bufSize, code >= 1 && code <= text_count ? texts[code - 1] : "");
}
