// Stand-in for the host client's windows: "MDIClient" holding "C/SIDE Form" holding
// "C/SIDE SubForm", created as X windows whose WM_CLASS class is that name.
using System;
using System.Runtime.InteropServices;

namespace HostStubs
{
    /// <summary>
    /// Creates the host's windows, in which ShowPicture looks for the window it is shown in.
    /// </summary>
    public static class HostWindows
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct XClassHint
        {
            public string ResName;
            public string ResClass;
        }

        [DllImport("libX11.so.6")]
        private static extern IntPtr XOpenDisplay(IntPtr displayName);
        [DllImport("libX11.so.6")]
        private static extern IntPtr XDefaultRootWindow(IntPtr display);
        [DllImport("libX11.so.6")]
        private static extern IntPtr XCreateSimpleWindow(IntPtr display, IntPtr parent, int x, int y,
            uint width, uint height, uint borderWidth, UIntPtr border, UIntPtr background);
        [DllImport("libX11.so.6")]
        private static extern int XSetClassHint(IntPtr display, IntPtr window, ref XClassHint classHint);
        [DllImport("libX11.so.6")]
        private static extern int XStoreName(IntPtr display, IntPtr window, string windowName);
        [DllImport("libX11.so.6")]
        private static extern int XMapWindow(IntPtr display, IntPtr window);
        [DllImport("libX11.so.6")]
        private static extern int XSync(IntPtr display, bool discard);

        /// <summary>
        /// Connection that owns the windows; they live as long as it stays open.
        /// </summary>
        private static IntPtr _display;

        /// <summary>
        /// Creates and shows the three windows once.
        /// </summary>
        /// <returns>The "C/SIDE SubForm" window</returns>
        public static IntPtr Create()
        {
            _display = XOpenDisplay(IntPtr.Zero);
            if (_display == IntPtr.Zero) throw new InvalidOperationException("No X display");
            IntPtr mdiClient = createWindow(XDefaultRootWindow(_display), "MDIClient", 0, 0, 640, 480, 0x404040);
            IntPtr form = createWindow(mdiClient, "C/SIDE Form", 20, 20, 600, 440, 0xc0c0c0);
            IntPtr subForm = createWindow(form, "C/SIDE SubForm", 20, 40, 400, 300, 0xffffff);
            XSync(_display, false);
            return subForm;
        }

        private static IntPtr createWindow(IntPtr parent, string className, int x, int y, uint width, uint height, uint color)
        {
            IntPtr window = XCreateSimpleWindow(_display, parent, x, y, width, height, 1, UIntPtr.Zero, new UIntPtr(color));
            XClassHint classHint = new XClassHint();
            classHint.ResName = className;
            classHint.ResClass = className;
            XSetClassHint(_display, window, ref classHint);
            XStoreName(_display, window, className);
            XMapWindow(_display, window);
            return window;
        }
    }
}
