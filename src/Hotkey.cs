/*
 * Registers system-wide key combinations against one window handle and turns the matching
 * WM_HOTKEY messages into OnHotkey calls. The constructor installs the instance as an application
 * message filter, RegisterHotkey records each accepted id in keyIDs, and PreFilterMessage checks
 * each incoming id against that list. UnregisterHotkeys removes the filter and releases every id,
 * so the instance raises nothing afterwards; fmHotKey creates a fresh Hotkey to register again.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace assistant
{
    public delegate void HotkeyEventHandler(int HotkeyID);

    /// <summary>
    /// System-wide key combinations for one window. OnHotkey is raised with a combination's id
    /// when Windows posts WM_HOTKEY for it.
    /// </summary>
    public class Hotkey : IMessageFilter
    {
        [Flags]
        public enum KeyFlags
        {
            MOD_ALT = 0x1,
            MOD_CONTROL = 0x2,
            MOD_SHIFT = 0x4,
            MOD_WIN = 0x8
        }

        private const int WM_HOTKEY = 0x0312;
        private IntPtr hWnd;
        private List<int> keyIDs = new List<int>();
        /// <summary>
        /// Static, so ids stay distinct across every Hotkey in the process; an id is used up even
        /// when the system refuses it, so the first call returns 1, and after one refusal the next
        /// returns 3.
        /// </summary>
        private static int lastID = 0;

        public event HotkeyEventHandler OnHotkey;

        [DllImport("user32.dll")]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk);

        [DllImport("user32.dll")]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        public Hotkey(IntPtr hWnd)
        {
            this.hWnd = hWnd;
            // Without the filter, WM_HOTKEY messages pumped by the application never reach
            // PreFilterMessage.
            Application.AddMessageFilter(this);
        }

        /// <summary>
        /// Returns the new combination's id, or 0 where the system refuses it.
        /// </summary>
        public int RegisterHotkey(Keys key, KeyFlags keyflags)
        {
            int id = ++lastID;
            if (!RegisterHotKey(hWnd, id, (uint)keyflags, (uint)key)) return 0;
            keyIDs.Add(id);
            return id;
        }

        public void UnregisterHotkeys()
        {
            Application.RemoveMessageFilter(this);
            foreach (int id in keyIDs)
            {
                UnregisterHotKey(hWnd, id);
            }
            keyIDs.Clear();
        }

        public bool PreFilterMessage(ref Message m)
        {
            // WParam carries the registered id; ids not in this instance's keyIDs fall through to
            // normal handling.
            if (m.Msg == WM_HOTKEY && keyIDs.Contains(m.WParam.ToInt32()))
            {
                if (OnHotkey != null) OnHotkey(m.WParam.ToInt32());
                // True consumes the message so it is not dispatched further.
                return true;
            }
            return false;
        }
    }
}
