/*
 * Stand-in for the four calls of Windows' user32.dll that the project imports (RegisterHotKey,
 * UnregisterHotKey, GetWindowRect, SetWindowPos), for Mono on an X display. Mono loads it as
 * libUser32.so for [DllImport("User32.dll")].
 *
 * RegisterHotKey grabs the key combination on the root window of $DISPLAY, whatever the state of
 * Num Lock and Caps Lock; a thread of this library reads the presses and posts WM_HOTKEY
 * (wParam = id) to the registered window the way Mono's Windows Forms receives posted messages:
 * a ClientMessage of type _SWF_PostMessageAtom. Under Mono a window handle is an X window id:
 * GetWindowRect reads that X window's place on the screen, and SetWindowPos moves its top-level
 * window so that it stands at the given place.
 */
#include <X11/Xlib.h>
#include <X11/keysym.h>
#include <X11/XF86keysym.h>
#include <poll.h>
#include <pthread.h>
#include <stdint.h>

#define WM_HOTKEY 0x0312
#define MOD_ALT 1
#define MOD_CONTROL 2
#define MOD_SHIFT 4
#define MOD_WIN 8
#define SWP_NOSIZE 0x0001
#define SWP_NOMOVE 0x0002
#define SWP_NOZORDER 0x0004
#define SWP_SHOWWINDOW 0x0040
#define SWP_HIDEWINDOW 0x0080
#define HWND_BOTTOM ((void *)1)
#define MAX_HOTKEYS 256

typedef struct { int32_t left, top, right, bottom; } RECT;

struct hotkey {
    int used;
    Window window;
    int id;
    unsigned int vk, modifiers; /* as Windows gives them */
    KeyCode code;
    unsigned int state;         /* the X modifier state that fires it */
};

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static Display *dpy;
static Atom post_message;
static unsigned int num_lock;
static struct hotkey hotkeys[MAX_HOTKEYS];
static int x_error;
static int (*previous_handler)(Display *, XErrorEvent *);

/* Windows virtual-key codes and the X key symbols they stand for. */
static const struct { unsigned int vk; KeySym sym; } keys[] = {
    {3, XK_Cancel}, {8, XK_BackSpace}, {9, XK_Tab}, {12, XK_Clear}, {13, XK_Return},
    {19, XK_Pause}, {20, XK_Caps_Lock}, {21, XK_Hangul}, {25, XK_Hangul_Hanja},
    {27, XK_Escape}, {28, XK_Henkan}, {29, XK_Muhenkan}, {32, XK_space}, {33, XK_Prior},
    {34, XK_Next}, {35, XK_End}, {36, XK_Home}, {37, XK_Left}, {38, XK_Up}, {39, XK_Right},
    {40, XK_Down}, {41, XK_Select}, {42, XK_Print}, {43, XK_Execute}, {44, XK_Print},
    {45, XK_Insert}, {46, XK_Delete}, {47, XK_Help}, {93, XK_Menu}, {95, XF86XK_Sleep},
    {106, XK_KP_Multiply}, {107, XK_KP_Add}, {108, XK_KP_Separator}, {109, XK_KP_Subtract},
    {110, XK_KP_Decimal}, {111, XK_KP_Divide}, {144, XK_Num_Lock}, {145, XK_Scroll_Lock},
    {164, XK_Alt_L}, {165, XK_Alt_R}, {166, XF86XK_Back}, {167, XF86XK_Forward},
    {168, XF86XK_Refresh}, {169, XF86XK_Stop}, {170, XF86XK_Search}, {171, XF86XK_Favorites},
    {172, XF86XK_HomePage}, {173, XF86XK_AudioMute}, {174, XF86XK_AudioLowerVolume},
    {175, XF86XK_AudioRaiseVolume}, {176, XF86XK_AudioNext}, {177, XF86XK_AudioPrev},
    {178, XF86XK_AudioStop}, {179, XF86XK_AudioPlay}, {180, XF86XK_Mail},
    {181, XF86XK_AudioMedia}, {182, XF86XK_Launch0}, {183, XF86XK_Launch1},
    {186, XK_semicolon}, {187, XK_equal}, {188, XK_comma}, {189, XK_minus}, {190, XK_period},
    {191, XK_slash}, {192, XK_grave}, {219, XK_bracketleft}, {220, XK_backslash},
    {221, XK_bracketright}, {222, XK_apostrophe}, {226, XK_less},
};

static KeySym key_symbol(unsigned int vk)
{
    if (vk >= 'A' && vk <= 'Z')
        return XK_a + (vk - 'A');
    if (vk >= '0' && vk <= '9')
        return XK_0 + (vk - '0');
    if (vk >= 96 && vk <= 105)
        return XK_KP_0 + (vk - 96);
    if (vk >= 112 && vk <= 135)
        return XK_F1 + (vk - 112);
    for (unsigned int i = 0; i < sizeof keys / sizeof keys[0]; i++)
        if (keys[i].vk == vk)
            return keys[i].sym;
    return NoSymbol;
}

static unsigned int x_state(unsigned int modifiers)
{
    return ((modifiers & MOD_ALT) ? Mod1Mask : 0) | ((modifiers & MOD_CONTROL) ? ControlMask : 0)
         | ((modifiers & MOD_SHIFT) ? ShiftMask : 0) | ((modifiers & MOD_WIN) ? Mod4Mask : 0);
}

/* Errors on this library's connection are noted; others go on to the handler set before. */
static int on_error(Display *display, XErrorEvent *error)
{
    if (display == dpy) {
        x_error = error->error_code;
        return 0;
    }
    return previous_handler ? previous_handler(display, error) : 0;
}

static void post_hotkey(const struct hotkey *hk)
{
    XEvent message = {0};
    message.xclient.type = ClientMessage;
    message.xclient.window = hk->window;
    message.xclient.message_type = post_message;
    message.xclient.format = 32;
    message.xclient.data.l[0] = (long)hk->window;
    message.xclient.data.l[1] = WM_HOTKEY;
    message.xclient.data.l[2] = hk->id;
    message.xclient.data.l[3] = (long)((hk->vk << 16) | hk->modifiers);
    XSendEvent(dpy, hk->window, False, 0, &message);
    XFlush(dpy);
}

static void *read_presses(void *unused)
{
    (void)unused;
    for (;;) {
        struct pollfd fd = { ConnectionNumber(dpy), POLLIN, 0 };
        poll(&fd, 1, 100);
        pthread_mutex_lock(&lock);
        while (XPending(dpy)) {
            XEvent event;
            XNextEvent(dpy, &event);
            if (event.type != KeyPress)
                continue;
            unsigned int state = event.xkey.state & (ShiftMask | ControlMask | Mod1Mask | Mod4Mask);
            for (int i = 0; i < MAX_HOTKEYS; i++)
                if (hotkeys[i].used && hotkeys[i].code == event.xkey.keycode && hotkeys[i].state == state)
                    post_hotkey(&hotkeys[i]);
        }
        pthread_mutex_unlock(&lock);
    }
    return NULL;
}

/* Opens this library's own connection on first use; called with the lock held. */
static int open_display(void)
{
    if (dpy)
        return 1;
    dpy = XOpenDisplay(NULL);
    if (!dpy)
        return 0;
    previous_handler = XSetErrorHandler(on_error);
    post_message = XInternAtom(dpy, "_SWF_PostMessageAtom", False);
    XModifierKeymap *map = XGetModifierMapping(dpy);
    KeyCode num = XKeysymToKeycode(dpy, XK_Num_Lock);
    for (int i = 0; num && i < 8 * map->max_keypermod; i++)
        if (map->modifiermap[i] == num)
            num_lock = 1u << (i / map->max_keypermod);
    XFreeModifiermap(map);
    pthread_t thread;
    pthread_create(&thread, NULL, read_presses, NULL);
    pthread_detach(thread);
    return 1;
}

/* Grabs or releases the combination with every state of Caps Lock and Num Lock. */
static void grab(const struct hotkey *hk, int on)
{
    unsigned int locks[4] = { 0, LockMask, num_lock, LockMask | num_lock };
    Window root = DefaultRootWindow(dpy);
    for (int i = 0; i < 4; i++) {
        if (on)
            XGrabKey(dpy, hk->code, hk->state | locks[i], root, True, GrabModeAsync, GrabModeAsync);
        else
            XUngrabKey(dpy, hk->code, hk->state | locks[i], root);
    }
    XSync(dpy, False);
}

int RegisterHotKey(void *hWnd, int id, unsigned int fsModifiers, unsigned int vk)
{
    int ok = 0;
    pthread_mutex_lock(&lock);
    KeySym sym = key_symbol(vk);
    if (hWnd && sym != NoSymbol && open_display()) {
        struct hotkey hk = { 1, (Window)hWnd, id, vk, fsModifiers, XKeysymToKeycode(dpy, sym), x_state(fsModifiers) };
        int slot = -1;
        ok = hk.code != 0;
        for (int i = 0; i < MAX_HOTKEYS; i++) {
            if (!hotkeys[i].used) {
                if (slot < 0)
                    slot = i;
            } else if ((hotkeys[i].window == hk.window && hotkeys[i].id == id)
                       || (hotkeys[i].code == hk.code && hotkeys[i].state == hk.state)) {
                ok = 0; /* the id or the combination is already registered */
            }
        }
        if (ok && slot >= 0) {
            x_error = 0;
            grab(&hk, 1);
            if (x_error) /* another client holds the combination */
                grab(&hk, 0);
            else
                hotkeys[slot] = hk;
        }
        ok = ok && slot >= 0 && !x_error;
    }
    pthread_mutex_unlock(&lock);
    return ok;
}

int UnregisterHotKey(void *hWnd, int id)
{
    int ok = 0;
    pthread_mutex_lock(&lock);
    for (int i = 0; dpy && i < MAX_HOTKEYS; i++) {
        if (hotkeys[i].used && hotkeys[i].window == (Window)hWnd && hotkeys[i].id == id) {
            grab(&hotkeys[i], 0);
            hotkeys[i].used = 0;
            ok = 1;
        }
    }
    pthread_mutex_unlock(&lock);
    return ok;
}

int GetWindowRect(void *hWnd, RECT *rect)
{
    int ok = 0;
    pthread_mutex_lock(&lock);
    if (hWnd && rect && open_display()) {
        Window root, child;
        int x, y;
        unsigned int width, height, border, depth;
        x_error = 0;
        if (XGetGeometry(dpy, (Window)hWnd, &root, &x, &y, &width, &height, &border, &depth)
            && XTranslateCoordinates(dpy, (Window)hWnd, root, 0, 0, &x, &y, &child) && !x_error) {
            rect->left = x;
            rect->top = y;
            rect->right = x + (int)width;
            rect->bottom = y + (int)height;
            ok = 1;
        }
    }
    pthread_mutex_unlock(&lock);
    return ok;
}

/* The ancestor of a window that is a child of the root: the top-level window that moves. */
static Window top_level(Window window)
{
    Window root, parent, *children;
    unsigned int count;
    while (XQueryTree(dpy, window, &root, &parent, &children, &count)) {
        if (children)
            XFree(children);
        if (parent == root)
            break;
        window = parent;
    }
    return window;
}

/* X, Y, cx and cy are the screen position and the size that hWnd gets; its top-level window
 * moves and resizes with it. */
int SetWindowPos(void *hWnd, void *hWndInsertAfter, int X, int Y, int cx, int cy, unsigned int uFlags)
{
    int ok = 0;
    pthread_mutex_lock(&lock);
    if (hWnd && open_display()) {
        Window window = (Window)hWnd, top, root, child;
        int x, y, top_x, top_y;
        unsigned int width, height, top_width, top_height, border, depth;
        x_error = 0;
        top = top_level(window);
        if (!x_error && XGetGeometry(dpy, window, &root, &x, &y, &width, &height, &border, &depth)
            && XTranslateCoordinates(dpy, window, root, 0, 0, &x, &y, &child)
            && XGetGeometry(dpy, top, &root, &top_x, &top_y, &top_width, &top_height, &border, &depth)) {
            if (!(uFlags & SWP_NOMOVE))
                XMoveWindow(dpy, top, X - (x - top_x), Y - (y - top_y));
            if (!(uFlags & SWP_NOSIZE) && cx > 0 && cy > 0) {
                XResizeWindow(dpy, top, top_width - width + (unsigned int)cx, top_height - height + (unsigned int)cy);
                if (top != window)
                    XResizeWindow(dpy, window, (unsigned int)cx, (unsigned int)cy);
            }
            if (uFlags & SWP_HIDEWINDOW)
                XUnmapWindow(dpy, top);
            if (uFlags & SWP_SHOWWINDOW)
                XMapWindow(dpy, top);
            if (!(uFlags & SWP_NOZORDER)) {
                if (hWndInsertAfter == HWND_BOTTOM)
                    XLowerWindow(dpy, top);
                else
                    XRaiseWindow(dpy, top);
            }
            XSync(dpy, False);
            ok = !x_error;
        }
    }
    pthread_mutex_unlock(&lock);
    return ok;
}
