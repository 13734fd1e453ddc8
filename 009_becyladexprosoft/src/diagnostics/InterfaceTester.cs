/*
 * Scans interface addresses on the selected buses of the main form's active central unit. After an
 * initial 20-second wait, it takes each of buses 1 to 4 whose flag is set and sends an interface
 * request for every address in the range picked by the setting. It shows progress in the main
 * form's diagnostics label and pauses 500 ms between requests. Setting mStopRunning ends the scan
 * at the next address, or right after an interrupted first wait. A scan that completes finishes by
 * calling the main form's SetBtnSearchInterfaces.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Text;
using be.cyladex.communication.Interfaces;

namespace be.cyladex.prosoft.diagnostics
{
    class InterfaceTester
    {
        public const int INPUT = 1;
        public const int OUTPUT = 2;

        private ITdsConnectionService mPort;
        /// <summary>
        /// Internal so other code can set it to stop a running scan; run clears it on entry.
        /// </summary>
        internal Boolean mStopRunning = false;
        private Boolean[] mBusses;
        private forms.FormMain FrmMain;
        private int mSetting;

        

        public InterfaceTester(ITdsConnectionService sock, Boolean[] busses, forms.FormMain parent, int set)
        {
            mPort = sock;
            mBusses = busses;
            FrmMain = parent;
            mSetting = set;
        }

        public void run()
        {
            mStopRunning = false;

            // The upper bound is exclusive: setting 1 scans 1–98, setting 2 scans 100–199, and any
            // other setting scans 1–199.
            int Min = GetMinimumAdres(mSetting);
            int Max = GetMaximumAdres(mSetting);
            try
            {
                Thread.Sleep(20000);
            }
            catch (ThreadInterruptedException ex)
            {
                if (mStopRunning) return;
            }
            for (int j = 1; j <= 4; j++)
            {
                // Bus j is read from index j-1, so the array needs at least four entries.
                if (mBusses[j - 1])
                {
                    for (int i = Min; i < Max; i++)
                    {
                        if (mStopRunning) return;
                        mPort.SendInterfaceGet((byte)FrmMain.ActiveCentrale.Nr, (byte)j, (byte)i);
                        String label;
                        // Addresses below 100 are labelled as inputs and higher ones as outputs
                        // offset by 100, e.g. 105 becomes "O5".
                        if (i < 100)
                        {
                            label = "I" + i;
                        }
                        else
                        {
                            label = "O" + (i - 100);
                        }
                        FrmMain.SetDiagNosticsLabel(string.Format(FrmMain.RsmText.GetString("SearchingInterface"), label, j));
                        try
                        {
                            Thread.Sleep(500);
                        }
                        catch (ThreadInterruptedException e)
                        {
                        }
                    }
                }
            }
            FrmMain.SetBtnSearchInterfaces();
        }

        public static int GetMinimumAdres(int set)
        {
            if (set == 2) return 100; else return 1;
        }

        public static int GetMaximumAdres(int set)
        {
            if (set == 1) return 99; else return 200;
        }
    }
}
