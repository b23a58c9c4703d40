/*
 * Starts the tray hotkey program by running the SusiHotKeys form as its main window.
 */
using System;
using System.Windows.Forms;

namespace SusiHotKey
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new SusiHotKeys());
        }
    }
}
