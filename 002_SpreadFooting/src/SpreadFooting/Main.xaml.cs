/*
 * Hosts the spread footing input screen in the main window's tab and guards closing against
 * unsaved work. Closing checks the shared SFDocument's modified flag and offers to save, asking
 * for a path only while the file is still named "New". Saving stores the chosen path on the
 * document before InputDataWriter writes it. Loading shows a splash screen, and resizing fits the
 * hosted main panel to the window once it has loaded.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using SpreadFooting.SFD;
using SpreadFooting.GUI;

namespace SpreadFooting
{
  /// <summary>
  /// This class contains the content load components of the
  /// main window.
  /// </summary>
  public partial class Main : Window
  {
        /// <summary>
        /// Constructor
        /// </summary>
        public Main()
        {
            InitializeComponent();
            // The tab content is built from the XAML resource at this relative URI, so renaming or
            // moving that file breaks startup.
            SESTab1.Content = Application.LoadComponent(new System.Uri(@"GUI\SpreadFootingUserControl.xaml", System.UriKind.Relative));
        }  
  
  
  
       /// <summary>
       /// Saves the file before closing
       /// </summary>
       /// <param name="sender">sender object</param>
       /// <param name="e">CancelEven e</param>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
          // SFDocument.Instance is the document state shared by the windows; other dialogs, such
          // as JobInfo, set m_FileWasModified on it.
          SFDocument m_SFDocument = SFDocument.Instance;

            // Display the dialog if the file has been changed.
            if (m_SFDocument.m_FileWasModified) {

              SpreadFooting.MessageWindows.ClosingMessage  msg = new SpreadFooting.MessageWindows.ClosingMessage("Do you want to save the changes made in the file?");
               msg.Owner = System.Windows.Application.Current.MainWindow;
                msg.Title = "Message";

                msg.ShowDialog();
                // whichBtnClick is read only after ShowDialog returns, so it reflects the button
                // that closed the message.
                int btnClick = msg.whichBtnClick();

                if (btnClick == (int)SpreadFooting.MessageWindows.DMessageButtons.YesBtn) {
                   

                  // The comparison ignores case, so "new" or "NEW" also count as a never-saved
                  // file that needs a Save As dialog.
                  if (String.Compare(m_SFDocument.nameFile, "New", true) == 0) {
                    Microsoft.Win32.SaveFileDialog saveDlg =
                      new Microsoft.Win32.SaveFileDialog();

                    saveDlg.Filter = "Spread Footing Files (*.sfd)|*.sfd";
                    saveDlg.Title = "Save As";

                    string s = "Default.sfd";

                    // ShowDialog returns a nullable bool, and only true means a file was chosen;
                    // false or null cancels the window closing.
                    Nullable<bool> rslt = saveDlg.ShowDialog();
                    if (rslt == true) {
                      s = saveDlg.FileName;
                     
                      // WriteFile takes no arguments, so the chosen path and name go on the shared
                      // document first.
                      m_SFDocument.SetFilepath(s);
                      m_SFDocument.SetFilename(s);

                      InputDataWriter d = new InputDataWriter();

                      d.WriteFile();

                      // After this, nameFile no longer equals "New", so a later save skips the
                      // dialog.
                      m_SFDocument.nameFile = m_SFDocument.m_ProjectFileName;
                    }
                    else e.Cancel = true;
                  }
                  else {
                    InputDataWriter d = new InputDataWriter();

                    d.WriteFile();
                  }
                }
                else if (btnClick == (int)SpreadFooting.MessageWindows.DMessageButtons.CancelBtn) {
                  // Cancel keeps the window open; No falls through and the window closes without
                  // saving.
                  e.Cancel = true;
                }
            }

            
        }



       /// <summary>
       /// Load Splashscreen
       /// </summary>
       /// <param name="sender">sender object</param>
       /// <param name="e">RoutedEven e</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
          GUI.SFSplashScreen scrn = new GUI.SFSplashScreen();
          scrn.Show();
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e) {
          SFDocument m_SFDocument = SFDocument.Instance;
          SFDocument.SetInstance = m_SFDocument;
          if (SFDocument.WndHostLoaded) {
            // Example: with a window 1200 wide and PanelWidth 300, the panel becomes 1200 - 300 -
            // 100 = 800 wide.
            SFDocument.refMainPanel.Width = (int)(Application.Current.MainWindow.ActualWidth - SFDocument.PanelWidth-100);
            SFDocument.refMainPanel.Height = (int)(Application.Current.MainWindow.ActualHeight - 100);         
          }
        }
        
  }
}
