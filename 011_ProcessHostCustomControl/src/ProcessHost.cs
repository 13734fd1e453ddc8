using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Interop;
using System.Windows;
using System.Windows.Media;
using System.Diagnostics;
using System.IO;

namespace ProcessHostCustomControl
{
    /// <summary>
    /// PROCESS_BASIC_INFORMATION
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PROCESS_BASIC_INFORMATION
    {
        /// <summary>
        /// ExitStatus
        /// </summary>
        public int ExitStatus;

        /// <summary>
        /// PebBaseAddress
        /// </summary>
        public IntPtr PebBaseAddress;

        /// <summary>
        /// AffinityMask
        /// </summary>
        public IntPtr AffinityMask;

        /// <summary>
        /// BasePriority
        /// </summary>
        public int BasePriority;

        /// <summary>
        /// UniqueProcessId
        /// </summary>
        public IntPtr UniqueProcessId;

        /// <summary>
        /// InheritedFromUniqueProcessId
        /// </summary>
        public IntPtr InheritedFromUniqueProcessId;
    }

    namespace NativeConstants
    {
        /// <summary>
        /// Constants for WindowLong.
        /// </summary>
        public class WindowLong
        {
            /// <summary>
            /// The GWL_ID.
            /// </summary>
            public const int GWL_ID = (-12);

            /// <summary>
            /// The GWL_STYLE.
            /// </summary>
            public const int GWL_STYLE = (-16);

            /// <summary>
            /// The GWL_EXSTYLE.
            /// </summary>
            public const int GWL_EXSTYLE = (-20);
        }

        /// <summary>
        /// Constants for Hwnd.
        /// </summary>
        public class Hwnd
        {
            /// <summary>
            /// Places the window above all non-topmost windows.
            /// </summary>
            public static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);

            /// <summary>
            /// Places the window above all non-topmost windows, that is, behind all topmost windows.
            /// </summary>
            public static readonly IntPtr HWND_NOTOPMOST = new IntPtr(-2);

            /// <summary>
            /// Places the window at the top of the Z order.
            /// </summary>
            public static readonly IntPtr HWND_TOP = new IntPtr(0);

            /// <summary>
            /// Places the window at the bottom of the Z order. If the HwndParam parameter identifies a window, the window loses its top-most status and is placed at the bottom of the Z order for other top-most and non top-most windows.
            /// </summary>
            public static readonly IntPtr HWND_BOTTOM = new IntPtr(1);
        }
    }

    /// <summary>
    /// A control that hosts the main window of an external process.
    /// </summary>
    public class ProcessHost : System.Windows.Controls.Control
    {
        /// <summary>
        /// Win32 window style bits, combined as long so the 0x80000000 popup bit stays positive
        /// before the cast to int on write.
        /// </summary>
        private const long WS_CAPTION = 0x00C00000L;
        private const long WS_BORDER = 0x00800000L;
        private const long WS_THICKFRAME = 0x00040000L;
        private const long WS_VSCROLL = 0x00200000L;
        private const long WS_HSCROLL = 0x00100000L;
        private const long WS_CHILD = 0x40000000L;
        private const long WS_POPUP = 0x80000000L;

        private const int SW_HIDE = 0;
        private const int SW_SHOW = 5;

        /// <summary>
        /// The Process represented by this control.
        /// </summary>
        private Process mProc = null;
        private int mProcID=0;
        private bool done = false;

        /// <summary>
        /// The Window this control resides in.
        /// </summary>
        private Window mWindow;

        /// <summary>
        /// Returns the Height of the ChildWindow within this control.
        /// </summary>
        private int mHostHeight;
        /// <summary>
        /// Returns the Width of the ChildWindow within this control.
        /// </summary>
        private int mHostWidth;

        /// <summary>
        /// Dependency property for ProcessPath.
        /// </summary>
        public static readonly DependencyProperty ProcessPathProperty =
                DependencyProperty.Register("ProcessPath", typeof(string), typeof(ProcessHost), new UIPropertyMetadata(""));
  
        /// <summary>
        /// Returns or sets the path to the process.
        /// </summary>
        public string ProcessPath
        {
            get { return (string)GetValue(ProcessPathProperty); }
            set { SetValue(ProcessPathProperty, value); }
        }

        /// <summary>
        /// Dependency property for ProcessParm.
        /// </summary>
        public static readonly DependencyProperty ProcessParmProperty =
                DependencyProperty.Register("ProcessParm", typeof(string), typeof(ProcessHost), new UIPropertyMetadata(""));

        /// <summary>
        /// Returns or sets the parameter to the process.
        /// </summary>
        public string ProcessParm
        {
            get { return (string)GetValue(ProcessParmProperty); }
            set { SetValue(ProcessParmProperty, value); }
        }

        private IntPtr mAttachedHwnd = IntPtr.Zero;

        /// <summary>
        /// Static and shared by every ProcessHost: keyed by ProcessPath, it lets a second control
        /// with the same path reuse the process and window found by the first.
        /// </summary>
        private static SortedList<string, TTProcesInfo> TT_PROCES_LIST;
        public bool mSingleInstanceApp;

        /// <summary>
        /// On initialize handles shutdown and process close, and the IsVisibleChanged event.
        /// </summary>
        /// <param name="e">The EventArgs</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Closing on dispatcher shutdown makes the launched program exit with the host, unless
            // mSingleInstanceApp is set.
            Dispatcher.ShutdownStarted += new EventHandler(delegate(object s, EventArgs ea) { CloseAttachedProcess(); });
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(delegate(object s, DependencyPropertyChangedEventArgs ea)
            {
                // ea.NewValue is the effective visibility, so a control hidden through a
                // collapsed parent also hides the child window.
                if ((bool)ea.NewValue)
                    ShowChildWindow();
                else
                    HideChildWindow();
            });
        }

        /// <summary>
        /// Initializes a new instance of the ProcessHost class.
        /// </summary>
        /// <param name="width">The width of the ChildWindow.</param>
        /// <param name="height">The height of the ChildWindow.</param>
        /// <param name="pad">The path to the process.</param>
        public ProcessHost(double width, double height, string pad)
        {
            // Only stored; the size actually applied to the child window is ActualWidth and
            // ActualHeight.
            mHostHeight = (int)height;
            mHostWidth = (int)width;
            this.ProcessPath = pad;
            // The shared list is created by the first instance; later instances reuse it.
            if(TT_PROCES_LIST == null)
            {
                TT_PROCES_LIST = new SortedList<string, TTProcesInfo>();
            }
        }

        /// <summary>
        /// Start the process and attach its window to this control.
        /// </summary>
        public void Start()
        {
            // The hosting Window is found by walking logical parents; if none is a Window, mWindow
            // stays null, OnRender skips reparenting and the later TranslatePoint calls get null.
            if (this.mWindow == null)
            {
                FrameworkElement parent = this.Parent as FrameworkElement; 
                // iteratively traverse the visual tree 
                while (parent != null) 
                {
                    if(parent is Window)
                    {
                        mWindow = (Window)parent;
                        break;
                    }
                    parent = parent.Parent as FrameworkElement; 
                }
            }

            // In single-instance mode an already running copy is looked up first, so a new process
            // is started only when none was attached.
            if (mSingleInstanceApp)
            {
                UpdateHwndPointer();
                OnRender(null);
            }

            if (mAttachedHwnd == IntPtr.Zero)
            {
                // Reset so OnRender restyles and reparents the newly found window.
                done = false;
                ProcessStartInfo lInfo = new ProcessStartInfo(this.ProcessPath, this.ProcessParm);
                // Started minimised so the window is not shown at its own position before it is
                // moved into the control.
                lInfo.WindowStyle = ProcessWindowStyle.Minimized;
                mProc = Process.Start(lInfo);

                // Polls for the main window for at most 50 × 100 ms, about 5 seconds, blocking the
                // UI thread; after that mAttachedHwnd may still be zero.
                for (int i = 0; i < 50; i++)
                {
                    if (mProc.MainWindowHandle != IntPtr.Zero)
                    {
                        mAttachedHwnd = mProc.MainWindowHandle;
                        break;
                    }
                    else
                    {
                        Thread.Sleep(100);
                    }
                }

                PROCESS_BASIC_INFORMATION pbi;
                int a;
                // Information class 0 fills PROCESS_BASIC_INFORMATION; its UniqueProcessId is the
                // id used to match windows in UpdateHwndPointer.
                NativeMethods.NtQueryInformationProcess(mProc.Handle, 0, out pbi, Marshal.SizeOf(typeof(PROCESS_BASIC_INFORMATION)), out a);
                mProcID = pbi.UniqueProcessId.ToInt32();

                // Falls back to searching windows by process id when MainWindowHandle stayed zero
                // during polling.
                UpdateHwndPointer();
            }
            OnRender(null);
        }

        /// <summary>
        /// Update the pointer to the Child Window Handle.
        /// Used when Process.MainWindowHandle returns IRTPtr.Zero.
        /// </summary>
        private void UpdateHwndPointer()
        {
            // Resolves mProc, mProcID and mAttachedHwnd from, in order: the shared list, a running
            // process with the same file name, that process's windows, and then its child
            // processes' windows.
            if (!String.IsNullOrWhiteSpace(this.ProcessPath))
            {
                string pName = Path.GetFileNameWithoutExtension(this.ProcessPath);

                if (!String.IsNullOrEmpty(pName))
                {
                    //PROCESS AF I INSTANCE
                    if (TT_PROCES_LIST.ContainsKey(ProcessPath) && TT_PROCES_LIST[ProcessPath].mProcess.HasExited)
                    {
                        if (mProc == null || mProc.HasExited)
                        {
                            mProc = null;
                            mProcID = 0;
                            mAttachedHwnd = IntPtr.Zero;
                        }
                        TT_PROCES_LIST.Remove(ProcessPath);
                    }
                    if (TT_PROCES_LIST.ContainsKey(ProcessPath))//process er oprettet i denne session
                    {
                        TTProcesInfo m = TT_PROCES_LIST[ProcessPath];
                        mProc = m.mProcess;
                        mProcID = m.mProcID;
                        mAttachedHwnd = m.mWindowPointer;
                    }
                    else
                    {
                        //PROCESSER ER IKKE OPRETTET MEN ER I KØRSEL
                        if (mProc == null)
                        {//if statmen kunne være fjernet hvis Render metoden blev startet
                            Process[] lProcesses = Process.GetProcessesByName(pName);
                            if (lProcesses.Length == 0)
                                return;
                            else if (lProcesses.Length == 1)
                            {
                                mProc = lProcesses[0];
                                mProcID = mProc.Id;
                            }
                            else
                            {//multisamt instance
                                // Maps each candidate's process id to its parent's id.
                                SortedList<int, int> m = new SortedList<int, int>();
                                //multible instancer
                                for (int i = 0; i < lProcesses.Length; i++)
                                {
                                    try
                                    {
                                        PROCESS_BASIC_INFORMATION pbi;
                                        int pbi_l;
                                        NativeMethods.NtQueryInformationProcess(lProcesses[i].Handle, 0, out pbi, Marshal.SizeOf(typeof(PROCESS_BASIC_INFORMATION)), out pbi_l);
                                        m.Add(pbi.UniqueProcessId.ToInt32(), pbi.InheritedFromUniqueProcessId.ToInt32());
                                    }
                                    catch (Exception)
                                    { }
                                }
                                List<int> p = new List<int>();

                                for (int i = 0; i < m.Count; i++)
                                {
                                    // Keeps only candidates whose parent is not another candidate,
                                    // so helper processes started by the same program are dropped.
                                    if (!m.ContainsKey(m.Values[i]))
                                    {//menas ikke er child proces
                                        p.Add(m.Keys[i]);
                                    }
                                }
                                if (p.Count == 0)
                                    return;
                                if (p.Count == 1)
                                {
                                    mProcID = p[0];
                                    mProc = Process.GetProcessById(mProcID);
                                }

                                //der er to stadie processer
                                PROCESS_BASIC_INFORMATION pbi_x;
                                int pbi_l_x;
                                // The host's own process id is read, so that a candidate started
                                // by this host is preferred.
                                NativeMethods.NtQueryInformationProcess(Process.GetCurrentProcess().Handle, 0, out pbi_x, Marshal.SizeOf(typeof(PROCESS_BASIC_INFORMATION)), out pbi_l_x);
                                int mVTPro = pbi_x.UniqueProcessId.ToInt32();

                                // The first root candidate whose parent is the host wins; with
                                // several such, the choice is arbitrary.
                                for (int i = 0; i < p.Count; i++)
                                {
                                    if (m[p[i]] == mVTPro)
                                    {//findes der flere kan det ikke vides hvilket der ønskes
                                        mProcID = p[i];
                                        mProc = Process.GetProcessById(mProcID);
                                        break;
                                    }
                                }
                                // When no candidate was started by the host, the first root by
                                // ascending process id is used; this relies on mProcID still being
                                // 0 on entry.
                                if (mProcID == 0)
                                {
                                    mProcID = p[0];//hent første
                                    mProc = Process.GetProcessById(mProcID);
                                }
                            }
                        }
                        //attaching af processen til dennekontrol
                        if (mAttachedHwnd == IntPtr.Zero)
                        {
                            if (mProc.MainWindowHandle != IntPtr.Zero)
                            {
                                mAttachedHwnd = mProc.MainWindowHandle;
                                // Cached under the path so later controls and calls skip the
                                // search; Add throws if the path is already present.
                                TT_PROCES_LIST.Add(ProcessPath, new TTProcesInfo(mProc, mProcID, mAttachedHwnd));
                            }
                            else
                            {//løsning når mainwindowhandle mangler
                                // Some programs report no MainWindowHandle; any visible, titled
                                // top-level window owned by the process id is taken instead.
                                IDictionary<IntPtr, string> openWindows = OpenWindowGetter.GetOpenWindows();
                                foreach (KeyValuePair<IntPtr, string> window in openWindows)
                                {
                                    int lpdwProcId = 0;
                                    NativeMethods.GetWindowThreadProcessId(window.Key, out lpdwProcId);
                                    if (lpdwProcId == mProcID)
                                    {
                                        mAttachedHwnd = window.Key;
                                        TT_PROCES_LIST.Add(ProcessPath, new TTProcesInfo(mProc, mProcID, mAttachedHwnd));
                                        return;
                                    }
                                }
                                //fortsæt detektering baseret på childwindow processer
                                Process[] processes = Process.GetProcesses();
                                for (int i = 0; i < processes.Length; i++)
                                {
                                    // Handle throws for processes that cannot be opened, such as
                                    // system or other users' processes; those are skipped.
                                    try
                                    {
                                        PROCESS_BASIC_INFORMATION pbi;
                                        int pbi_l;
                                        NativeMethods.NtQueryInformationProcess(processes[i].Handle, 0, out pbi, Marshal.SizeOf(typeof(PROCESS_BASIC_INFORMATION)), out pbi_l);
                                        int p = pbi.InheritedFromUniqueProcessId.ToInt32();
                                        if (p == mProcID && processes[i].MainWindowHandle != IntPtr.Zero)
                                        {
                                            mAttachedHwnd = processes[i].MainWindowHandle;
                                            TT_PROCES_LIST.Add(ProcessPath, new TTProcesInfo(mProc, mProcID, mAttachedHwnd));
                                            break;
                                        }
                                    }
                                    catch (Exception)
                                    { }
                                }
                            }
                        }
                    }//PROCESS AF I INSTANCE
                }
            }
        }

        /// <summary>
        /// Stops and closes the process represented by this control.
        /// </summary>
        public void Stop()
        {
            CloseAttachedProcess();
        }

        /// <summary>
        /// Restores the process represented by this control to its orignial parent and size.
        /// </summary>
        public void RestoreWindow()
        {
                //Unparent the window
                NativeMethods.SetParent(mAttachedHwnd, new IntPtr(0));

                // Turn the frame style bits back on and make it a top level window again
                long nRetValue = NativeMethods.GetWindowLong(mAttachedHwnd, NativeConstants.WindowLong.GWL_STYLE);
                nRetValue = nRetValue | WS_CAPTION; //Add the WS_CAPTION Style
                nRetValue = nRetValue | WS_BORDER;
                nRetValue = nRetValue | WS_THICKFRAME;
                nRetValue = nRetValue | WS_VSCROLL;
                nRetValue = nRetValue | WS_HSCROLL;
                nRetValue = nRetValue & ~WS_CHILD; //Remove the WS_CHILD Style
                nRetValue = nRetValue | WS_POPUP;
                // The style is written back as a 32-bit value, so only the low 32 style bits are
                // kept.
                NativeMethods.SetWindowLong(mAttachedHwnd, NativeConstants.WindowLong.GWL_STYLE, (int)nRetValue);

                // Bring its window to the bottom of the Z-order
                NativeMethods.SetWindowPos(mAttachedHwnd, NativeConstants.Hwnd.HWND_BOTTOM, 0, 0, 200, 200, 32);
        }

        /// <summary>
        /// Close the process represented by this control.
        /// </summary>
        private void CloseAttachedProcess()
        {
            // A shared single-instance program is never closed, because other controls may host
            // it.
            if (mProc != null && !mSingleInstanceApp)
            {
                try
                {
                   // Only asks the program to close its main window; the process may refuse or
                   // keep running. Failures, such as a process that already exited, are ignored.
                   mProc.CloseMainWindow();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Show the ChildWindow residing in this control.
        /// </summary>
        private void ShowChildWindow()
        {
            //Make it visible
            if (mAttachedHwnd != IntPtr.Zero)
            {
                NativeMethods.ShowWindow(mAttachedHwnd, SW_SHOW);
            }
        }

        /// <summary>
        /// Hide the ChildWindow residing in this control.
        /// </summary>
        private void HideChildWindow()
        {
            //Make it invisible
            if (mAttachedHwnd != IntPtr.Zero)
            {
                NativeMethods.ShowWindow(mAttachedHwnd, SW_HIDE);
            }
        }

        /// <summary>
        /// Render the process attached to this control.
        /// </summary>
        /// <param name="drawingContext">Unused.</param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            // In single-instance mode, retried on each render until a window is found.
            if (mAttachedHwnd == IntPtr.Zero && mSingleInstanceApp)
            {
                UpdateHwndPointer();
            }
            // done makes the restyle and reparent run once per attached window; resizing is then
            // left to OnRenderSizeChanged.
            if (mAttachedHwnd != IntPtr.Zero && !done && mWindow != null)
            {  // Change the window styles so that the title bar and frame are removed

                // Load the current window styles into memory
                long lRetValue = NativeMethods.GetWindowLong(mAttachedHwnd, NativeConstants.WindowLong.GWL_STYLE);

                // Remove style indicating the window has a title bar
                lRetValue = lRetValue & ~WS_CAPTION;

                // Remove style indicating the window has a border
                lRetValue = lRetValue & ~WS_BORDER;
                //Remove style indicating the window has a frame
                lRetValue = lRetValue & ~WS_THICKFRAME;
                //Remove style indicating the window has a vertical scroll bar
                lRetValue = lRetValue & ~WS_VSCROLL;
                //Remove style indicating the window has a horizontal scroll bar
                lRetValue = lRetValue & ~WS_HSCROLL;
                //Add style the will keep the resized window within the control window
                lRetValue = lRetValue | WS_CHILD;
                // Remove style the will make it a top level window
                lRetValue = lRetValue & ~WS_POPUP;

                // Reapply the modified styles to the window
                NativeMethods.SetWindowLong(mAttachedHwnd, NativeConstants.WindowLong.GWL_STYLE, (int)lRetValue);

                // Convert the origin in WPF units to screen cordinates

                Point lOrigin = (Point)this.TranslatePoint(new Point { }, mWindow);

                // Have the window resize itself to fill the host control window
                //Resize the controlled application's window
                NativeMethods.MoveWindow(mAttachedHwnd, (int)lOrigin.X, (int)lOrigin.Y, (int)ActualWidth, (int)ActualHeight, true);
                // The parent is the host Window's HWND, not this control, because a WPF Control
                // has no HWND of its own.
                WindowInteropHelper helper = new WindowInteropHelper(this.mWindow);

                //Get the HWND of owning window
                IntPtr nHwndOwner = helper.Handle;
                //Set the attached new parrent(the owner)
                NativeMethods.SetParent(mAttachedHwnd, nHwndOwner);

                done = true;
            }
        }

        /// <summary>
        /// Handles the RenderSizeChanged event defined at the framework element level. Resize the attached control.
        /// </summary>
        /// <param name="sizeInfo"></param>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            // After every layout size change, the child is moved and resized to match, so it
            // follows the control.
            base.OnRenderSizeChanged(sizeInfo);
            if (mAttachedHwnd == IntPtr.Zero && mSingleInstanceApp)
            {
                UpdateHwndPointer();
            }

            if (mAttachedHwnd != IntPtr.Zero)
            {
                // Convert the origin in WPF units to screen cordinates
                Point lOrigin = (Point)this.TranslatePoint(new Point { }, mWindow);

                // Have the window resize itself to fill the host control window
                //Resize the controlled application's window
                NativeMethods.MoveWindow(mAttachedHwnd, (int)lOrigin.X, (int)lOrigin.Y, (int)ActualWidth, (int)ActualHeight, true);
            }
        }


    }

    /// <summary>
    /// Intern opsamling på process info
    /// </summary>
    class TTProcesInfo
    {
        internal IntPtr mWindowPointer;
        internal int mProcID;
        internal Process mProcess;
        public TTProcesInfo(Process proc,int procID,IntPtr Wpointer)
        {
            mProcess = proc;
            mProcID = procID;
            mWindowPointer = Wpointer;
        }
    }
}
