/*
 * Stand-in for the vendor's native inspection library, which is not to be had here. It is built
 * twice, as SparkCore\diamond_cut_inspector.dll and as SparkCore\oval.dll, and holds only the
 * functions that the library imports. Its replies are worked out from the model itself: plain
 * measurements of the vertices, and flat projections of the faces for the images.
 */
#include <math.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define PI 3.14159265358979323846

static volatile int cancelled;

typedef struct { double *v; int nv; int *tri; int nt; } Model;
typedef struct { char *s; size_t len, cap; } Buf;

static void vput(Buf *b, const char *fmt, va_list ap)
{
    va_list again;
    va_copy(again, ap);
    int n = vsnprintf(NULL, 0, fmt, again);
    va_end(again);
    if (b->len + n + 1 > b->cap) {
        b->cap = (b->len + n + 1) * 2;
        b->s = realloc(b->s, b->cap);
    }
    vsnprintf(b->s + b->len, n + 1, fmt, ap);
    b->len += n;
}

static void put(Buf *b, const char *fmt, ...)
{
    va_list ap;
    va_start(ap, fmt);
    vput(b, fmt, ap);
    va_end(ap);
}

/* Writes a JSON string, escaping quotes, backslashes and control characters. */
static void put_str(Buf *b, const char *s)
{
    put(b, "\"");
    for (; *s; s++) {
        if (*s == '"' || *s == '\\') put(b, "\\%c", *s);
        else if ((unsigned char)*s < 0x20) put(b, "\\u%04x", *s);
        else put(b, "%c", *s);
    }
    put(b, "\"");
}

/* Returns what follows "key": in the JSON text, or NULL when the key is not there. */
static const char *json_value(const char *json, const char *key)
{
    size_t n = strlen(key);
    for (const char *p = json ? strchr(json, '"') : NULL; p; p = strchr(p + 1, '"')) {
        if (strncmp(p + 1, key, n) != 0 || p[n + 1] != '"') continue;
        const char *q = p + n + 2;
        while (*q == ' ' || *q == '\t' || *q == '\r' || *q == '\n') q++;
        if (*q != ':') continue;
        for (q++; *q == ' ' || *q == '\t' || *q == '\r' || *q == '\n'; q++) {}
        return q;
    }
    return NULL;
}

/* Returns a malloc'd copy of the string value of key, unescaped, or NULL. */
static char *json_string(const char *json, const char *key)
{
    const char *p = json_value(json, key);
    if (!p || *p != '"') return NULL;
    char *out = malloc(strlen(p)), *o = out;
    for (p++; *p && *p != '"'; p++) {
        if (*p == '\\' && p[1]) {
            p++;
            *o++ = *p == 'n' ? '\n' : *p == 't' ? '\t' : *p == 'r' ? '\r' : *p;
        } else {
            *o++ = *p;
        }
    }
    *o = 0;
    if (*p != '"') { free(out); return NULL; }
    return out;
}

/* Reads the vertices ("v x y z"). For a render it also reads the faces ("f a b c ...", 1-based,
 * an "a/b/c" index taken by its first number) as a fan of triangles; for a detection it stops
 * early once the detection is cancelled. Returns 0 when the file can't be read. */
static int load(const char *path, Model *m, int render)
{
    FILE *f = fopen(path, "r");
    char line[4096];
    int vcap = 0, tcap = 0;
    memset(m, 0, sizeof *m);
    if (!f) return 0;
    while ((render || !cancelled) && fgets(line, sizeof line, f)) {
        if (line[0] == 'v' && line[1] == ' ') {
            if (m->nv == vcap) m->v = realloc(m->v, sizeof(double) * 3 * (vcap = vcap * 2 + 64));
            double *p = m->v + 3 * m->nv;
            if (sscanf(line + 2, "%lf %lf %lf", p, p + 1, p + 2) == 3) m->nv++;
        } else if (render && line[0] == 'f' && line[1] == ' ') {
            int idx[64], n = 0;
            char *s = line + 2, *end;
            while (n < 64) {
                long i = strtol(s, &end, 10);
                if (end == s) break;
                idx[n++] = (int)(i < 0 ? m->nv + i : i - 1);
                for (s = end; *s && *s != ' ' && *s != '\t'; s++) {}
            }
            for (int k = 2; k < n; k++) {
                if (m->nt == tcap) m->tri = realloc(m->tri, sizeof(int) * 3 * (tcap = tcap * 2 + 64));
                int *t = m->tri + 3 * m->nt++;
                t[0] = idx[0]; t[1] = idx[k - 1]; t[2] = idx[k];
            }
        }
    }
    fclose(f);
    return 1;
}

static void unload(Model *m)
{
    free(m->v);
    free(m->tri);
}

/* The model's bounding box: lo and hi get the least and the greatest x, y and z. */
static void bounds(const Model *m, double lo[3], double hi[3])
{
    for (int j = 0; j < 3; j++) { lo[j] = INFINITY; hi[j] = -INFINITY; }
    for (int i = 0; i < 3 * m->nv; i++) {
        lo[i % 3] = fmin(lo[i % 3], m->v[i]);
        hi[i % 3] = fmax(hi[i % 3], m->v[i]);
    }
}

/* The vertex at or above zfloor that reaches farthest from (cx, cy) in direction a (radians);
 * *reach gets how far. */
static const double *farthest(const Model *m, double a, double zfloor, double cx, double cy, double *reach)
{
    const double *best = NULL;
    *reach = -INFINITY;
    for (int i = 0; i < m->nv; i++) {
        const double *p = m->v + 3 * i;
        double d = (p[0] - cx) * cos(a) + (p[1] - cy) * sin(a);
        if (p[2] >= zfloor && d > *reach) { *reach = d; best = p; }
    }
    return best;
}

/* Width of the vertices at or above zfloor across direction a: how far they reach one way and
 * the other. */
static double width(const Model *m, double a, double zfloor, double cx, double cy)
{
    double there, back;
    farthest(m, a, zfloor, cx, cy, &there);
    farthest(m, a + PI, zfloor, cx, cy, &back);
    return there + back;
}

/* A reply {"Status":status,key:message}, the message formatted as printf does. */
static char *reply(const char *status, const char *key, const char *fmt, ...)
{
    Buf msg = { 0 }, b = { 0 };
    va_list ap;
    va_start(ap, fmt);
    vput(&msg, fmt, ap);
    va_end(ap);
    put(&b, "{\"Status\":\"%s\",\"%s\":", status, key);
    put_str(&b, msg.s);
    put(&b, "}");
    free(msg.s);
    return b.s;
}

/* Writes one set of readings, "Name":{"PREFIX_1":v[0],...}, after a comma. */
static void put_detail(Buf *b, const char *name, const char *prefix, const double *v, int n)
{
    put(b, ",\"%s\":{", name);
    for (int i = 0; i < n; i++) put(b, "%s\"%s_%d\":%.4f", i ? "," : "", prefix, i + 1, v[i]);
    put(b, "}");
}

/* Measures the model: z up, the table at the top, the culet at the bottom. */
static char *measure(const Model *m)
{
    double lo[3], hi[3];
    bounds(m, lo, hi);
    double cx = (lo[0] + hi[0]) / 2, cy = (lo[1] + hi[1]) / 2, zmin = lo[2], zmax = hi[2];
    double table_z = zmax - 1e-4 * (zmax - zmin);
    double diameter[8], table[4], crown[16], pav[16], crown_angle[16], pav_angle[16], mean = 0;
    for (int k = 0; k < 8; k++) mean += (diameter[k] = width(m, k * PI / 8, -INFINITY, cx, cy)) / 8;
    for (int k = 0; k < 4; k++) table[k] = 100 * width(m, k * PI / 4, table_z, cx, cy) / mean;
    for (int k = 0; k < 16; k++) {
        double a = k * PI / 8, girdle_r, table_r;
        const double *g = farthest(m, a, -INFINITY, cx, cy, &girdle_r);
        farthest(m, a, table_z, cx, cy, &table_r);
        crown[k] = 100 * (zmax - g[2]) / mean;
        pav[k] = 100 * (g[2] - zmin) / mean;
        crown_angle[k] = atan2(zmax - g[2], girdle_r - table_r) * 180 / PI;
        pav_angle[k] = atan2(g[2] - zmin, girdle_r) * 180 / PI;
    }
    Buf b = { 0 };
    put(&b, "{\"Status\":\"SUCCESS\",\"ErrorMsg\":\"\"");
    put_detail(&b, "DiameterDetail", "DIAMETER", diameter, 8);
    put_detail(&b, "TableDetail", "TABLE", table, 4);
    put_detail(&b, "CrownHeightDetail", "CROWN_HEIGHT", crown, 16);
    put_detail(&b, "PavDepthDetail", "PAV_DEPTH", pav, 16);
    put_detail(&b, "CrownAngleDetail", "CROWN_ANGLE", crown_angle, 16);
    put_detail(&b, "PavAngleDetail", "PAV_ANGLE", pav_angle, 16);
    put(&b, "}");
    return b.s;
}

char *DetectDiamond(const char *input)
{
    Model m;
    char *out;
    cancelled = 0;
    char *obj = json_string(input, "obj");
    if (!obj) return NULL;
    if (!load(obj, &m, 0)) out = reply("MODEL_LOAD_FAILED", "ErrorMsg", "can't read the model %s", obj);
    else if (cancelled) out = reply("USER_CANCLE", "ErrorMsg", "USER_CANCLE");
    else if (m.nv == 0) out = reply("MODEL_LOAD_FAILED", "ErrorMsg", "no vertices in the model %s", obj);
    else out = measure(&m);
    unload(&m);
    free(obj);
    return out;
}

void CancelDetection(void)
{
    cancelled = 1;
}

void FreeString(char *str)
{
    free(str);
}

/* Writes a w x h binary PPM of the faces whose normals point to the viewer, projected straight
 * along z and scaled to fit: side 1 is the crown seen from above, -1 the pavilion from below
 * (mirrored, as seen from there). A face is shaded by a light slanted from the viewer's side. */
static int draw(const Model *m, const char *path, int w, int h, int side)
{
    double lo[3], hi[3];
    bounds(m, lo, hi);
    double s = 0.9 * fmin(w, h) / fmax(fmax(hi[0] - lo[0], hi[1] - lo[1]), 1e-12);
    unsigned char *img = w > 0 && h > 0 ? calloc((size_t)w * h, 3) : NULL;
    if (!img) return 0;
    for (int t = 0; t < m->nt; t++) {
        const int *f = m->tri + 3 * t;
        if (f[0] < 0 || f[1] < 0 || f[2] < 0 || f[0] >= m->nv || f[1] >= m->nv || f[2] >= m->nv) continue;
        const double *p0 = m->v + 3 * f[0], *p1 = m->v + 3 * f[1], *p2 = m->v + 3 * f[2];
        double x[3], y[3], e1[3], e2[3];
        for (int j = 0; j < 3; j++) {
            const double *p = m->v + 3 * f[j];
            x[j] = w / 2.0 + side * (p[0] - (lo[0] + hi[0]) / 2) * s;
            y[j] = h / 2.0 - (p[1] - (lo[1] + hi[1]) / 2) * s;
            e1[j] = p1[j] - p0[j];
            e2[j] = p2[j] - p0[j];
        }
        double nx = e1[1] * e2[2] - e1[2] * e2[1], ny = e1[2] * e2[0] - e1[0] * e2[2];
        double nz = e1[0] * e2[1] - e1[1] * e2[0], len = sqrt(nx * nx + ny * ny + nz * nz);
        if (len == 0 || nz * side <= 0) continue;
        unsigned char shade = (unsigned char)(55 + 200 * fmax(0, 0.3 * nx + 0.2 * ny + 0.93 * fabs(nz)) / len);
        double area = (x[1] - x[0]) * (y[2] - y[0]) - (x[2] - x[0]) * (y[1] - y[0]);
        int x0 = (int)fmax(0, floor(fmin(x[0], fmin(x[1], x[2])))), x1 = (int)fmin(w - 1, ceil(fmax(x[0], fmax(x[1], x[2]))));
        int y0 = (int)fmax(0, floor(fmin(y[0], fmin(y[1], y[2])))), y1 = (int)fmin(h - 1, ceil(fmax(y[0], fmax(y[1], y[2]))));
        for (int py = y0; py <= y1; py++) {
            for (int px = x0; px <= x1; px++) {
                double qx = px + 0.5, qy = py + 0.5;
                int inside = 1;
                for (int j = 0; j < 3; j++) {
                    int k = (j + 1) % 3;
                    double e = (x[k] - x[j]) * (qy - y[j]) - (qx - x[j]) * (y[k] - y[j]);
                    if (e * area < 0) inside = 0;
                }
                if (inside) memset(img + 3 * ((size_t)py * w + px), shade, 3);
            }
        }
    }
    FILE *f = fopen(path, "wb");
    int ok = f && fprintf(f, "P6\n%d %d\n255\n", w, h) > 0 && fwrite(img, 3, (size_t)w * h, f) == (size_t)w * h;
    if (f && fclose(f) != 0) ok = 0;
    free(img);
    return ok;
}

char *RenderHeartsArrows(const char *input)
{
    Model m = { 0 };
    char *out;
    char *obj = json_string(input, "obj"), *heart = json_string(input, "heart"), *arrow = json_string(input, "arrow");
    const char *w = json_value(input, "width"), *h = json_value(input, "height");
    int width = w ? atoi(w) : 800, height = h ? atoi(h) : 800;
    if (!obj || !load(obj, &m, 1) || m.nv == 0)
        out = reply("FAILED", "Meassage", "can't read the model %s", obj ? obj : "(none)");
    else if (!heart || !draw(&m, heart, width, height, -1))
        out = reply("FAILED", "Meassage", "can't write the heart image %s", heart ? heart : "(none)");
    else if (!arrow || !draw(&m, arrow, width, height, 1))
        out = reply("FAILED", "Meassage", "can't write the arrow image %s", arrow ? arrow : "(none)");
    else
        out = reply("SUCCESS", "Meassage", "wrote the heart %s and the arrow %s, %dx%d", heart, arrow, width, height);
    unload(&m);
    free(obj);
    free(heart);
    free(arrow);
    return out;
}
