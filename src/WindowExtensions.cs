namespace YoubiiTube
{
    using System.Windows;
    using System.Windows.Interop;
    using System.Runtime.InteropServices;
    using System;
    using System.Windows.Controls;
    using System.Security.Cryptography;
    using Microsoft.Win32;
    public static class WindowExtensions
    {
        private const int GWL_STYLE = -16;
        private const int WS_SYSMENU = 0x80000;

        [DllImport("user32.dll", SetLastError = true)]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// Clears WS_SYSMENU from the window style, which removes the title-bar system menu
        /// together with its close button. The window's native handle must already exist when this
        /// is called.
        /// </summary>
        public static void HideCloseButton(this Window window)
        {
            var hwnd = new WindowInteropHelper(window).Handle;
            SetWindowLong(hwnd, GWL_STYLE, GetWindowLong(hwnd, GWL_STYLE) & ~(WS_SYSMENU));
        }
    }
}
