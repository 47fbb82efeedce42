/*
 * Shows a splash window that closes itself after two ticks of a one-second DispatcherTimer, about
 * two seconds after construction.
 */
using System;
using System.Windows.Threading;

using System.Windows;

namespace SpreadFooting.GUI
{
    /// <summary>
    /// Interaction logic for SFSplashScreen.xaml
    /// </summary>
    public partial class SFSplashScreen : Window
    {
        DispatcherTimer myTimer = new DispatcherTimer();
        int counter = 0;
        public bool b = false;

        public SFSplashScreen()
        {
            InitializeComponent();

            myTimer.Tick += new EventHandler(myTimer_Tick);
            myTimer.Interval = new TimeSpan(0, 0, 1);
            myTimer.Start();
        }

        /// <summary>
        /// The first tick raises counter from 0 to 1. The second raises it to 2, closes the window
        /// and disables the timer so no further ticks run.
        /// </summary>
        private void myTimer_Tick(object sender, EventArgs e)
        {
            if (counter < 2)
            {
                myTimer.IsEnabled = true;
                counter++;
            }

            if (counter == 2)
            {
                this.Close();
                myTimer.IsEnabled = false;
            }
        }
    }
}
