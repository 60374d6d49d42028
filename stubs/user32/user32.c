/*
 * Stand-in for the four user32.dll functions that PictureForm imports (FindWindowEx, SetParent,
 * GetClientRect, GetWindowThreadProcessId), over Xlib: a window handle is an X window id and a
 * window's class is the class of its WM_CLASS. Mono maps user32.dll to this library through the
 * dllmap in NAVPictureViewer.dll.config.
 */
#define _GNU_SOURCE
#include <string.h>
#include <unistd.h>
#include <sys/syscall.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>

typedef struct
{
    int left;
    int top;
    int right;
    int bottom;
} RECT;

static Display *_display;
static XErrorHandler _hostHandler;
static int _failed;

/* Counts an error on this library's own connection; passes any other on to the process's handler. */
static int onError(Display *display, XErrorEvent *error)
{
    if (display != _display)
        return _hostHandler ? _hostHandler(display, error) : 0;
    _failed = 1;
    return 0;
}

/* Opens the connection once and lets X errors from it be counted instead of ending the process. */
static Display *begin(void)
{
    if (_display == NULL)
        _display = XOpenDisplay(NULL);
    if (_display == NULL)
        return NULL;
    _hostHandler = XSetErrorHandler(onError);
    _failed = 0;
    return _display;
}

/* Waits for the server to answer, restores the process's error handler and tells if all went well. */
static int end(void)
{
    XSync(_display, False);
    XSetErrorHandler(_hostHandler);
    return !_failed;
}

/* The parent of a window, or 0 when it has none or does not exist. */
static Window parentOf(Window window)
{
    Window root, parent = 0, *children = NULL;
    unsigned int count;
    if (XQueryTree(_display, window, &root, &parent, &children, &count) && children != NULL)
        XFree(children);
    return parent;
}

/* Tells if the window's class and name are those given, each compared only when given. */
static int matches(Window window, const char *className, const char *windowTitle)
{
    int found = 1;
    if (className != NULL)
    {
        XClassHint hint = { NULL, NULL };
        XGetClassHint(_display, window, &hint);
        found = hint.res_class != NULL && strcmp(hint.res_class, className) == 0;
        if (hint.res_name != NULL) XFree(hint.res_name);
        if (hint.res_class != NULL) XFree(hint.res_class);
    }
    if (found && windowTitle != NULL)
    {
        char *name = NULL;
        XFetchName(_display, window, &name);
        found = name != NULL && strcmp(name, windowTitle) == 0;
        if (name != NULL) XFree(name);
    }
    return found;
}

int GetWindowThreadProcessId(Window handle, int *processId)
{
    *processId = getpid();
    return (int)syscall(SYS_gettid);
}

Window FindWindowEx(Window parentHandle, Window childAfter, const char *className, const char *windowTitle)
{
    Window root, parent, *children = NULL, result = 0;
    unsigned int count = 0, i = 0;
    if (begin() == NULL)
        return 0;
    if (parentHandle == 0)
        parentHandle = DefaultRootWindow(_display);
    if (XQueryTree(_display, parentHandle, &root, &parent, &children, &count))
    {
        if (childAfter != 0)
        {
            while (i < count && children[i] != childAfter) i++;
            i++;
        }
        for (; i < count && result == 0; i++)
        {
            if (matches(children[i], className, windowTitle))
                result = children[i];
        }
        if (children != NULL) XFree(children);
    }
    end();
    return result;
}

Window SetParent(Window hWndChild, Window hWndNewParent)
{
    Window moved = hWndChild, oldParent;
    if (begin() == NULL)
        return 0;
    /* A Windows Forms handle under Mono is the inner of two X windows: the outer one is moved. */
    oldParent = parentOf(hWndChild);
    if (oldParent != 0 && oldParent != DefaultRootWindow(_display))
    {
        moved = oldParent;
        oldParent = parentOf(moved);
    }
    if (hWndNewParent == 0)
        hWndNewParent = DefaultRootWindow(_display);
    XReparentWindow(_display, moved, hWndNewParent, 0, 0);
    return end() ? oldParent : 0;
}

int GetClientRect(Window hWnd, RECT *lpRect)
{
    XWindowAttributes attributes;
    int found;
    if (hWnd == 0 || begin() == NULL)
        return 0;
    found = XGetWindowAttributes(_display, hWnd, &attributes);
    if (!end() || !found)
        return 0;
    lpRect->left = 0;
    lpRect->top = 0;
    lpRect->right = attributes.width;
    lpRect->bottom = attributes.height;
    return 1;
}
