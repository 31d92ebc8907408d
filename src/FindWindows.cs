/*
 * Collects the handle of every top-level window into a list by letting the user32 EnumWindows call
 * back once per window.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace assistant
{
    public class FindWindows
    {
        public struct WindowInfo
        {
            public IntPtr hWnd;
        }

        private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern bool EnumWindows(EnumWindowsProc lpEnumFunc, IntPtr lParam);

        /// <summary>
        /// Every top-level window of the desktop, hidden ones included.
        /// </summary>
        public static List<WindowInfo> GetAllDesktopWindows()
        {
            List<WindowInfo> windows = new List<WindowInfo>();
            // EnumWindows runs this delegate synchronously, once per window, before it returns;
            // returning true asks it to go on, so the list is complete when it is returned.
            EnumWindows(delegate(IntPtr hWnd, IntPtr lParam)
            {
                WindowInfo info = new WindowInfo();
                info.hWnd = hWnd;
                windows.Add(info);
                return true;
            }, IntPtr.Zero);
            return windows;
        }
    }
}
