using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SpreadFooting.SFD;

namespace SpreadFooting.MessageWindows
{
    /// <summary>
    /// Interaction logic for DisplayMessage.xaml
    /// </summary>
    public partial class DisplayMessage : Window
    {
        SFDocument m_SFDocument ;
        /// <summary>
        /// Holds the closing choice: 0 when the window closes without a button (Escape or the title
        /// bar), 1 for Yes, 2 for No, 3 for Cancel.
        /// </summary>
        public int result = 0;

        /// <summary>
        /// Constructor for the DisplayMessage
        /// </summary>
        /// <param name="message"></param>
        public DisplayMessage(string message)
        {
            InitializeComponent();
            // Reading Instance creates the shared document if no window or other code has created
            // it yet.
            m_SFDocument = SFDocument.Instance;
            msgLabel.Text = message;
        }

        /// <summary>
        /// Click event for the Yes button
        /// </summary>
        /// <param name="sender">Object that send the event</param>
        /// <param name="e">Event send by the button</param>
        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            // Set before Close so that whichBtnClick reads the choice once ShowDialog returns.
            result = 1;
            this.Close();
        }

        /// <summary>
        /// Click event for the No button
        /// </summary>
        /// <param name="sender">Object that send the event</param>
        /// <param name="e">Event send by the button</param>
        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            result = 2;
            this.Close();
        }

        /// <summary>
        /// Click event for the Cancel button
        /// </summary>
        /// <param name="sender">Object that send the event</param>
        /// <param name="e">Event send by the button</param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            result = 3;
            this.Close();
        }

        /// <summary>
        /// Obtain the selected button
        /// </summary>
        /// <returns>An integer that inidicate the selected button</returns>
        public int whichBtnClick()
        {
            // Only meaningful after the window has closed. It stays 0 if no button was pressed.
            return result;
        }

        /// <summary>
        /// Button key event
        /// </summary>
        /// <param name="sender">Object that send the event</param>
        /// <param name="e">Event send by the window</param>
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // The key name is compared as text, so only the key whose name is exactly "Escape"
                // closes the window.
                string k = e.Key + "";
                switch (k)
                {
                    case "Escape":
                        // Closing here leaves result unchanged, so a caller sees 0 and can treat
                        // it as a dismissal.
                        this.Close();
                        break;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
