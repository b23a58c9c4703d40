using System;
using System.Runtime.InteropServices;

namespace Susi.Collections.Win32
{
    /// <summary>
    /// The user32 calls that register system-wide hotkeys for a window.
    /// </summary>
    public static class User
    {
        [DllImport("User32.dll", EntryPoint = "RegisterHotKey")]
        public static extern bool RegisterHotKey(IntPtr hWnd, int id, int modifiers, int key);
        [DllImport("User32.dll", EntryPoint = "UnregisterHotKey")]
        public static extern bool UnregisterHotKey(IntPtr hWnd, int id);
    }
}
