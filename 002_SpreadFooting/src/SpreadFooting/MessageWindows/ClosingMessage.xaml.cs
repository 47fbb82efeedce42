/*
 * Shows a message with Yes, No and Cancel buttons and stores which one closed the window as a code
 * in result. The caller reads that code through whichBtnClick after the window closes.
 */
using System;
using System.Windows;
using System.Windows.Input;

using SpreadFooting.SFD;

namespace SpreadFooting.MessageWindows
{
    /// <summary>
    /// Interaction logic for ClosingMessage.xaml
    /// </summary>
    public partial class ClosingMessage : Window
    {
        SFDocument m_SFDocument;
        /// <summary>
        /// 0 means the window closed without a button press, for example through Escape. 1 is Yes,
        /// 2 is No and 3 is Cancel.
        /// </summary>
        public int result = 0;

        public ClosingMessage(string message)
        {
            InitializeComponent();

            m_SFDocument = SFDocument.Instance;

            msgLabel.Text = message;
        }

        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            result = 1;
            this.Close();
        }

        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            result = 2;
            this.Close();
        }

        public int whichBtnClick()
        {
            return result;
        }

        /// <summary>
        /// Escape closes without changing result, so the caller sees 0 rather than the Cancel code
        /// 3.
        /// </summary>
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                string value = e.Key.ToString();

                switch (value)
                {
                    case "Escape":
                        this.Close();
                        break;
                }
            }
            catch (Exception ex)
            {
                ex.Data.Clear();
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            result = 3;
            this.Close();
        }
    }
}
