using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SpreadFooting.SFD;

namespace SpreadFooting.MessageWindows
{
    /// <summary>
    /// Interaction logic for ErrorMessage.xaml
    /// </summary>
    public partial class ErrorMessage : Window
    {
        SFDocument m_SFDocument ;

        /// <summary>
        /// Constructor for the ErrorMessage
        /// </summary>
        /// <param name="message"></param>
        public ErrorMessage(string message)
        {
            InitializeComponent();
            // Touching Instance here can create the shared document as a side effect of showing an
            // error.
            m_SFDocument = SFDocument.Instance;
            msgText.Text = message;
        }

        /// <summary>
        /// Click event for the OK button
        /// </summary>
        /// <param name="sender">object that sent the event</param>
        /// <param name="e">Event send by the button</param>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // The window only shows a message and gives no result to the caller.
            this.Close();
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
                // Only Escape is handled. Any exception from the key handling is swallowed so a
                // key press never ends the dialog with an error.
                string k = e.Key + "";
                switch (k)
                {
                    case "Escape":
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
