using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SpreadFooting.SFD;


namespace SpreadFooting.GUI
{
    /// <summary>
    /// This Class is used for the labeling purpose which indicates job number
    /// footing id and the name of the footing.
    /// </summary>
    public partial class JobInfo : Window
    {

        #region Fields (1) 

        /// <summary>
        /// This is the object of class SFDocunment.
        /// </summary>
        private SFDocument m_SFDocumnet;

        #endregion Fields 



         
        /// <summary>
        /// Constructor
        /// </summary>
        public JobInfo()
        {
            InitializeComponent();

            // Edits go straight into the shared document instance. There is no local copy, so
            // nothing is rolled back once OK is pressed.
            m_SFDocumnet = SFDocument.Instance;
        }


        #region Methods (7) 

        // Private Methods (7) 

        /// <summary>
        /// Demonstrate job Information
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Routedevent handler e</param>
        private void btnJobInfoOK_Click(object sender, RoutedEventArgs e)
        {
            // The document is written only on OK. Cancel and Escape close the window without
            // touching it.
            m_SFDocumnet.m_JobStruct.DesignedBy = txtDesBy.Text;
            m_SFDocumnet.m_JobStruct.FootingID = txtFootingID.Text;
            m_SFDocumnet.m_JobStruct.Job = txtJob.Text;

            // Marks the document dirty so the main window asks to save when it closes.
            m_SFDocumnet.m_FileWasModified = true;

            this.Close();
        }


        /// <summary>
        /// Cancel job information
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Routedeven e</param>
        private void btnJobInfoCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        
        /// <summary>
        /// Loading window
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">Routedeven e</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            // ToString on a null field throws, so the document must hold non-null job strings
            // before this window loads.
            txtDesBy.Text = m_SFDocumnet.m_JobStruct.DesignedBy.ToString();
            txtFootingID.Text = m_SFDocumnet.m_JobStruct.FootingID.ToString();
            txtJob.Text = m_SFDocumnet.m_JobStruct.Job.ToString();
            // Focusing the Job box raises its GotFocus handler, which selects its text for
            // overtyping.
            txtJob.Focus();

        }


        /// <summary>
        /// Exit the window depending apon the key pressed.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">KeyEventArgs e</param>
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // The key is compared by its enum name. Any exception is swallowed, so a key event
                // never takes the window down.
                String key = e.Key.ToString();

                if (key == "Escape")
                {
                    Close();
                }

            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Focused when pressed.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Routedeven e</param>
        private void txtJob_GotFocus(object sender, RoutedEventArgs e)
        {
            // Selecting the whole text lets typing replace the old value instead of appending to
            // it.
            this.txtJob.SelectionStart = 0;
            this.txtJob.SelectionLength = this.txtJob.Text.Length;
        }


        /// <summary>
        /// Gotfocus when pressed.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Routedeven e</param>
        private void txtFootingID_GotFocus(object sender, RoutedEventArgs e)
        {
            this.txtFootingID.SelectionStart = 0;
            this.txtFootingID.SelectionLength = this.txtFootingID.Text.Length;
        }


        /// <summary>
        /// Gotfocus when pressed.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Routedeven e</param>
        private void txtDesBy_GotFocus(object sender, RoutedEventArgs e)
        {
            this.txtDesBy.SelectionStart = 0;
            this.txtDesBy.SelectionLength = this.txtDesBy.Text.Length;
        }
    }
        #endregion Methods 


}
