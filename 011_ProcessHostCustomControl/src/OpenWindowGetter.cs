using System;
using System.Collections.Generic;
using System.Text;

namespace ProcessHostCustomControl
{
    /// <summary>
    /// This class fetches run windows.
    /// </summary>
    public static class OpenWindowGetter
    {
        /// <summary>
        /// Returns a dictionary that contains the handle and title of all the open windows.
        /// </summary>
        /// <returns>A dictionary that contains the handle and title of all the open windows.</returns>
        public static IDictionary<IntPtr, string> GetOpenWindows()
        {
            // The shell (desktop) window is skipped so it is never offered as a window of some
            // process.
            IntPtr lShellWindow = NativeMethods.GetShellWindow();
            Dictionary<IntPtr, string> lWindows = new Dictionary<IntPtr, string>();

            NativeMethods.EnumWindows(new NativeMethods.EnumWindowsProc(delegate(IntPtr hWnd, int lParam)
            {
                if (hWnd == lShellWindow) return true;

                // Hidden windows are skipped, so a process whose only window is hidden yields no
                // entry here.
                if (!NativeMethods.IsWindowVisible(hWnd)) return true;

                int length = NativeMethods.GetWindowTextLength(hWnd);
                // Untitled windows are skipped, which also avoids a zero-length buffer below.
                if (length == 0) return true;

                StringBuilder builder = new StringBuilder(length);
                // The count passed includes the terminating null, so a title of length 10 is read
                // with a maximum of 11 characters.
                NativeMethods.GetWindowText(hWnd, builder, length + 1);

                // Indexer assignment rather than Add, so a handle reported twice overwrites
                // instead of throwing.
                lWindows[hWnd] = builder.ToString();
                return true;

            }), 0);

            return lWindows;
        }
    }
}
