/*
 * Stand-in for Windows' user32 on X11 (libuser32.so), for running the program under Mono.
 * Only the functions that the program, its helper and the helper stand-in declare are here:
 * PostMessage, SendMessage (WM_COPYDATA), EnumWindows, GetParent, WindowFromPoint,
 * GetSystemMetrics, RegisterHotKey and UnregisterHotKey. An HWND is the X window id of a
 * control's client window, as Mono's Control.Handle gives it. Messages travel as the
 * ClientMessage that Mono's Windows Forms takes for a posted message ("_SWF_PostMessageAtom").
 */
#include <X11/Xlib.h>
#include <X11/keysym.h>
#include <fcntl.h>
#include <pthread.h>
#include <stdint.h>
#include <string.h>
#include <sys/mman.h>
#include <unistd.h>

#define WM_HOTKEY 0x0312
#define WM_COPYDATA 0x004A
#define MOD_ALT 0x1
#define MOD_CONTROL 0x2
#define MOD_SHIFT 0x4
#define MOD_WIN 0x8

typedef struct { uintptr_t dwData; uint32_t cbData; void *lpData; } COPYDATASTRUCT;

/* WM_COPYDATA copies land in this mapping, mapped at the same address in every process that
 * loads the library, so the receiver can read lParam as a pointer into its own memory. A
 * ClientMessage carries 32-bit values, and Mono keeps its own 32-bit code at 1 to 2 GiB, so
 * the address lies below that. */
#define SHARED_ADDR ((void *)0x30000000)
#define SLOT_SIZE 0x10000
#define SLOTS 64
typedef struct { volatile uint32_t next; char pad[SLOT_SIZE - 4]; char slot[SLOTS][SLOT_SIZE]; } Shared;

static Display *dpy;              /* requests of the calling threads */
static Display *hk_dpy;           /* the hot key listener's connection */
static Atom post_atom, wm_state;
static Shared *shared;
static volatile int x_error;
static XErrorHandler prev_handler;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

typedef struct { Window hwnd; int id; unsigned int mods; KeyCode code; } HotKey;
static HotKey hotkeys[64];
static int hotkey_count;

/* Errors on the stand-in's own connections (a window that is gone) are noted, not fatal. */
static int on_error(Display *d, XErrorEvent *e)
{
    if (d == dpy || d == hk_dpy) {
        x_error = e->error_code;
        return 0;
    }
    return prev_handler ? prev_handler(d, e) : 0;
}

static int init(void)
{
    pthread_mutex_lock(&lock);
    if (!dpy) {
        XInitThreads();
        dpy = XOpenDisplay(NULL);
        if (dpy) {
            post_atom = XInternAtom(dpy, "_SWF_PostMessageAtom", False);
            wm_state = XInternAtom(dpy, "WM_STATE", False);
            prev_handler = XSetErrorHandler(on_error);
        }
        int fd = open("/tmp/.user32-copydata", O_RDWR | O_CREAT, 0666);
        if (fd >= 0 && ftruncate(fd, sizeof(Shared)) == 0) {
            void *p = mmap(SHARED_ADDR, sizeof(Shared), PROT_READ | PROT_WRITE,
                           MAP_SHARED | MAP_FIXED_NOREPLACE, fd, 0);
            if (p == SHARED_ADDR) shared = p;
        }
        if (fd >= 0) close(fd);
    }
    pthread_mutex_unlock(&lock);
    return dpy != NULL;
}

static int post(Display *d, Window hwnd, long msg, long wParam, long lParam)
{
    XEvent ev;
    memset(&ev, 0, sizeof(ev));
    ev.xclient.type = ClientMessage;
    ev.xclient.send_event = True;
    ev.xclient.window = hwnd;
    ev.xclient.message_type = post_atom;
    ev.xclient.format = 32;
    ev.xclient.data.l[0] = hwnd;
    ev.xclient.data.l[1] = msg;
    ev.xclient.data.l[2] = wParam;
    ev.xclient.data.l[3] = lParam;
    x_error = 0;
    XSendEvent(d, hwnd, False, NoEventMask, &ev);
    XSync(d, False);
    return x_error == 0;
}

int PostMessage(void *hwnd, int msg, unsigned int wParam, unsigned int lParam)
{
    if (!init()) return 0;
    return post(dpy, (Window)hwnd, msg, wParam, lParam);
}

intptr_t SendMessage(void *hwnd, int msg, intptr_t wParam, intptr_t lParam)
{
    if (!init()) return 0;
    if (msg != WM_COPYDATA) return post(dpy, (Window)hwnd, msg, wParam, lParam);
    COPYDATASTRUCT *cds = (COPYDATASTRUCT *)lParam;
    if (!shared || !cds || cds->cbData > SLOT_SIZE - sizeof(COPYDATASTRUCT)) return 0;
    char *slot = shared->slot[__sync_fetch_and_add(&shared->next, 1) % SLOTS];
    COPYDATASTRUCT *copy = (COPYDATASTRUCT *)slot;
    copy->dwData = cds->dwData;
    copy->cbData = cds->cbData;
    copy->lpData = slot + sizeof(COPYDATASTRUCT);
    memcpy(copy->lpData, cds->lpData, cds->cbData);
    return post(dpy, (Window)hwnd, msg, wParam, (intptr_t)copy);
}

static int has_wm_state(Window w)
{
    Atom type = None;
    int format;
    unsigned long n, after;
    unsigned char *data = NULL;
    x_error = 0;
    XGetWindowProperty(dpy, w, wm_state, 0, 0, False, AnyPropertyType, &type, &format, &n, &after, &data);
    if (data) XFree(data);
    return type != None && !x_error;
}

/* Under a window manager a form's window sits in the manager's frame and carries WM_STATE. */
static Window client_of(Window w)
{
    Window root, parent, *children = NULL, found = 0;
    unsigned int n;
    if (has_wm_state(w)) return w;
    if (!XQueryTree(dpy, w, &root, &parent, &children, &n) || x_error) return 0;
    for (unsigned int i = 0; i < n && !found; i++) found = client_of(children[i]);
    if (children) XFree(children);
    return found;
}

/* A top-level window's HWND is its first child (Mono's client window), or itself. */
int EnumWindows(int (*callback)(void *, intptr_t), intptr_t lParam)
{
    Window root, parent, *children = NULL, *inner;
    unsigned int n, m;
    if (!init() || !XQueryTree(dpy, DefaultRootWindow(dpy), &root, &parent, &children, &n)) return 0;
    for (unsigned int i = 0; i < n; i++) {
        Window top = client_of(children[i]), hwnd = top ? top : children[i];
        x_error = 0;
        if (XQueryTree(dpy, hwnd, &root, &parent, &inner, &m) && !x_error) {
            if (m > 0) hwnd = inner[0];
            if (inner) XFree(inner);
        }
        if (!callback((void *)hwnd, lParam)) break;
    }
    if (children) XFree(children);
    return 1;
}

static Window parent_of(Window w)
{
    Window root, parent = 0, *children = NULL;
    unsigned int n;
    x_error = 0;
    if (!XQueryTree(dpy, w, &root, &parent, &children, &n) || x_error) return 0;
    if (children) XFree(children);
    return parent == root ? 0 : parent;
}

/* 0 where the parent is the root or a top-level window, so a form's client window is the top. */
void *GetParent(void *hwnd)
{
    if (!init()) return 0;
    Window parent = parent_of((Window)hwnd);
    return (void *)(parent && parent_of(parent) && !has_wm_state(parent) ? parent : 0);
}

int WindowFromPoint(int x, int y)
{
    if (!init()) return 0;
    Window root = DefaultRootWindow(dpy), w = root, child;
    int cx, cy;
    while (XTranslateCoordinates(dpy, root, w, x, y, &cx, &cy, &child) && child) w = child;
    return w == root ? 0 : (int)w;
}

int GetSystemMetrics(int index)
{
    if (!init()) return 0;
    if (index == 0) return DisplayWidth(dpy, DefaultScreen(dpy));
    if (index == 1) return DisplayHeight(dpy, DefaultScreen(dpy));
    return 0;
}

static const unsigned int lock_masks[] = { 0, LockMask, Mod2Mask, LockMask | Mod2Mask };

static void *listen_keys(void *unused)
{
    XEvent ev;
    for (;;) {
        XNextEvent(hk_dpy, &ev);
        if (ev.type != KeyPress) continue;
        unsigned int state = ev.xkey.state & ~(LockMask | Mod2Mask);
        pthread_mutex_lock(&lock);
        for (int i = 0; i < hotkey_count; i++)
            if (hotkeys[i].code == ev.xkey.keycode && hotkeys[i].mods == state)
                post(hk_dpy, hotkeys[i].hwnd, WM_HOTKEY, hotkeys[i].id, 0);
        pthread_mutex_unlock(&lock);
    }
    return NULL;
}

static KeySym keysym_of(unsigned int vk)
{
    if (vk >= 'A' && vk <= 'Z') return XK_a + (vk - 'A');
    if (vk >= '0' && vk <= '9') return XK_0 + (vk - '0');
    if (vk >= 0x70 && vk <= 0x7B) return XK_F1 + (vk - 0x70);
    return NoSymbol;
}

int RegisterHotKey(void *hwnd, int id, unsigned int modifiers, unsigned int vk)
{
    if (!init()) return 0;
    pthread_mutex_lock(&lock);
    if (!hk_dpy && (hk_dpy = XOpenDisplay(NULL))) {
        pthread_t thread;
        pthread_create(&thread, NULL, listen_keys, NULL);
    }
    KeySym sym = keysym_of(vk);
    KeyCode code = (hk_dpy && sym != NoSymbol) ? XKeysymToKeycode(hk_dpy, sym) : 0;
    unsigned int mods = (modifiers & MOD_ALT ? Mod1Mask : 0) | (modifiers & MOD_CONTROL ? ControlMask : 0)
                      | (modifiers & MOD_SHIFT ? ShiftMask : 0) | (modifiers & MOD_WIN ? Mod4Mask : 0);
    int ok = code != 0 && hotkey_count < 64;
    if (ok) {
        Window root = DefaultRootWindow(hk_dpy);
        x_error = 0;
        for (int i = 0; i < 4; i++)
            XGrabKey(hk_dpy, code, mods | lock_masks[i], root, False, GrabModeAsync, GrabModeAsync);
        XSync(hk_dpy, False);
        ok = x_error == 0;
        if (ok) hotkeys[hotkey_count++] = (HotKey){ (Window)hwnd, id, mods, code };
        else for (int i = 0; i < 4; i++) XUngrabKey(hk_dpy, code, mods | lock_masks[i], root);
        XSync(hk_dpy, False);
    }
    pthread_mutex_unlock(&lock);
    return ok;
}

int UnregisterHotKey(void *hwnd, int id)
{
    int found = 0;
    pthread_mutex_lock(&lock);
    for (int i = 0; i < hotkey_count; i++) {
        if (hotkeys[i].hwnd != (Window)hwnd || hotkeys[i].id != id) continue;
        for (int j = 0; j < 4; j++)
            XUngrabKey(hk_dpy, hotkeys[i].code, hotkeys[i].mods | lock_masks[j], DefaultRootWindow(hk_dpy));
        XSync(hk_dpy, False);
        hotkeys[i--] = hotkeys[--hotkey_count];
        found = 1;
    }
    pthread_mutex_unlock(&lock);
    return found;
}
