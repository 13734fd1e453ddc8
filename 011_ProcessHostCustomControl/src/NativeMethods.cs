using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ProcessHostCustomControl
{
    /// <summary>
    /// Win32 functions used to find, restyle, reparent and move the window of a hosted process.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Called by EnumWindows once for each top-level window; returning false stops the
        /// enumeration.
        /// </summary>
        /// <param name="hWnd">The handle of the top-level window.</param>
        /// <param name="lParam">The value passed to EnumWindows.</param>
        /// <returns>True to continue the enumeration.</returns>
        internal delegate bool EnumWindowsProc(IntPtr hWnd, int lParam);

        /// <summary>
        /// Returns the handle of the shell's desktop window, or IntPtr.Zero when there is no shell.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern IntPtr GetShellWindow();

        /// <summary>
        /// Calls lpEnumFunc for each top-level window on the screen.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool EnumWindows(EnumWindowsProc lpEnumFunc, int lParam);

        /// <summary>
        /// Returns whether the window has the WS_VISIBLE style.
        /// </summary>
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool IsWindowVisible(IntPtr hWnd);

        /// <summary>
        /// Returns the length in characters of the window's title, without the terminating null.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern int GetWindowTextLength(IntPtr hWnd);

        /// <summary>
        /// Copies at most nMaxCount - 1 characters of the window's title into lpString and returns
        /// the number of characters copied.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        /// <summary>
        /// Returns the id of the thread that created the window and stores the id of its process
        /// in lpdwProcessId.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        internal static extern uint GetWindowThreadProcessId(IntPtr hWnd, out int lpdwProcessId);

        /// <summary>
        /// Makes hWndNewParent the parent of hWndChild (IntPtr.Zero makes it a top-level window)
        /// and returns the previous parent.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        internal static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        /// <summary>
        /// Returns the 32-bit window value at nIndex (e.g. GWL_STYLE).
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        internal static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        /// <summary>
        /// Sets the 32-bit window value at nIndex and returns the previous value.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        internal static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// Changes the size, position and Z order of the window; uFlags are SWP_* values.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        /// <summary>
        /// Sets the show state of the window (SW_HIDE, SW_SHOW, ...) and returns whether it was
        /// visible before.
        /// </summary>
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// Moves and resizes the window, in client coordinates of its parent for a child window.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, [MarshalAs(UnmanagedType.Bool)] bool bRepaint);

        /// <summary>
        /// Fills processInformation for the process; information class 0 is ProcessBasicInformation.
        /// Returns an NTSTATUS, 0 on success.
        /// </summary>
        [DllImport("ntdll.dll")]
        internal static extern int NtQueryInformationProcess(IntPtr processHandle, int processInformationClass, out PROCESS_BASIC_INFORMATION processInformation, int processInformationLength, out int returnLength);
    }
}
