/*
 * Starts the application after a native licence check; the returned code decides whether to exit
 * at once or to run with SFDocument's evaluation flag set.
 */
using System;
using SpreadFooting.SFD;

namespace SpreadFooting
{
    class SFEnt
    {
        /// <summary>
        /// WPF requires its UI thread to run in a single-threaded apartment.
        /// </summary>
        [STAThread]
        [System.Diagnostics.DebuggerNonUserCode]
        public static void Main()
        {
            // Code 1 ends Main before any window is created, code 2 sets the evaluation flag, and
            // any other value clears it.
            int retCode = SoftwareLocking.CheckAppLicense(56);  

            if (retCode == 1)
            {
                return;
            }
            else if (retCode == 2)
            {
                SFDocument.m_bExecutingInEvalTimePeriodAndNotAuthorized = true;
            }
            else
            {
                SFDocument.m_bExecutingInEvalTimePeriodAndNotAuthorized = false;
            }

            SpreadFooting.App app = new SpreadFooting.App();
            app.InitializeComponent();
            // Run blocks until the application shuts down.
            app.Run();
        }
    }
}
