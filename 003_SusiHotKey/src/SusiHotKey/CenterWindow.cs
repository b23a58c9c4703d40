/*
 * Brings an already running program's window to the middle of the primary screen and puts it on
 * top. It reads the window's bounds with User32 GetWindowRect into MyRect, a left/top/right/bottom
 * struct with conversions to Rectangle and Size. It then passes the centred position and unchanged
 * size to SetWindowPos.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;

namespace SusiHotKey
{
    public class CenterWindow
    {
        /// <summary>
        /// Field order matches the left, top, right, bottom layout that GetWindowRect fills.
        /// </summary>
        public struct MyRect
        {
            public int left;
            public int top;
            public int right;
            public int bottom;

            public static implicit operator Rectangle(MyRect rect)
            {
                return Rectangle.FromLTRB(rect.left, rect.top, rect.right, rect.bottom);
            }
            public static implicit operator Size(MyRect rect)
            {
                return new Size(rect.right - rect.left, rect.bottom - rect.top);
            }
            public static explicit operator MyRect(Rectangle rect)
            {
                var mr = new MyRect();
                mr.left = rect.Left;
                mr.right = rect.Right;
                mr.top = rect.Top;
                mr.bottom = rect.Bottom;
                return mr;
            }
        }
        public enum SetWindowPosZOrder
        {
            HWND_TOP = 0,
            HWND_BOTTOM = 1,
            HWND_TOPMOST = -1,
            HWND_NOTOPMOST = -2,
        }
        /// <summary>
        /// Some names share a value: SWP_DRAWFRAME and SWP_FRAMECHANGED are both 0x0020, and
        /// SWP_NOOWNERZORDER and SWP_NOREPOSITION are both 0x0200.
        /// </summary>
        public enum SetWindowPosFlags : uint
        {
            SWP_ASYNCWINDOWPOS = 0x4000,
            SWP_DEFERERASE = 0x2000,
            SWP_DRAWFRAME = 0x0020,
            SWP_FRAMECHANGED = 0x0020,
            SWP_HIDEWINDOW = 0x0080,
            SWP_NOACTIVATE = 0x0010,
            SWP_NOCOPYBITS = 0x0100,
            SWP_NOMOVE = 0x0002,
            SWP_NOOWNERZORDER = 0x0200,
            SWP_NOREDRAW = 0x0008,
            SWP_NOREPOSITION = 0x0200,
            SWP_NOSENDCHANGING = 0x0400,
            SWP_NOSIZE = 0x0001,
            SWP_NOZORDER = 0x0004,
            SWP_SHOWWINDOW = 0x0040,
        }
        [DllImport("User32.dll", EntryPoint = "GetWindowRect", CharSet = CharSet.Auto)]
        public static extern bool GetWindowRect(IntPtr hWnd, ref MyRect rect);
        [DllImport("User32.dll", EntryPoint = "SetWindowPos", CharSet = CharSet.Auto)]
        public static extern bool SetWindowPos(
            IntPtr hWnd,               // window handle
            IntPtr hWndInsertAfter,    // placement-order handle
            int x,                     // horizontal position
            int y,                     // vertical position
            int Width,                 // width
            int Height,                // height
            uint flags);               // window positioning flags

        /// <summary>
        /// Centres the main window of the first process in the list. An empty list makes
        /// process_list[0] throw, which is caught, shown in a message box and returned as false.
        /// </summary>
        public Boolean Move(List<Process> process_list)
        {
            try
            {
                IntPtr hwnd = process_list[0].MainWindowHandle;

                MyRect rect = new MyRect();
                GetWindowRect(hwnd, ref rect);
                // Offsets come from the working area's width and height only: an 800×600 window on
                // a 1920×1040 area lands at X 560 and Y 220.
                int X = Screen.PrimaryScreen.WorkingArea.Width / 2 - (rect.right - rect.left) / 2;
                int Y = Screen.PrimaryScreen.WorkingArea.Height / 2 - (rect.bottom - rect.top) / 2;
                // The same width and height are passed back, so only position and z-order change;
                // HWND_TOPMOST (-1) keeps the window above non-topmost windows.
                SetWindowPos(hwnd, new IntPtr((int)SetWindowPosZOrder.HWND_TOPMOST), X, Y,
                    (rect.right - rect.left), (rect.bottom - rect.top), ((uint)SetWindowPosFlags.SWP_SHOWWINDOW));
                
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\r\n" + ex.StackTrace);
                return false;
            }
        }
    }
}
