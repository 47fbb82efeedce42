/*
 * Edits a spread-footing design document held by the SFDocument singleton and hands it to
 * FootingDLL for solving. Menu handlers create, open, save and close .sfd files through
 * InputDataReader and InputDataWriter, and rebuild two DataTables that back the load list and the
 * load-combination list. Tab GotFocus handlers copy document values into text boxes. Group-box
 * LostFocus handlers validate those boxes, write them back and raise m_FileWasModified when
 * anything changed. A minimum-thickness check, driven by ConvFactor and the ModifiedThickness
 * flag, runs on open and on tab clicks, and a hosted Windows Forms panel paints a geometry or
 * loads bitmap chosen by viewFlag.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Data;
using System.IO;
using Microsoft.Win32;
using SpreadFooting.GUI;
using SpreadFooting.MessageWindows;
using SpreadFooting.SFD;
using Footing;

namespace SpreadFooting.GUI
{
    /// <summary>
    /// Interaction logic for SpreadFootingUserControl.xaml
    /// </summary>
    public partial class SpreadFootingUserControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Working document. It is taken from SFDocument.Instance in the constructor, again after
        /// each Dispose in File_New_Click and File_Open_Click, and in WindowsFormsHost_Loaded. The
        /// handlers below read geometry, loads, units and file state from it.
        /// </summary>
        private SFDocument m_SFDocumnet;       
        /// <summary>
        /// Scratch combination shared with GetFactorsFromString. A caller assigns a new
        /// LoadFactorStruct with ComboString set, calls the parser to fill its five factors, adds
        /// it to m_FactorArray and then sets the field back to null.
        /// </summary>
        private LoadFactorStruct FactorStruct;
        /// <summary>
        /// Holds the combination built by btnLdCombCopy_Click; GetEquationFromFactors reads its
        /// five factors to rebuild the ComboString text.
        /// </summary>
        private LoadFactorStruct m_FactorStruct;
        private System.Windows.Forms.Panel DrawingPanel;
        private System.Drawing.Printing.PrintDocument printDoc;
        /// <summary>
        /// Inches per unit of the selected thickness-length unit, set by GetThicknessInfo (12.0 for
        /// feet, 0.03937 for millimetres). The entered minimum thickness is multiplied by it before
        /// the comparison with 6.0. It stays 0 until GetThicknessInfo runs, and File_Open_Click
        /// sets it back to 0.
        /// </summary>
        private double ConvFactor;
        /// <summary>
        /// Unit label shown in the minimum-thickness error message, set together with ConvFactor.
        /// </summary>
        private string ConvText;
        /// <summary>
        /// Set to true by GetThicknessInfo once ConvFactor and ConvText hold a unit. The tab click
        /// handlers and File_Open_Click run the minimum-thickness check only while it is true.
        /// </summary>
        private bool ModifiedThickness;
        public System.Windows.Forms.DataGridView LdMgr_grid;
        public System.Windows.Forms.DataGridView LdCombGrid;
        private bool m_bIsEdited;
        private static string m_NameFile = "New";
        public bool Edited { get { return m_bIsEdited; } set { m_bIsEdited = value; } }
        public static string NameFile { get { return m_NameFile; } set { m_NameFile = value; } }

        public SpreadFootingUserControl()
        {
            try
            {
                
                InitializeComponent();
                // Caches the singleton and writes it back through SetInstance, so this control and
                // SFDocument refer to the same object from the start.
                m_SFDocumnet = SpreadFooting.SFD.SFDocument.Instance;
                SFDocument.SetInstance = m_SFDocumnet;
                // FindName returns the element named in XAML. The as-cast gives null if that
                // element is not a Windows Forms Panel, and the size assignments below then throw
                // into the catch.
                DrawingPanel = this.FindName("Graphicspanel") as System.Windows.Forms.Panel;
                printDoc = new System.Drawing.Printing.PrintDocument();
                SFDocument.refMainPanel = DrawingPanel;

                // Starting size only; the tab click handlers and WindowsFormsHost_Loaded later
                // size the panel from the main window.
                SFDocument.refMainPanel.Height = 200;
                SFDocument.refMainPanel.Width = 200;

            }
            catch (System.Exception ex)
            {
                // Shows the message and then rethrows, so the code that created the control still
                // sees the failure.
                System.Windows.MessageBox.Show(ex.Message);
                throw;
            }
        }


        /// <summary>
        /// Builds a fresh table with an Int32 ID column and a string LoadManager column, stores it
        /// on the document as DTableLdMgr and returns it for use as the load list's DataContext.
        /// Any exception shows a short message box, and the method then returns null, which leaves
        /// the list with no data source.
        /// </summary>
        private DataTable CreateLdMgrDataTable()
        {
            try
            {
                m_SFDocumnet.DTableLdMgr = new DataTable("LoadManagerTable");

                m_SFDocumnet.DTableLdMgr.Clear();

                DataColumn[] PrimaryKeyColumns = new DataColumn[1];

                DataColumn keyLdMgrID = new DataColumn();
                keyLdMgrID.DataType = System.Type.GetType("System.Int32");
                keyLdMgrID.ColumnName = "ID";
                m_SFDocumnet.DTableLdMgr.Columns.Add(keyLdMgrID);
                PrimaryKeyColumns[0] = keyLdMgrID;

                DataColumn keyLdMgr = new DataColumn();
                keyLdMgr.DataType = System.Type.GetType("System.String");
                keyLdMgr.ColumnName = "LoadManager";
                m_SFDocumnet.DTableLdMgr.Columns.Add(keyLdMgr);

                return m_SFDocumnet.DTableLdMgr;
            }
            catch (System.Exception)
            {
                System.Windows.MessageBox.Show("CreateDataTable");
            }

            return null;
        }



        /// <summary>
        /// Builds the combination table the same way, with one string column LoadCombination. Row i
        /// of this table is kept paired with m_FactorArray[i] by the handlers that fill, copy and
        /// remove combinations.
        /// </summary>
        private DataTable CreateLdCmbDataTable()
        {
            try
            {
                m_SFDocumnet.DTableLdCmb = new DataTable("LoadCombinationTable");

                m_SFDocumnet.DTableLdCmb.Clear();

                DataColumn[] PrimaryKeyColumns = new DataColumn[1];

                DataColumn keyLdMgr = new DataColumn();
                keyLdMgr.DataType = System.Type.GetType("System.String");
                keyLdMgr.ColumnName = "LoadCombination";
                m_SFDocumnet.DTableLdCmb.Columns.Add(keyLdMgr);
                PrimaryKeyColumns[0] = keyLdMgr;

                return m_SFDocumnet.DTableLdCmb;
            }
            catch (System.Exception)
            {
                System.Windows.MessageBox.Show("CreateDataTable");
            }

            return null;
        }


        private bool DefaultFileExistance()
        {
            bool bExist = false;
            return bExist;
        }

        /// <summary>
        /// On first load, points the document at the startup folder with file name Default, marks
        /// it unmodified and names it New, then reads that file. If ReadFile returns false the
        /// method returns before any table is created, so both lists keep no DataContext and
        /// controlLoaded is not set to true.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            m_SFDocumnet.m_ProjectFilePath = System.Windows.Forms.Application.StartupPath;
            m_SFDocumnet.m_ProjectFileName = "Default";
            InputDataReader idr = new InputDataReader();
            m_SFDocumnet.m_FileWasModified = false;
            m_SFDocumnet.nameFile = "New";
            if (!idr.ReadFile())
            {
                return;
            }
            listLoadManager.DataContext = CreateLdMgrDataTable();
            listLoadCombination.DataContext = CreateLdCmbDataTable();

            m_SFDocumnet.DTableLdMgr.Clear();
            // Copies each load's LoadId and description into a row; row order follows the
            // enumeration order of m_LoadsArray.
            foreach (KeyValuePair<int, Footing.ColumnLoadsStruct> kvPair in m_SFDocumnet.m_LoadsArray) 
            {                   
                int key = kvPair.Key;
                DataRow m_dataRow = m_SFDocumnet.DTableLdMgr.NewRow();
                m_dataRow["ID"] = m_SFDocumnet.m_LoadsArray[key].LoadId;
                m_dataRow["LoadManager"] = m_SFDocumnet.m_LoadsArray[key].LoadDescription;
                m_SFDocumnet.DTableLdMgr.Rows.Add(m_dataRow);
            }

            m_SFDocumnet.DTableLdCmb.Clear();
            // Combination rows are added in m_FactorArray order, so row index and factor index
            // match. The remove and copy handlers depend on this pairing.
            for (int i = 0; i < m_SFDocumnet.m_FactorArray.Count; i++)
            {
                DataRow drRowData = m_SFDocumnet.DTableLdCmb.NewRow();
                drRowData["LoadCombination"] = m_SFDocumnet.m_FactorArray[i].ComboString;
                m_SFDocumnet.DTableLdCmb.Rows.Add(drRowData);
            }

            m_SFDocumnet.controlLoaded = true;            
        }

        public void OpenDocument(string file)
        { }
        private void File_Open_Click(object sender, RoutedEventArgs e)
        {
            if (m_SFDocumnet.m_FileWasModified == true)
            {
                // SaveFileBeforeOpen returns the clicked button. 1 saves first, 3 cancels the
                // open, and 2 or any other value goes on without saving.
                int retVal = SaveFileBeforeOpen();

                if (retVal == 1)
                {
                    FileSave();
                }
                else if (retVal == 2)
                {
                }
                else if (retVal == 3)
                {
                    return;
                }
            }


            // Clears the thickness state so the previous document's unit factor is not carried
            // over; GetThicknessInfo refills it after the new file is read.
            ConvText = "";
            ConvFactor = 0;
            ModifiedThickness = false;

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Spread Footing Files (*.sfd)|*.sfd";
            dlg.Title = "Open";
            if (dlg.ShowDialog() == true)
            {
                if (m_SFDocumnet != null)
                {
                    // The old document is disposed and SFDocument.Instance is read again, so
                    // everything below works on the object Instance now returns.
                    m_SFDocumnet.Dispose();
                }

                m_SFDocumnet = SFDocument.Instance;

                // New empty tables replace the old ones on the document and become the lists' data
                // sources before the file is read into them.
                listLoadManager.DataContext = CreateLdMgrDataTable();
                listLoadCombination.DataContext = CreateLdCmbDataTable();

                m_SFDocumnet.DTableLdMgr.Clear();
                m_SFDocumnet.DTableLdCmb.Clear();

                string path = dlg.FileName;
                try
                {
                    // Path and name are stored on the document before ReadFile, which takes no
                    // arguments. nameFile then takes the project name, so later saves write in
                    // place instead of opening Save As.
                    m_SFDocumnet.SetFilepath(path);
                    m_SFDocumnet.SetFilename(path);
                    m_SFDocumnet.nameFile = m_SFDocumnet.m_ProjectFileName;
                    InputDataReader idr = new InputDataReader();
                    idr.ReadFile();
                    // The window title becomes the last segment after a backslash, so a path
                    // ending in \Job1.sfd gives Job1.sfd. The window is reached by walking the
                    // TabItem, TabControl, DockPanel and Grid parents. If any cast yields null,
                    // the assignment throws into the catch below, which reports the file as
                    // unreadable.
                    string[] splitstr = path.Split('\\');

                    (((((this.Parent as TabItem).Parent as TabControl).Parent as DockPanel).Parent as Grid).Parent as Window).Title = splitstr[splitstr.Length - 1]; 

                    m_SFDocumnet.DTableLdMgr.Clear();
                    foreach (KeyValuePair<int, Footing.ColumnLoadsStruct> kvPair in m_SFDocumnet.m_LoadsArray) 
                    {                        
                        int key = kvPair.Key;
                        DataRow m_dataRow = m_SFDocumnet.DTableLdMgr.NewRow();
                        m_dataRow["ID"] = m_SFDocumnet.m_LoadsArray[key].LoadId;
                        // Descriptions and combination strings are trimmed here on open, so
                        // padding stored in the file does not reach the lists.
                        m_dataRow["LoadManager"] = m_SFDocumnet.m_LoadsArray[key].LoadDescription.Trim();
                        m_SFDocumnet.DTableLdMgr.Rows.Add(m_dataRow);
                    }


                    m_SFDocumnet.DTableLdCmb.Clear();
                    for (int i = 0; i < m_SFDocumnet.m_FactorArray.Count; i++)
                    {
                        DataRow drRowData = m_SFDocumnet.DTableLdCmb.NewRow();
                        drRowData["LoadCombination"] = m_SFDocumnet.m_FactorArray[i].ComboString.Trim();
                        m_SFDocumnet.DTableLdCmb.Rows.Add(drRowData);
                    }
                    SFDocument.WndHostLoaded = true;

                    // GetThicknessInfo always sets ModifiedThickness, so the check below always
                    // runs after a read. The test is ConvFactor*MinThick + 0.01. For example,
                    // millimetres with MinThick 150 gives 5.9055 + 0.01, which is under 6, so the
                    // geometry tab gets focus and the error is shown.
                    GetThicknessInfo();
                    if (ModifiedThickness == true)
                    {
                        if (((this.ConvFactor * m_SFDocumnet.m_FDataStruct.MinThick) + .01) < 6.0)
                        {
                            this.tiGeo.Focus();

                            // 6.0 / ConvFactor converts the 6-inch limit back to the user's unit.
                            // Inches give " 6.000 In", padded to six characters, and millimetres
                            // give about 152.400 mm.
                            string str = String.Format("Minimum Thickness value must be greater than {0,6:f3} {1}", 6.0 / this.ConvFactor, this.ConvText);
                            ErrorMessage v_Message = new ErrorMessage(str);
                            v_Message.Owner = Application.Current.MainWindow;
                            v_Message.Title = "Error";
                            v_Message.ShowDialog();
                            v_Message = null;

                            m_MinThick.Focus();
                            // Returning here leaves ModifiedThickness true, so every tab click
                            // repeats the check until the thickness is raised.
                            return;
                        }

                    }

                    ModifiedThickness = false;

                }
                catch (System.Exception)
                {
                    // Any exception during the read, the table fill or the title update lands
                    // here. The document keeps whatever state it had reached when the exception
                    // was thrown.
                    ErrorMessage v_Message = new ErrorMessage("The file could not be read.");
                    v_Message.Owner = Application.Current.MainWindow;
                    v_Message.Title = "Error";
                    v_Message.ShowDialog();
                    v_Message = null;
                }

            }
        }

        private void File_Save_Click(object sender, RoutedEventArgs e)
        {
            FileSave();
        }

        private void FileSave()
        {
            // A document still named New (compared case-insensitively) has no chosen path, so
            // saving goes through Save As. Otherwise the writer saves to the stored path, and the
            // modified flag is cleared only when WriteFile does not throw.
            if (string.Compare(m_SFDocumnet.nameFile,"New",true) == 0)
            {
                FileSaveAsDoc();
            }
            else
            {
                try
                {
                    InputDataWriter idw = new InputDataWriter();
                    idw.WriteFile();
                    m_SFDocumnet.m_FileWasModified = false;
                }
                catch (System.Exception)
                {
                    ErrorMessage v_Message = new ErrorMessage("The file could not be saved.");
                    v_Message.Owner = Application.Current.MainWindow;
                    v_Message.Title = "Error";
                    v_Message.ShowDialog();
                    v_Message = null;
                }
            }
        }

        private void File_SaveAs_Click(object sender, RoutedEventArgs e)
        {
            FileSaveAsDoc();
        }

        private void FileSaveAsDoc()
        {
            try
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = "Spread Footing Files (*.sfd)|*.sfd";
                dlg.Title = "Save As";

                string path = "Default";
                // Offers the main window's current title as the default file name; Open, New and
                // Save As set that title to a file name.
                dlg.FileName = Application.Current.MainWindow.Title;
                if (dlg.ShowDialog() == true)
                {
                    path = dlg.FileName;
                    
                    InputDataWriter idw = new InputDataWriter();
                    // Path and name go onto the document before WriteFile runs, because the writer
                    // takes no arguments. nameFile is updated afterwards, so later plain saves
                    // skip the dialog.
                    m_SFDocumnet.SetFilepath(path);
                    m_SFDocumnet.SetFilename(path);
                    idw.WriteFile();
                    m_SFDocumnet.nameFile = m_SFDocumnet.m_ProjectFileName;
                    string[] splitstr = path.Split('\\');

                    (((((this.Parent as TabItem).Parent as TabControl).Parent as DockPanel).Parent as Grid).Parent as Window).Title = splitstr[splitstr.Length - 1]; 
                    m_SFDocumnet.m_FileWasModified = false;
                }
                else
                    return;
            }
            catch (System.Exception)
            {
                // A failure in the dialog, the write or the parent walk for the title is reported
                // as a save failure, and m_FileWasModified is left as it was.
                ErrorMessage v_Message = new ErrorMessage("The file could not be saved.");
                v_Message.Owner = Application.Current.MainWindow;
                v_Message.Title = "Error";
                v_Message.ShowDialog();
                v_Message = null;
            }
        }

        private void File_Print_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                (((((this.Parent as TabItem).Parent as TabControl).Parent as DockPanel).Parent as Grid).Parent as Window).Close();    
            }
            catch (System.Exception)
            {
            }
        }

        private void File_PrintPreview_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Closes the hosting window found by walking four parents up from the containing TabItem.
        /// </summary>
        private void File_Close_Click(object sender, RoutedEventArgs e)
        {
            (((((this.Parent as TabItem).Parent as TabControl).Parent as DockPanel).Parent as Grid).Parent as Window).Close();
        }

        private void ReadDefaultFile()
        { }
        /// <summary>
        /// Opens the units dialog modally, owned by the main window; nothing on this control is
        /// refreshed here after it closes.
        /// </summary>
        private void Units_Click(object sender, RoutedEventArgs e)
        {
            SpreadFootingUnits SFunits = new SpreadFootingUnits();
            SFunits.Owner = Application.Current.MainWindow;
            SFunits.ShowDialog();
        }

        private void File_New_Click(object sender, RoutedEventArgs e)
        {
            if (m_SFDocumnet.m_FileWasModified == true)
            {
                // Same save prompt as in File_Open_Click: 1 saves, 3 cancels the new document, and
                // any other value discards the changes.
                int retVal = SaveFileBeforeOpen();

                if (retVal == 1)
                {
                    FileSave();
                }
                else if (retVal == 2)
                {
                }
                else if (retVal == 3)
                {
                    return;
                }
            }
            if (m_SFDocumnet != null)
            {
                m_SFDocumnet.Dispose();
            }

            m_SFDocumnet = SFDocument.Instance;
            
            // The new document points at the Default file in the startup folder and is named New,
            // so the next Save goes through Save As.
            m_SFDocumnet.m_ProjectFilePath = System.Windows.Forms.Application.StartupPath;
            m_SFDocumnet.m_ProjectFileName = "Default";

            listLoadManager.DataContext = CreateLdMgrDataTable();
            listLoadCombination.DataContext = CreateLdCmbDataTable();

            m_SFDocumnet.DTableLdMgr.Clear();
            m_SFDocumnet.DTableLdCmb.Clear();

            
            InputDataReader idr = new InputDataReader();
            m_SFDocumnet.m_FileWasModified = false;
            m_SFDocumnet.nameFile = "New";
            (((((this.Parent as TabItem).Parent as TabControl).Parent as DockPanel).Parent as Grid).Parent as Window).Title = "Default.sfd";
            // On a failed read the tables stay empty and the default combinations below are not
            // added.
            if (!idr.ReadFile())
            {
                return;
            }
            // Combinations read from the default file are discarded and replaced by the thirteen
            // fixed strings below. Each string is parsed into numeric factors through the
            // FactorStruct field before it is added.
            m_SFDocumnet.DTableLdCmb.Clear();
            m_SFDocumnet.m_FactorArray.Clear();

            FactorStruct = new LoadFactorStruct();
            FactorStruct.ComboString = "1.4D";
            GetFactorsFromString();
            m_SFDocumnet.m_FactorArray.Add(FactorStruct);
            FactorStruct = null;

            FactorStruct = new LoadFactorStruct();
            // This string parses to Dead 1.2, Live 1.6 and Roof 0.5, with Wind and Seismic left at
            // 0.
            FactorStruct.ComboString = "1.2D + 1.6L + 0.5R";
            GetFactorsFromString();
            m_SFDocumnet.m_FactorArray.Add(FactorStruct);
            FactorStruct = null;

            FactorStruct = new LoadFactorStruct();
            // A bare letter such as L carries a factor of 1.
            FactorStruct.ComboString = "1.2D + L + 1.6R";
            GetFactorsFromString();
            m_SFDocumnet.m_FactorArray.Add(FactorStruct);
            FactorStruct = null;

            FactorStruct = new LoadFactorStruct();
            FactorStruct.ComboString = "1.2D + 0.8W + 1.6R";
            GetFactorsFromString();
            m_SFDocumnet.m_FactorArray.Add(FactorStruct);
            FactorStruct = null;

            FactorStruct = new LoadFactorStruct();
            FactorStruct.ComboString = "1.2D + L + 1.6W + 0.5R";
            GetFactorsFromString();
            m_SFDocumnet.m_FactorArray.Add(FactorStruct);
            FactorStruct = null;

            FactorStruct = new LoadFactorStruct();
            FactorStruct.ComboString = "1.2D + L + 1.4E + 0.2R";
            GetFactorsFromString();
            m_SFDocumnet.m_FactorArray.Add(FactorStruct);
            FactorStruct = null;

            FactorStruct = new LoadFactorStruct();
            FactorStruct.ComboString = "0.9D + 1.6W";
            GetFactorsFromString();
            m_SFDocumnet.m_FactorArray.Add(FactorStruct);
            FactorStruct = null;

            FactorStruct = new LoadFactorStruct();
            FactorStruct.ComboString = "0.9D + 1.4E";
            GetFactorsFromString();
            m_SFDocumnet.m_FactorArray.Add(FactorStruct);
            FactorStruct = null;

            FactorStruct = new LoadFactorStruct();
            // A minus before a term gives a negative factor; this string yields Wind -0.8.
            FactorStruct.ComboString = "1.2D - 0.8W + 1.6R";
            GetFactorsFromString();
            m_SFDocumnet.m_FactorArray.Add(FactorStruct);
            FactorStruct = null;

            FactorStruct = new LoadFactorStruct();
            FactorStruct.ComboString = "1.2D + L - 1.6W + 0.5R";
            GetFactorsFromString();
            m_SFDocumnet.m_FactorArray.Add(FactorStruct);
            FactorStruct = null;

            FactorStruct = new LoadFactorStruct();
            FactorStruct.ComboString = "1.2D + L - 1.4E + 0.2R";
            GetFactorsFromString();
            m_SFDocumnet.m_FactorArray.Add(FactorStruct);
            FactorStruct = null;

            FactorStruct = new LoadFactorStruct();
            FactorStruct.ComboString = "0.9D - 1.6W";
            GetFactorsFromString();
            m_SFDocumnet.m_FactorArray.Add(FactorStruct);
            FactorStruct = null;

            FactorStruct = new LoadFactorStruct();
            FactorStruct.ComboString = "0.9D - 1.4E";
            GetFactorsFromString();
            m_SFDocumnet.m_FactorArray.Add(FactorStruct);
            FactorStruct = null;

            // Table rows are written in m_FactorArray order after the whole list is built, keeping
            // row i paired with factor i.
            for (int i = 0; i < m_SFDocumnet.m_FactorArray.Count; i++)
            {
                DataRow drRowData = m_SFDocumnet.DTableLdCmb.NewRow();
                drRowData["LoadCombination"] = m_SFDocumnet.m_FactorArray[i].ComboString;
                m_SFDocumnet.DTableLdCmb.Rows.Add(drRowData);
            }

            // Load rows take their ID and description from each entry's value; the load table was
            // emptied before the read, so only the loads just read appear.
            foreach (KeyValuePair<int, Footing.ColumnLoadsStruct> kvPair in m_SFDocumnet.m_LoadsArray)
            {
                DataRow m_dataRow = m_SFDocumnet.DTableLdMgr.NewRow();
                m_dataRow["ID"] = kvPair.Value.LoadId;
                m_dataRow["LoadManager"] = kvPair.Value.LoadDescription;
                m_SFDocumnet.DTableLdMgr.Rows.Add(m_dataRow);
            }
        }

        private void Set_Default_Click(object sender, RoutedEventArgs e)
        {
            // Only the Yes button writes. setDefaulClicked is raised around WriteFile and lowered
            // afterwards, even when the write throws, because the catch returns control to the
            // line that clears it.
            DisplayMessage displayMessage = new DisplayMessage("Do you want to save the changes made in the default file?");
            displayMessage.Owner = Application.Current.MainWindow;
            displayMessage.Title = "Set Defaults";
            displayMessage.ShowDialog();

            if (displayMessage.whichBtnClick() == (int)DMessageButtons.YesBtn)
            {
                m_SFDocumnet.setDefaulClicked = true;
                try
                {
                    InputDataWriter idw = new InputDataWriter();
                    idw.WriteFile();
                }
                catch (System.Exception)
                {
                    ErrorMessage v_Message = new ErrorMessage("The file could not be saved.");
                    v_Message.Owner = Application.Current.MainWindow;
                    v_Message.Title = "Error";
                    v_Message.ShowDialog();
                    v_Message = null;
                }
                m_SFDocumnet.setDefaulClicked = false;
            }
            
        }

        private void Job_info_Click(object sender, RoutedEventArgs e)
        {
            JobInfo job = new JobInfo();
            job.Owner = Application.Current.MainWindow;
            job.ShowDialog();
        }

        private void Rebar_DataBase_Click(object sender, RoutedEventArgs e)
        {

        }

        private void TabItem_KeyDown(object sender, KeyEventArgs e)
        {

        }

        private void TabItem_GotFocus(object sender, RoutedEventArgs e)
        {

        }

        private void dockPanel2_SizeChanged(object sender, SizeChangedEventArgs e)
        {

        }

        private void Button_Help_Click(object sender, RoutedEventArgs e)
        {
            // Looks for SpreadFooting.pdf in the startup folder and opens it through the shell, so
            // the system's default handler for PDF files shows it. If the file is not there, an
            // error dialog appears instead.
            string path = System.Windows.Forms.Application.StartupPath + "\\SpreadFooting.pdf";
            if (File.Exists(path))
            {
                System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo
                {
                    FileName = path,
                    UseShellExecute = true,
                };

                System.Diagnostics.Process.Start(info);
            }
            else
            {
                ErrorMessage v_Message = new ErrorMessage("The help file doesn't exist.");
                v_Message.Owner = Application.Current.MainWindow;
                v_Message.Title = "Error";
                v_Message.ShowDialog();
                v_Message = null;
            }
        }

        private void btnNewLoad_Click(object sender, RoutedEventArgs e)
        {
            // Opens the column-load dialog for a new entry; this handler does not refresh the load
            // list itself after the dialog closes.
            ColLoadInput colinput = new ColLoadInput();
            colinput.Owner = Application.Current.MainWindow;
            colinput.ShowDialog();
            colinput = null;

        }

        private void btnEditLoad_Click(object sender, RoutedEventArgs e)
        {
            // A list bound to a DataTable yields DataRowView items. With no selection SelectedItem
            // is null, and the user is asked to pick a row.
            DataRowView rowView = (DataRowView)listLoadManager.SelectedItem;
            int itemIndex = listLoadManager.SelectedIndex;
            if (rowView == null)
            {
                ErrorMessage v_Message = new ErrorMessage("Please select a row to edit.");
                v_Message.Owner = Application.Current.MainWindow;
                v_Message.Title = "Message";
                v_Message.ShowDialog();
                return;
            }
            Array Vals = rowView.Row.ItemArray;
            int RecID = -1;
            // Column 0 is the Int32 ID column, so its text parses back to the load's LoadId. That
            // ID and the list position are both handed to the dialog.
            Int32.TryParse(Vals.GetValue(0).ToString(), out RecID);
            ColLoadInput colinput = new ColLoadInput();
            colinput.Owner = Application.Current.MainWindow;
            colinput.IsEdit = true;
            colinput.EditLoadID = RecID;
            colinput.selectedIndex = listLoadManager.SelectedIndex;
            colinput.Title = "Edit Load";
            colinput.ShowDialog();
            colinput = null;
        }

        private void btnCopy_Click(object sender, RoutedEventArgs e)
        {
            DataRowView rowView = (DataRowView)listLoadManager.SelectedItem;
            int itemIndex = listLoadManager.SelectedIndex;
            if (rowView == null)
            {
                ErrorMessage v_Message = new ErrorMessage("Please select a row to Copy.");
                v_Message.Owner = Application.Current.MainWindow;
                v_Message.Title = "Message";
                v_Message.ShowDialog();
                return;
            }
            Array Vals = rowView.Row.ItemArray;
            int RecID = -1;
            // Same ID lookup as editing; the copy dialog gets the source load's ID and list
            // position.
            Int32.TryParse(Vals.GetValue(0).ToString(), out RecID);
            ColCopyLoad colcopy = new ColCopyLoad();
            colcopy.Owner = Application.Current.MainWindow;
            colcopy.EditLoadID = RecID;
            colcopy.selectedIndex = listLoadManager.SelectedIndex;
            colcopy.Title = "Copy Load";
            colcopy.ShowDialog();
            colcopy = null;
        }

        private void btnDeleteLoad_Click(object sender, RoutedEventArgs e)
        {
            DataRowView rowView = (DataRowView)listLoadManager.SelectedItem;
            int itemIndex = listLoadManager.SelectedIndex;
            if (rowView == null)
            {
                ErrorMessage v_Message = new ErrorMessage("Please select a row to delete.");
                v_Message.Owner = Application.Current.MainWindow;
                v_Message.Title = "Message";
                v_Message.ShowDialog();
                return;
            }

            DisplayMessage displayMessage = new DisplayMessage("Do you want to delete this column?");
            displayMessage.Owner = Application.Current.MainWindow;
            displayMessage.Title = "Message";
            displayMessage.ShowDialog();

            if (displayMessage.whichBtnClick() == (int)DMessageButtons.YesBtn)
            {
                Array Vals = rowView.Row.ItemArray;
                int RecID = -1;
                Int32.TryParse(Vals.GetValue(0).ToString(), out RecID);

                // The row's ID is used as the key into m_LoadsArray, so an entry's key and its
                // LoadId must agree. The table row is removed by list position, which must match
                // its index in DTableLdMgr.
                m_SFDocumnet.m_LoadsArray.Remove(RecID);
                m_SFDocumnet.DTableLdMgr.Rows.RemoveAt(itemIndex);
            }
        }

        private void btnLdCombNew_Click(object sender, RoutedEventArgs e)
        {
            LdCombNew ldcnew = new LdCombNew();
            ldcnew.Owner = Application.Current.MainWindow;
            ldcnew.ShowDialog();
            ldcnew = null;
        }

        private void btnLdCombEdit_Click(object sender, RoutedEventArgs e)
        {
            DataRowView rowView = (DataRowView)listLoadCombination.SelectedItem;
            int itemIndex = listLoadCombination.SelectedIndex;
            if (rowView == null)
            {
                ErrorMessage v_Message = new ErrorMessage("Please select a row to edit.");
                v_Message.Owner = Application.Current.MainWindow;
                v_Message.Title = "Message";
                v_Message.ShowDialog();
                return;
            }
            Array Vals = rowView.Row.ItemArray;
            int RecID = -1;
            Int32.TryParse(Vals.GetValue(0).ToString(), out RecID);
            LdCombNew ldcnew = new LdCombNew();
            ldcnew.Title = "Edit Combination";
            ldcnew.Owner = Application.Current.MainWindow;
            ldcnew.IsEdit = true;
            // The dialog receives a one-based position, so selecting the first row passes 1.
            ldcnew.ItemSelected = listLoadCombination.SelectedIndex + 1;
            ldcnew.ShowDialog();
            ldcnew = null;
        }

        private void btnLdCombRemove_Click(object sender, RoutedEventArgs e)
        {
            DataRowView rowView = (DataRowView)listLoadCombination.SelectedItem;
            int itemIndex = listLoadCombination.SelectedIndex;
            if (rowView == null)
            {
                ErrorMessage v_Message = new ErrorMessage("Please select a row to delete.");
                v_Message.Owner = Application.Current.MainWindow;
                v_Message.Title = "Message";
                v_Message.ShowDialog();
                return;
            }
            else if (itemIndex == 0)
            {
                ErrorMessage v_Message = new ErrorMessage("Load Combination 1 cannot be deleted");
                v_Message.Owner = Application.Current.MainWindow;
                v_Message.Title = "Message";
                v_Message.ShowDialog();
                return;
            }
            else if (itemIndex > 0)

            {
                DisplayMessage displayMessage = new DisplayMessage("Do you want to delete this combination?");
                displayMessage.Owner = Application.Current.MainWindow;
                displayMessage.Title = "Message";
                displayMessage.ShowDialog();

                if (displayMessage.whichBtnClick() == (int)DMessageButtons.YesBtn)
                {
                    Array Vals = rowView.Row.ItemArray;
                    // The same index is removed from m_FactorArray and from the table, keeping
                    // factor i and row i paired.
                    m_SFDocumnet.m_FactorArray.RemoveAt(itemIndex);
                    m_SFDocumnet.DTableLdCmb.Rows.RemoveAt(itemIndex);
                }
            }
        }

        private void btnLdCombCopy_Click(object sender, RoutedEventArgs e)
        {
            DataRowView rowView = (DataRowView)listLoadCombination.SelectedItem;
            int itemIndex = listLoadCombination.SelectedIndex;
            if (rowView == null)
            {
                ErrorMessage v_Message = new ErrorMessage("Please select a row to Copy.");
                v_Message.Owner = Application.Current.MainWindow;
                v_Message.Title = "Message";
                v_Message.ShowDialog();
                return;
            }
            string copies = "";
            Array Vals = rowView.Row.ItemArray;
            // Column 0 is LoadCombination, so copies holds the selected combination text. If that
            // text is empty, the new row's cell is left unset.
            copies = Vals.GetValue(0).ToString();

            // The new row goes to the end of the table and the new factor to the end of
            // m_FactorArray, so both end up at the same index.
            DataRow drRowData = m_SFDocumnet.DTableLdCmb.NewRow();
            if (copies.Length != 0)
                drRowData["LoadCombination"] = copies;
            m_SFDocumnet.DTableLdCmb.Rows.Add(drRowData);

            m_FactorStruct = new LoadFactorStruct();
            // Copies the five numeric factors from the selected entry and then rebuilds the text
            // from them. For example, "1.2D + L + 1.6R" becomes "1.20D + L + 1.60R" in the stored
            // struct, while the grid row keeps the original text.
            m_FactorStruct.Dead = m_SFDocumnet.m_FactorArray[listLoadCombination.SelectedIndex].Dead;
            m_FactorStruct.Live = m_SFDocumnet.m_FactorArray[listLoadCombination.SelectedIndex].Live;
            m_FactorStruct.Roof = m_SFDocumnet.m_FactorArray[listLoadCombination.SelectedIndex].Roof;
            m_FactorStruct.Seismic = m_SFDocumnet.m_FactorArray[listLoadCombination.SelectedIndex].Seismic;
            m_FactorStruct.Wind = m_SFDocumnet.m_FactorArray[listLoadCombination.SelectedIndex].Wind;
            m_FactorStruct.ComboString = GetEquationFromFactors();
            m_SFDocumnet.m_FactorArray.Add(m_FactorStruct);
        }

        /// <summary>
        /// Writes terms in the fixed order D, L, W, E, R, the same order GetFactorsFromString asks
        /// StripNextFactor for them.
        /// </summary>
        private string GetEquationFromFactors()
        {
            string Equation = "";
            AddToEquation(m_FactorStruct.Dead, 'D', ref Equation);
            AddToEquation(m_FactorStruct.Live, 'L', ref Equation);
            AddToEquation(m_FactorStruct.Wind, 'W', ref Equation);
            AddToEquation(m_FactorStruct.Seismic, 'E', ref Equation);
            AddToEquation(m_FactorStruct.Roof, 'R', ref Equation);

            return Equation;
        }


        /// <summary>
        /// Appends one term to Equation. A zero factor is skipped. A factor of exactly 1 or -1
        /// writes only the letter and its sign. Other values use the two-decimal {0:f} format: a
        /// first term keeps its own minus sign, and later terms are joined by " + " or " - "
        /// followed by the absolute value. Example: Dead 0.9, Live 0 and Wind -1.6 give "0.90D -
        /// 1.60W".
        /// </summary>
        private void AddToEquation(double Value, char Abbrev, ref string Equation)
        {
            string Code;
            if (Equation == "")
            {
                if (Value == 1)
                    Equation = Equation + Abbrev;
                else if (Value == -1)
                {
                    Equation = Equation + "-";
                    Equation = Equation + Abbrev;
                }
                else if (Value != 0)
                {
                    Code = String.Format("{0:f}", Value);
                    Equation = Equation + Code;
                    Equation = Equation + Abbrev;
                }
            }
            else
            {
                if (Value == 1)
                {
                    Equation = Equation + " + ";
                    Equation = Equation + Abbrev;
                }
                else if (Value == -1)
                {
                    Equation = Equation + " - ";
                    Equation = Equation + Abbrev;
                }
                else if (Value > 0)
                {
                    Equation = Equation + " + ";
                    Code = String.Format("{0:f}", Value);
                    Equation = Equation + Code;
                    Equation = Equation + Abbrev;
                }
                else if (Value < 0)
                {
                    Equation = Equation + " - ";
                    Code = String.Format("{0:f}", Math.Abs(Value));
                    Equation = Equation + Code;
                    Equation = Equation + Abbrev;
                }
            }
        }

        private void GetLabelControl()
        {
            System.Windows.Controls.Label lblColDimUnit = this.FindName("lblColDimUnit") as System.Windows.Controls.Label;
            System.Windows.Controls.Label lblCol_offset_unit = this.FindName("lblCol_offset_unit") as System.Windows.Controls.Label;
            System.Windows.Controls.Label lblBot_steel_unit = this.FindName("lblBot_steel_unit") as System.Windows.Controls.Label;
            System.Windows.Controls.Label lblTop_steel_unit = this.FindName("lblTop_steel_unit") as System.Windows.Controls.Label;

            System.Windows.Controls.Label lblFooting_dim_unit = this.FindName("lblFooting_dim_unit") as System.Windows.Controls.Label;
            System.Windows.Controls.Label lblBase_plate_dim_unit = this.FindName("lblBase_plate_dim_unit") as System.Windows.Controls.Label;
            System.Windows.Controls.Label lblMin_thick_unit = this.FindName("lblMin_thick_unit") as System.Windows.Controls.Label;
            System.Windows.Controls.Label lblallw_soil_press_unit = this.FindName("lblallw_soil_press_unit") as System.Windows.Controls.Label;

            System.Windows.Controls.Label lblSoilProp_DenUnit = this.FindName("lblSoilProp_DenUnit") as System.Windows.Controls.Label;
            System.Windows.Controls.Label lblSoilProp_CohUnit = this.FindName("lblSoilProp_CohUnit") as System.Windows.Controls.Label;
            System.Windows.Controls.Label lblSoilProp_PhiUnit = this.FindName("lblSoilProp_PhiUnit") as System.Windows.Controls.Label;
            System.Windows.Controls.Label lblSoilProp_FootinDpthUnit = this.FindName("lblSoilProp_FootinDpthUnit") as System.Windows.Controls.Label;


        }
        private void GetTextBoxControls()
        {
            System.Windows.Controls.TextBox txtColDim_z = this.FindName("txtColDim_z") as System.Windows.Controls.TextBox;
            System.Windows.Controls.TextBox txtColDim_x = this.FindName("txtColDim_x") as System.Windows.Controls.TextBox;
            System.Windows.Controls.TextBox txtCol_offset_z = this.FindName("txtCol_offset_z") as System.Windows.Controls.TextBox;
            System.Windows.Controls.TextBox txtCol_offset_x = this.FindName("txtCol_offset_x") as System.Windows.Controls.TextBox;
            System.Windows.Controls.TextBox txtBot_steel_z = this.FindName("txtBot_steel_z") as System.Windows.Controls.TextBox;
            System.Windows.Controls.TextBox txtBot_steel_x = this.FindName("txtBot_steel_x") as System.Windows.Controls.TextBox;
            System.Windows.Controls.TextBox txtTop_stee_z = this.FindName("txtTop_stee_z") as System.Windows.Controls.TextBox;
            System.Windows.Controls.TextBox txtTop_stee_x = this.FindName("txtTop_stee_x") as System.Windows.Controls.TextBox;

            System.Windows.Controls.TextBox txtFooting_dim_z = this.FindName("txtFooting_dim_z") as System.Windows.Controls.TextBox;
            System.Windows.Controls.TextBox txtFooting_dim_x = this.FindName("txtFooting_dim_x") as System.Windows.Controls.TextBox;
            System.Windows.Controls.TextBox txtBase_plate_dim_z = this.FindName("txtBase_plate_dim_z") as System.Windows.Controls.TextBox;
            System.Windows.Controls.TextBox txtBase_plate_dim_x = this.FindName("txtBase_plate_dim_x") as System.Windows.Controls.TextBox;

            System.Windows.Controls.TextBox txtMin_thick_z = this.FindName("txtMin_thick_z") as System.Windows.Controls.TextBox;
            System.Windows.Controls.TextBox txtallw_soil_press_z = this.FindName("txtallw_soil_press_z") as System.Windows.Controls.TextBox;
            System.Windows.Controls.TextBox txtallw_soil_press_x = this.FindName("txtallw_soil_press_x") as System.Windows.Controls.TextBox;

            System.Windows.Controls.TextBox txtSoilProp_Friction = this.FindName("txtSoilProp_Friction") as System.Windows.Controls.TextBox;
            System.Windows.Controls.TextBox txtSoilProp_Density = this.FindName("txtSoilProp_Density") as System.Windows.Controls.TextBox;
            System.Windows.Controls.TextBox txtSoilProp_Cohesion = this.FindName("txtSoilProp_Cohesion") as System.Windows.Controls.TextBox;
            System.Windows.Controls.TextBox txtSoilProp_PhiAngle = this.FindName("txtSoilProp_PhiAngle") as System.Windows.Controls.TextBox;
            System.Windows.Controls.TextBox txtSoilProp_FootingDpth = this.FindName("txtSoilProp_FootingDpth") as System.Windows.Controls.TextBox;

        }

        private void btnEditLoad_Click_1(object sender, RoutedEventArgs e)
        {

        }

        private void GroupBox_ColumnLoads_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        private void GroupBoxSurLoads_LostFocus(object sender, RoutedEventArgs e)
        {
            // Checks the four surcharge boxes in turn. The first box for which InputKeyValidate
            // does not return -1 takes an empty branch, and nothing is stored. Only when all four
            // pass are the values compared and written.
            if (SpreadFooting.SFD.Validations.InputKeyValidate(m_NegXNegZ) != -1)
            {
            }
            else if (SpreadFooting.SFD.Validations.InputKeyValidate(m_NegXPosZ) != -1)
            {                
            }
            else if (SpreadFooting.SFD.Validations.InputKeyValidate(m_PosXNegZ) != -1)
            {                
            }
            else if (SpreadFooting.SFD.Validations.InputKeyValidate(m_PosXPosZ) != -1)
            {              
            }
            else
            {
                // Any difference from the stored quadrants marks the file modified; an empty box
                // is read as 0.
                if (m_SFDocumnet.m_SLoadsStruct.Quad3 != (m_NegXNegZ.Text.Length != 0 ? Convert.ToDouble(m_NegXNegZ.Text) : 0.0) || m_SFDocumnet.m_SLoadsStruct.Quad4 != (m_NegXPosZ.Text.Length != 0 ? Convert.ToDouble(m_NegXPosZ.Text) : 0.0) || m_SFDocumnet.m_SLoadsStruct.Quad2 != (m_PosXNegZ.Text.Length != 0 ? Convert.ToDouble(m_PosXNegZ.Text) : 0.0) || m_SFDocumnet.m_SLoadsStruct.Quad1 != (m_PosXPosZ.Text.Length != 0 ? Convert.ToDouble(m_PosXPosZ.Text) : 0.0))
                {
                    m_SFDocumnet.m_FileWasModified = true;
                }
                // Box-to-quadrant mapping: +X+Z is Quad1, +X-Z is Quad2, -X-Z is Quad3 and -X+Z is
                // Quad4.
                m_SFDocumnet.m_SLoadsStruct.Quad3 = m_NegXNegZ.Text.Length != 0 ? Convert.ToDouble(m_NegXNegZ.Text) : 0.0;
                m_SFDocumnet.m_SLoadsStruct.Quad4 = m_NegXPosZ.Text.Length != 0 ? Convert.ToDouble(m_NegXPosZ.Text) : 0.0;
                m_SFDocumnet.m_SLoadsStruct.Quad2 = m_PosXNegZ.Text.Length != 0 ? Convert.ToDouble(m_PosXNegZ.Text) : 0.0;
                m_SFDocumnet.m_SLoadsStruct.Quad1 = m_PosXPosZ.Text.Length != 0 ? Convert.ToDouble(m_PosXPosZ.Text) : 0.0;

                // Convert.ToBoolean of a double is false only for zero. SLoadsPresent therefore
                // becomes 0 exactly when all four quadrants are zero, and 1 otherwise.
                if (!Convert.ToBoolean(m_SFDocumnet.m_SLoadsStruct.Quad3) && !Convert.ToBoolean(m_SFDocumnet.m_SLoadsStruct.Quad4) && !Convert.ToBoolean(m_SFDocumnet.m_SLoadsStruct.Quad2) && !Convert.ToBoolean(m_SFDocumnet.m_SLoadsStruct.Quad1))
                    m_SFDocumnet.m_SLoadsStruct.SLoadsPresent = 0;
                else
                    m_SFDocumnet.m_SLoadsStruct.SLoadsPresent = 1;
            }
        }

        private void GroupBox_LoadCombinations_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        private void tiGeo_GotFocus(object sender, RoutedEventArgs e)
        {
            // Fills the geometry and soil boxes and their unit labels from the document. When
            // MinThick times the document's Conv8 is at least 6.0, every geometry box is
            // overwritten from m_FDataStruct. Otherwise the boxes keep their text and only empty
            // ones get "0", since v_FunitCnvt is still 0.0 on that path.
            double v_FunitCnvt = 0.0;
            if ((this.m_SFDocumnet.m_FDataStruct.MinThick * this.m_SFDocumnet.Conv8) >= 6.0)
            {
                v_FunitCnvt = this.m_SFDocumnet.m_FDataStruct.BotSteelOffsetX;
                // Zero is written as 0.0.ToString(), a plain "0", rather than through
                // DisplayFormatDoubleValue.
                this.m_BottomX.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
                v_FunitCnvt = this.m_SFDocumnet.m_FDataStruct.BotSteelOffsetZ;
                this.m_BottomZ.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
                v_FunitCnvt = this.m_SFDocumnet.m_FDataStruct.FlexuralSoil;
                this.m_AllowF.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
                v_FunitCnvt = this.m_SFDocumnet.m_FDataStruct.VerticalSoil;
                this.m_AllowV.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
                v_FunitCnvt = this.m_SFDocumnet.m_FDataStruct.MinThick;
                this.m_MinThick.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
                v_FunitCnvt = this.m_SFDocumnet.m_FDataStruct.BasePlateDimX;
                this.m_BaseX.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
                v_FunitCnvt = this.m_SFDocumnet.m_FDataStruct.BasePlateDimZ;
                this.m_BaseZ.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
                v_FunitCnvt = this.m_SFDocumnet.m_FDataStruct.ColDimsX;
                this.m_ColDimX.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
                v_FunitCnvt = this.m_SFDocumnet.m_FDataStruct.ColDimsZ;
                this.m_ColDimZ.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
                v_FunitCnvt = this.m_SFDocumnet.m_FDataStruct.ColumnOffsetX;
                this.m_ColOffX.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
                v_FunitCnvt = this.m_SFDocumnet.m_FDataStruct.ColumnOffsetZ;
                this.m_ColOffZ.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
                v_FunitCnvt = this.m_SFDocumnet.m_FDataStruct.FootingDimX;
                this.m_FootingX.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
                v_FunitCnvt = this.m_SFDocumnet.m_FDataStruct.FootingDimZ;
                this.m_FootingZ.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
                v_FunitCnvt = this.m_SFDocumnet.m_FDataStruct.TopSteelOffsetX;
                this.m_TopX.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
                v_FunitCnvt = this.m_SFDocumnet.m_FDataStruct.TopSteelOffsetZ;
                this.m_TopZ.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
                // Pressure boxes show force over load length squared. Plate size, steel offsets,
                // column size and minimum thickness use the thickness length unit. Column offset
                // and footing size use the load length unit.
                this.m_AllowPressureUnits.Content = (string.Format("{0} / {1}^2", this.m_SFDocumnet.GetUnitAbbreviationForce(this.m_SFDocumnet.m_UnitStruct.LoadsForce), this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.LoadsLength)));
                this.m_BasePlateUnits.Content = (string.Format("{0}", this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.ThicknessLength)));
                this.m_BotSteelUnits.Content = (string.Format("{0}", this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.ThicknessLength)));
                this.m_ColDimUnits.Content = (string.Format("{0}", this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.ThicknessLength)));
                this.m_ColOffUnits.Content = (string.Format("{0}", this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.LoadsLength)));
                this.m_FootingDimUnits.Content = (string.Format("{0}", this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.LoadsLength)));
                this.m_MinThickUnits.Content = (string.Format("{0}", this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.ThicknessLength)));
                this.m_TopSteelUnits.Content = (string.Format("{0}", this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.ThicknessLength)));
            }
            else
            {
                this.m_BottomX.Text = ((this.m_BottomX.Text.Length == 0) ? v_FunitCnvt.ToString() : this.m_BottomX.Text.ToString());
                this.m_BottomZ.Text = ((this.m_BottomZ.Text.Length == 0) ? v_FunitCnvt.ToString() : this.m_BottomZ.Text.ToString());
                this.m_AllowF.Text = ((this.m_AllowF.Text.Length == 0) ? v_FunitCnvt.ToString() : this.m_AllowF.Text.ToString());
                this.m_AllowV.Text = ((this.m_AllowV.Text.Length == 0) ? v_FunitCnvt.ToString() : this.m_AllowV.Text.ToString());
                this.m_MinThick.Text = ((this.m_MinThick.Text.Length == 0) ? v_FunitCnvt.ToString() : this.m_MinThick.Text.ToString());
                this.m_BaseX.Text = ((this.m_BaseX.Text.Length == 0) ? v_FunitCnvt.ToString() : this.m_BaseX.Text.ToString());
                this.m_BaseZ.Text = ((this.m_BaseZ.Text.Length == 0) ? v_FunitCnvt.ToString() : this.m_BaseZ.Text.ToString());
                this.m_ColDimX.Text = ((this.m_ColDimX.Text.Length == 0) ? v_FunitCnvt.ToString() : this.m_ColDimX.Text.ToString());
                this.m_ColDimZ.Text = ((this.m_ColDimZ.Text.Length == 0) ? v_FunitCnvt.ToString() : this.m_ColDimZ.Text.ToString());
                this.m_ColOffX.Text = ((this.m_ColOffX.Text.Length == 0) ? v_FunitCnvt.ToString() : this.m_ColOffX.Text.ToString());
                this.m_ColOffZ.Text = ((this.m_ColOffZ.Text.Length == 0) ? v_FunitCnvt.ToString() : this.m_ColOffZ.Text.ToString());
                this.m_FootingX.Text = ((this.m_FootingX.Text.Length == 0) ? v_FunitCnvt.ToString() : this.m_FootingX.Text.ToString());
                this.m_FootingZ.Text = ((this.m_FootingZ.Text.Length == 0) ? v_FunitCnvt.ToString() : this.m_FootingZ.Text.ToString());
                this.m_TopX.Text = ((this.m_TopX.Text.Length == 0) ? v_FunitCnvt.ToString() : this.m_TopX.Text.ToString());
                this.m_TopZ.Text = ((this.m_TopZ.Text.Length == 0) ? v_FunitCnvt.ToString() : this.m_TopZ.Text.ToString());
                this.m_AllowPressureUnits.Content = (string.Format("{0} / {1}^2", this.m_SFDocumnet.GetUnitAbbreviationForce(this.m_SFDocumnet.m_UnitStruct.LoadsForce), this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.LoadsLength)));
                this.m_BasePlateUnits.Content = (string.Format("{0}", this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.ThicknessLength)));
                this.m_BotSteelUnits.Content = (string.Format("{0}", this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.ThicknessLength)));
                this.m_ColDimUnits.Content = (string.Format("{0}", this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.ThicknessLength)));
                this.m_ColOffUnits.Content = (string.Format("{0}", this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.LoadsLength)));
                this.m_FootingDimUnits.Content = (string.Format("{0}", this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.LoadsLength)));
                this.m_MinThickUnits.Content = (string.Format("{0}", this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.ThicknessLength)));
                this.m_TopSteelUnits.Content = (string.Format("{0}", this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.ThicknessLength)));
            }
            // Soil values are copied from the document on both paths, so the soil boxes always
            // show stored values after this handler runs.
            v_FunitCnvt = this.m_SFDocumnet.m_SoilPStruct.SoilFriction;
            this.m_SoilFriction.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
            v_FunitCnvt = this.m_SFDocumnet.m_SoilPStruct.SoilDensity;
            this.m_SoilDensity.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
            v_FunitCnvt = this.m_SFDocumnet.m_SoilPStruct.SoilCohesion;
            this.m_SoilCohesion.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
            v_FunitCnvt = this.m_SFDocumnet.m_SoilPStruct.PhiAngle;
            this.m_PhiAngle.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
            v_FunitCnvt = this.m_SFDocumnet.m_SoilPStruct.FootingDepth;
            this.m_FootingDepth.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
            this.m_CohesionUnits.Content = (string.Format("{0} / {1}^2", this.m_SFDocumnet.GetUnitAbbreviationForce(this.m_SFDocumnet.m_UnitStruct.DensityForce), this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.DensityLength)));
            this.m_DensityUnits.Content = (string.Format("{0} / {1}^3", this.m_SFDocumnet.GetUnitAbbreviationForce(this.m_SFDocumnet.m_UnitStruct.DensityForce), this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.DensityLength)));
            this.m_PhiAngleUnits.Content = (string.Format("{0}", this.m_SFDocumnet.GetUnitAbbreviationAngle(this.m_SFDocumnet.m_UnitStruct.PhiAngle)));
            this.m_FootingDepthUnits.Content = (string.Format("{0}", this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.LoadsLength)));
            // Records that the geometry tab has been filled at least once.
            this.m_SFDocumnet.geometryTabFlag = true;
        }

        private void tiGeo_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        private void GroupBoxFootingGeometry_LostFocus(object sender, RoutedEventArgs e)
        {
            bool modified = false;
            // Checks the fifteen geometry boxes in order. The first that fails InputKeyValidate
            // ends the chain with nothing stored; a failing bottom-steel X also moves focus back
            // to the geometry tab.
            if (SpreadFooting.SFD.Validations.InputKeyValidate(m_BottomX) != -1)
            {
                tiGeo.Focus();
            }
            else if (SpreadFooting.SFD.Validations.InputKeyValidate(m_BottomZ) != -1)
            {
            }
            else if (SpreadFooting.SFD.Validations.InputKeyValidate(m_AllowF) != -1)
            {
            }
            else if (SpreadFooting.SFD.Validations.InputKeyValidate(m_AllowV) != -1)
            {
            }
            else if (SpreadFooting.SFD.Validations.InputKeyValidate(m_MinThick) != -1)
            {
            }
            else if (SpreadFooting.SFD.Validations.InputKeyValidate(m_BaseX) != -1)
            {
            }
            else if (SpreadFooting.SFD.Validations.InputKeyValidate(m_BaseZ) != -1)
            {
            }
            else if (SpreadFooting.SFD.Validations.InputKeyValidate(m_ColDimX) != -1)
            {
            }
            else if (SpreadFooting.SFD.Validations.InputKeyValidate(m_ColDimZ) != -1)
            {
            }
            else if (SpreadFooting.SFD.Validations.InputKeyValidate(m_ColOffX) != -1)
            {
            }
            else if (SpreadFooting.SFD.Validations.InputKeyValidate(m_ColOffZ) != -1)
            {
            }
            else if (SpreadFooting.SFD.Validations.InputKeyValidate(m_FootingX) != -1)
            {
            }
            else if (SpreadFooting.SFD.Validations.InputKeyValidate(m_FootingZ) != -1)
            {
            }
            else if (SpreadFooting.SFD.Validations.InputKeyValidate(m_TopX) != -1)
            {
            }
            else if (SpreadFooting.SFD.Validations.InputKeyValidate(m_TopZ) != -1)
            {
            }
            else
            {
                // Any difference from the stored geometry marks the file modified and sets the
                // local flag; an empty box is read as 0.
                if (m_SFDocumnet.m_FDataStruct.BotSteelOffsetX != (m_BottomX.Text.Length != 0 ? Convert.ToDouble(m_BottomX.Text) : 0.0) || m_SFDocumnet.m_FDataStruct.BotSteelOffsetZ != (m_BottomZ.Text.Length != 0 ? Convert.ToDouble(m_BottomZ.Text) : 0.0) || m_SFDocumnet.m_FDataStruct.FlexuralSoil != (m_AllowF.Text.Length != 0 ? Convert.ToDouble(m_AllowF.Text) : 0.0) || m_SFDocumnet.m_FDataStruct.VerticalSoil != (m_AllowV.Text.Length != 0 ? Convert.ToDouble(m_AllowV.Text) : 0.0) || m_SFDocumnet.m_FDataStruct.MinThick != (m_MinThick.Text.Length != 0 ? Convert.ToDouble(m_MinThick.Text) : 0.0) || m_SFDocumnet.m_FDataStruct.BasePlateDimX != (m_BaseX.Text.Length != 0 ? Convert.ToDouble(m_BaseX.Text) : 0.0) || m_SFDocumnet.m_FDataStruct.BasePlateDimZ != (m_BaseZ.Text.Length != 0 ? Convert.ToDouble(m_BaseZ.Text) : 0.0) || m_SFDocumnet.m_FDataStruct.ColDimsX != (m_ColDimX.Text.Length != 0 ? Convert.ToDouble(m_ColDimX.Text) : 0.0) || m_SFDocumnet.m_FDataStruct.ColDimsZ != (m_ColDimZ.Text.Length != 0 ? Convert.ToDouble(m_ColDimZ.Text) : 0.0) || m_SFDocumnet.m_FDataStruct.ColumnOffsetX != (m_ColOffX.Text.Length != 0 ? Convert.ToDouble(m_ColOffX.Text) : 0.0) || m_SFDocumnet.m_FDataStruct.ColumnOffsetZ != (m_ColOffZ.Text.Length != 0 ? Convert.ToDouble(m_ColOffZ.Text) : 0.0) || m_SFDocumnet.m_FDataStruct.FootingDimX != (m_FootingX.Text.Length != 0 ? Convert.ToDouble(m_FootingX.Text) : 0.0) || m_SFDocumnet.m_FDataStruct.FootingDimZ != (m_FootingZ.Text.Length != 0 ? Convert.ToDouble(m_FootingZ.Text) : 0.0) || m_SFDocumnet.m_FDataStruct.TopSteelOffsetX != (m_TopX.Text.Length != 0 ? Convert.ToDouble(m_TopX.Text) : 0.0) || m_SFDocumnet.m_FDataStruct.TopSteelOffsetZ != (m_TopZ.Text.Length != 0 ? Convert.ToDouble(m_TopZ.Text) : 0.0))
                {
                    m_SFDocumnet.m_FileWasModified = true;
                    modified = true;
                }
                // ModifiedThickness is cleared here and set again by GetThicknessInfo only when
                // something changed; that call also refreshes ConvFactor from the current
                // thickness unit.
                ModifiedThickness = false;
                if (modified == true)
                {
                    GetThicknessInfo();
                }

                // Values are stored only when ConvFactor*(MinThick+0.01) exceeds 6. With inches, 6
                // passes as 6.01. With millimetres, 150 fails at 5.906 and 153 passes at 6.024.
                // With feet, 0.5 passes at 6.12. An empty box reads as 0 and fails. When nothing
                // changed, ConvFactor can still be 0 and nothing is stored, but the boxes then
                // already equal the document.
                if (this.ConvFactor * (m_MinThick.Text.Length != 0 ? Convert.ToDouble(m_MinThick.Text) + .01 : 0.0) > 6.0)
                {
                    m_SFDocumnet.m_FDataStruct.ColDimsX = m_ColDimX.Text.Length != 0 ? Convert.ToDouble(m_ColDimX.Text) : 0.0;
                    m_SFDocumnet.m_FDataStruct.ColDimsZ = m_ColDimZ.Text.Length != 0 ? Convert.ToDouble(m_ColDimZ.Text) : 0.0;
                    m_SFDocumnet.m_FDataStruct.BotSteelOffsetX = m_BottomX.Text.Length != 0 ? Convert.ToDouble(m_BottomX.Text) : 0.0;
                    m_SFDocumnet.m_FDataStruct.BotSteelOffsetZ = m_BottomZ.Text.Length != 0 ? Convert.ToDouble(m_BottomZ.Text) : 0.0;
                    m_SFDocumnet.m_FDataStruct.FlexuralSoil = m_AllowF.Text.Length != 0 ? Convert.ToDouble(m_AllowF.Text) : 0.0;
                    m_SFDocumnet.m_FDataStruct.VerticalSoil = m_AllowV.Text.Length != 0 ? Convert.ToDouble(m_AllowV.Text) : 0.0;
                    m_SFDocumnet.m_FDataStruct.MinThick = m_MinThick.Text.Length != 0 ? Convert.ToDouble(m_MinThick.Text) : 0.0;
                    m_SFDocumnet.m_FDataStruct.BasePlateDimX = m_BaseX.Text.Length != 0 ? Convert.ToDouble(m_BaseX.Text) : 0.0;
                    m_SFDocumnet.m_FDataStruct.BasePlateDimZ = m_BaseZ.Text.Length != 0 ? Convert.ToDouble(m_BaseZ.Text) : 0.0;
                    m_SFDocumnet.m_FDataStruct.ColumnOffsetX = m_ColOffX.Text.Length != 0 ? Convert.ToDouble(m_ColOffX.Text) : 0.0;
                    m_SFDocumnet.m_FDataStruct.ColumnOffsetZ = m_ColOffZ.Text.Length != 0 ? Convert.ToDouble(m_ColOffZ.Text) : 0.0;
                    m_SFDocumnet.m_FDataStruct.FootingDimX = m_FootingX.Text.Length != 0 ? Convert.ToDouble(m_FootingX.Text) : 0.0;
                    m_SFDocumnet.m_FDataStruct.FootingDimZ = m_FootingZ.Text.Length != 0 ? Convert.ToDouble(m_FootingZ.Text) : 0.0;
                    m_SFDocumnet.m_FDataStruct.TopSteelOffsetX = m_TopX.Text.Length != 0 ? Convert.ToDouble(m_TopX.Text) : 0.0;
                    m_SFDocumnet.m_FDataStruct.TopSteelOffsetZ = m_TopZ.Text.Length != 0 ? Convert.ToDouble(m_TopZ.Text) : 0.0;
                }
            }
        }

        private void GroupBox_SoilProperties_LostFocus(object sender, RoutedEventArgs e)
        {
            // Same validate, compare and store pattern for the five soil boxes. There is no
            // thickness gate here, and empty boxes are stored as 0.
            if (SpreadFooting.SFD.Validations.InputKeyValidate(m_SoilFriction) != -1)
            {
            }
            else if (SpreadFooting.SFD.Validations.InputKeyValidate(m_SoilDensity) != -1)
            {
            }
            else if (SpreadFooting.SFD.Validations.InputKeyValidate(m_SoilCohesion) != -1)
            {
            }
            else if (SpreadFooting.SFD.Validations.InputKeyValidate(m_PhiAngle) != -1)
            {
            }
            else if (SpreadFooting.SFD.Validations.InputKeyValidate(m_FootingDepth) != -1)
            {
            }
            else
            {
                if (m_SFDocumnet.m_SoilPStruct.SoilFriction != (m_SoilFriction.Text.Length != 0 ? Convert.ToDouble(m_SoilFriction.Text) : 0.0) || m_SFDocumnet.m_SoilPStruct.SoilDensity != (m_SoilDensity.Text.Length != 0 ? Convert.ToDouble(m_SoilDensity.Text) : 0.0) || m_SFDocumnet.m_SoilPStruct.SoilCohesion != (m_SoilCohesion.Text.Length != 0 ? Convert.ToDouble(m_SoilCohesion.Text) : 0.0) || m_SFDocumnet.m_SoilPStruct.PhiAngle != (m_PhiAngle.Text.Length != 0 ? Convert.ToDouble(m_PhiAngle.Text) : 0.0) || m_SFDocumnet.m_SoilPStruct.FootingDepth != (m_FootingDepth.Text.Length != 0 ? Convert.ToDouble(m_FootingDepth.Text) : 0.0))
                {
                    m_SFDocumnet.m_FileWasModified = true;
                }
                m_SFDocumnet.m_SoilPStruct.SoilFriction = m_SoilFriction.Text.Length != 0 ? Convert.ToDouble(m_SoilFriction.Text) : 0.0;
                m_SFDocumnet.m_SoilPStruct.SoilDensity = m_SoilDensity.Text.Length != 0 ? Convert.ToDouble(m_SoilDensity.Text) : 0.0;
                m_SFDocumnet.m_SoilPStruct.SoilCohesion = m_SoilCohesion.Text.Length != 0 ? Convert.ToDouble(m_SoilCohesion.Text) : 0.0;
                m_SFDocumnet.m_SoilPStruct.PhiAngle = m_PhiAngle.Text.Length != 0 ? Convert.ToDouble(m_PhiAngle.Text) : 0.0;
                m_SFDocumnet.m_SoilPStruct.FootingDepth = m_FootingDepth.Text.Length != 0 ? Convert.ToDouble(m_FootingDepth.Text) : 0.0;
            }
        }

        /// <summary>
        /// Maps the ThicknessLength index to inches per unit and a label: 0 inch (1), 1 foot (12),
        /// 2 millimetre (0.03937), 3 centimetre (0.3937), 4 metre (39.37). Any other index leaves
        /// ConvFactor and ConvText unchanged but still sets ModifiedThickness, so later checks use
        /// the previous factor, which may be 0.
        /// </summary>
        private void GetThicknessInfo()
        {
            ModifiedThickness = true;
            switch (m_SFDocumnet.m_UnitStruct.ThicknessLength)
            {
                case 0:
                    ConvFactor = 1.0;
                    ConvText = "In";
                    break;
                case 1:
                    ConvFactor = 12.0;
                    ConvText = "Ft";
                    break;
                case 2:
                    ConvFactor = 0.03937;
                    ConvText = "mm";
                    break;
                case 3:
                    ConvFactor = 0.3937;
                    ConvText = "cm";
                    break;
                case 4:
                    ConvFactor = 39.37;
                    ConvText = "M";
                    break;
            }
        }

        private void m_MinThick_LostFocus(object sender, RoutedEventArgs e)
        {

        }

        private void GrpBox_MatProp_LostFocus(object sender, RoutedEventArgs e)
        {
            // Same validation chain for material strengths and concrete density. The change test
            // reads an empty box as 0, but the store step skips empty boxes. Clearing a box can
            // therefore mark the file modified while the stored value stays as it was.
            if (SpreadFooting.SFD.Validations.InputKeyValidate(m_SteelYield) != -1)
            {
            }
            else if (SpreadFooting.SFD.Validations.InputKeyValidate(m_ConcreteStrength) != -1)
            {
            }
            else if (SpreadFooting.SFD.Validations.InputKeyValidate(m_ConcreteDensity) != -1)
            {
            }
            else if (SpreadFooting.SFD.Validations.InputKeyValidate(m_Column) != -1)
            {
            }
            else
            {
                if (m_SFDocumnet.m_MPropStruct.SteelFy != (m_SteelYield.Text.Length != 0 ? Convert.ToDouble(m_SteelYield.Text) : 0.0) || m_SFDocumnet.m_MPropStruct.ConcreteFc != (m_ConcreteStrength.Text.Length != 0 ? Convert.ToDouble(m_ConcreteStrength.Text) : 0.0) || m_SFDocumnet.m_MPropStruct.Density != (m_ConcreteDensity.Text.Length != 0 ? Convert.ToDouble(m_ConcreteDensity.Text) : 0.0) || m_SFDocumnet.m_MPropStruct.ColumnFc != (m_Column.Text.Length != 0 ? Convert.ToDouble(m_Column.Text) : 0.0))
                {
                    m_SFDocumnet.m_FileWasModified = true;
                }
                if (m_SteelYield.Text.Length != 0)
                {
                    m_SFDocumnet.m_MPropStruct.SteelFy = Convert.ToDouble(m_SteelYield.Text);
                }
                if (m_ConcreteStrength.Text.Length != 0)
                {
                    m_SFDocumnet.m_MPropStruct.ConcreteFc = Convert.ToDouble(m_ConcreteStrength.Text);
                }
                if (m_ConcreteDensity.Text.Length != 0)
                {
                    m_SFDocumnet.m_MPropStruct.Density = Convert.ToDouble(m_ConcreteDensity.Text);
                }
                if (m_Column.Text.Length != 0)
                {
                    m_SFDocumnet.m_MPropStruct.ColumnFc = Convert.ToDouble(m_Column.Text);
                }
            }
        }

        private void GrpBox_SafetyFacs_LostFocus(object sender, RoutedEventArgs e)
        {            
            // Same pattern for the uplift, overturning and sliding safety factors; empty boxes are
            // likewise compared as 0 and left unstored.
            if (SpreadFooting.SFD.Validations.InputKeyValidate(m_SFUplift) != -1)
            {
            }
            else if (SpreadFooting.SFD.Validations.InputKeyValidate(m_SFOverturn) != -1)
            {
            }
            else if (SpreadFooting.SFD.Validations.InputKeyValidate(m_SFSliding) != -1)
            {
            }
            else
            {
                if (m_SFDocumnet.m_DesignStruct.FOSUplift != (m_SFUplift.Text.Length != 0 ? Convert.ToDouble(m_SFUplift.Text) : 0.0) || m_SFDocumnet.m_DesignStruct.FOSOverturning != (m_SFOverturn.Text.Length != 0 ? Convert.ToDouble(m_SFOverturn.Text) : 0.0) || m_SFDocumnet.m_DesignStruct.FOSSliding != (m_SFSliding.Text.Length != 0 ? Convert.ToDouble(m_SFSliding.Text) : 0.0))
                {
                    m_SFDocumnet.m_FileWasModified = true;
                }
                if (m_SFUplift.Text.Length != 0)
                {
                    m_SFDocumnet.m_DesignStruct.FOSUplift = Convert.ToDouble(m_SFUplift.Text);
                }
                if (m_SFOverturn.Text.Length != 0)
                {
                    m_SFDocumnet.m_DesignStruct.FOSOverturning = Convert.ToDouble(m_SFOverturn.Text);
                }
                if (m_SFSliding.Text.Length != 0)
                {
                    m_SFDocumnet.m_DesignStruct.FOSSliding = Convert.ToDouble(m_SFSliding.Text);
                }
            }
        }

        private void Grid_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        private void tiLoad_GotFocus(object sender, RoutedEventArgs e)
        {
            // Refreshes the four surcharge boxes from the document with the same quadrant mapping
            // as GroupBoxSurLoads_LostFocus. The pressure unit, force over load length squared,
            // goes into the group box header.
            double v_FunitCnvt = 0.0;

            v_FunitCnvt = m_SFDocumnet.m_SLoadsStruct.Quad3;
            this.m_NegXNegZ.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
            v_FunitCnvt = m_SFDocumnet.m_SLoadsStruct.Quad4;
            this.m_NegXPosZ.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
            v_FunitCnvt = m_SFDocumnet.m_SLoadsStruct.Quad2;
            this.m_PosXNegZ.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
            v_FunitCnvt = m_SFDocumnet.m_SLoadsStruct.Quad1;
            this.m_PosXPosZ.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
            string v_StringFormat = string.Format("{0} / {1}^2", this.m_SFDocumnet.GetUnitAbbreviationForce(this.m_SFDocumnet.m_UnitStruct.LoadsForce), this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.LoadsLength));
            SurChLoads.Header = "Surcharge Loads:  " + v_StringFormat;
        }

        private void tiDes_GotFocus(object sender, RoutedEventArgs e)
        {
            // Refreshes the material and safety-factor boxes. Strength labels use yield-stress
            // force over length squared, and the density label uses density force over length
            // cubed.
            double v_FunitCnvt = 0.0;

            v_FunitCnvt = m_SFDocumnet.m_MPropStruct.ColumnFc;
            this.m_Column.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
            v_FunitCnvt = m_SFDocumnet.m_MPropStruct.Density;
            this.m_ConcreteDensity.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
            v_FunitCnvt = m_SFDocumnet.m_MPropStruct.ConcreteFc;
            this.m_ConcreteStrength.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
            v_FunitCnvt = m_SFDocumnet.m_MPropStruct.SteelFy;
            this.m_SteelYield.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
            this.m_ColumnUnits.Content = (string.Format("{0} / {1}^2", this.m_SFDocumnet.GetUnitAbbreviationForce(this.m_SFDocumnet.m_UnitStruct.YieldStressForce), this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.YieldStressLength)));
            this.m_ConcreteDensityUnits.Content = (string.Format("{0} / {1}^3", this.m_SFDocumnet.GetUnitAbbreviationForce(this.m_SFDocumnet.m_UnitStruct.DensityForce), this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.DensityLength)));
            this.m_ConcreteStrengthUnits.Content = (string.Format("{0} / {1}^2", this.m_SFDocumnet.GetUnitAbbreviationForce(this.m_SFDocumnet.m_UnitStruct.YieldStressForce), this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.YieldStressLength)));
            this.m_SteelUnits.Content = (string.Format("{0} / {1}^2", this.m_SFDocumnet.GetUnitAbbreviationForce(this.m_SFDocumnet.m_UnitStruct.YieldStressForce), this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.YieldStressLength)));

            v_FunitCnvt = m_SFDocumnet.m_DesignStruct.FOSUplift;
            this.m_SFUplift.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
            v_FunitCnvt = m_SFDocumnet.m_DesignStruct.FOSOverturning;
            this.m_SFOverturn.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
            v_FunitCnvt = m_SFDocumnet.m_DesignStruct.FOSSliding;
            this.m_SFSliding.Text = (v_FunitCnvt == 0.0 ? 0.0.ToString() : SpreadFooting.SFD.Validations.DisplayFormatDoubleValue(v_FunitCnvt));
        }

        /// <summary>
        /// Chooses the bitmap Graphicspanel_Paint draws: 0 for the geometry view and 1 for the
        /// loads view. Any other value draws nothing.
        /// </summary>
        private int viewFlag = 0;

        private void tiFile_Loaded(object sender, RoutedEventArgs e)
        {
            // Resets the drawing to the geometry view when the file tab loads.
            viewFlag = 0;
        }

        private void Button_DimensionControl_Click(object sender, RoutedEventArgs e)
        {
            // Opens the design parameters dialog modally, owned by the main window.
            DesignParameters designpara = new DesignParameters();
            designpara.Owner = Application.Current.MainWindow;
            designpara.ShowDialog();
        }

        private void Button_Solve_Click(object sender, RoutedEventArgs e)
        {
            // Solver data is read through SFDocument.Instance. The project paths further down use
            // the m_SFDocumnet field, which the constructor, New and Open also take from Instance.
            SFDocument doc = SFDocument.Instance;
            FootingDLL sfsolution = new FootingDLL();
            string[] Units = new string[10];

            // Unit abbreviations fill the slots in this order: 0-1 load length and force, 2-3
            // yield-stress length and force, 4-5 density length and force, 6 thickness length, 7
            // phi angle, 8-9 stress length and force.
            Units[0] = doc.GetUnitAbbreviationLength(doc.m_UnitStruct.LoadsLength);
            Units[1] = doc.GetUnitAbbreviationForce(doc.m_UnitStruct.LoadsForce);
            Units[2] = doc.GetUnitAbbreviationLength(doc.m_UnitStruct.YieldStressLength);
            Units[3] = doc.GetUnitAbbreviationForce(doc.m_UnitStruct.YieldStressForce);
            Units[4] = doc.GetUnitAbbreviationLength(doc.m_UnitStruct.DensityLength);
            Units[5] = doc.GetUnitAbbreviationForce(doc.m_UnitStruct.DensityForce);
            Units[6] = doc.GetUnitAbbreviationLength(doc.m_UnitStruct.ThicknessLength);
            Units[7] = doc.GetUnitAbbreviationAngle(doc.m_UnitStruct.PhiAngle);
            Units[8] = doc.GetUnitAbbreviationLength(doc.m_UnitStruct.StressesLength);
            Units[9] = doc.GetUnitAbbreviationForce(doc.m_UnitStruct.StressesForce);
            sfsolution.SetUnits(Units);

            // Copies the fifteen geometry values into the solver's struct. sba takes VerticalSoil,
            // sbm takes FlexuralSoil and mindpth takes MinThick.
            dimensions dim = new dimensions();
            dim.colx = doc.m_FDataStruct.ColDimsX;
            dim.colz = doc.m_FDataStruct.ColDimsZ;
            dim.colofx = doc.m_FDataStruct.ColumnOffsetX;
            dim.colofz = doc.m_FDataStruct.ColumnOffsetZ;
            dim.bofstlx = doc.m_FDataStruct.BotSteelOffsetX;
            dim.bofstlz = doc.m_FDataStruct.BotSteelOffsetZ;
            dim.tofstlx = doc.m_FDataStruct.TopSteelOffsetX;
            dim.tofstlz = doc.m_FDataStruct.TopSteelOffsetZ;
            dim.ftgx = doc.m_FDataStruct.FootingDimX;
            dim.ftgz = doc.m_FDataStruct.FootingDimZ;
            dim.basx = doc.m_FDataStruct.BasePlateDimX;
            dim.basz = doc.m_FDataStruct.BasePlateDimZ;
            dim.sba = doc.m_FDataStruct.VerticalSoil;
            dim.sbm = doc.m_FDataStruct.FlexuralSoil;
            dim.mindpth = doc.m_FDataStruct.MinThick;
            sfsolution.SetFootingData(dim);

            // Material strengths, min/max dimension and ratio limits, design increments, safety
            // factors and soil properties all go into one defaults struct; barfile is fixed to
            // BARS.
            defaults def = new defaults();
            def.fy = doc.m_MPropStruct.SteelFy;
            def.fc = doc.m_MPropStruct.ConcreteFc;
            def.wt_den = doc.m_MPropStruct.Density;
            def.colfc = doc.m_MPropStruct.ColumnFc;

            def.xmin = doc.m_MaxMinStruct.MinDimX;
            def.zmin = doc.m_MaxMinStruct.MinDimZ;
            def.xmax = doc.m_MaxMinStruct.MaxDimX;
            def.zmax = doc.m_MaxMinStruct.MaxDimZ;
            def.minratx = doc.m_MaxMinStruct.MinRatioX;
            def.minratz = doc.m_MaxMinStruct.MinRatioZ;
            def.maxratx = doc.m_MaxMinStruct.MaxRatioX;
            def.maxratz = doc.m_MaxMinStruct.MaxRatioZ;

            def.lenginc = doc.m_DesignIncrementStruct.IncrementL;
            def.depthinc = doc.m_DesignIncrementStruct.IncrementT;
            def.ldkey = doc.m_DesignIncrementStruct.IncrementK;
            def.uplftfos = doc.m_DesignStruct.FOSUplift;
            def.overfos = doc.m_DesignStruct.FOSOverturning;
            def.slidefos = doc.m_DesignStruct.FOSSliding;
            def.hsoilfr = doc.m_SoilPStruct.SoilFriction;
            def.sl_den = doc.m_SoilPStruct.SoilDensity;
            def.sl_cohn = doc.m_SoilPStruct.SoilCohesion;
            def.ftgcovr = doc.m_SoilPStruct.FootingDepth;
            def.sl_frang = doc.m_SoilPStruct.PhiAngle;
            def.barfile = "BARS";

            sfsolution.SetDesignCriteria(def);

            List<string> factors = new List<string>();
            int i;

            // Only the combination strings are passed; the numeric factors held in m_FactorArray
            // are not sent to the solver.
            for (i = 0; i < doc.m_FactorArray.Count; i++)
            {
                factors.Add(doc.m_FactorArray[i].ComboString);
            }
            sfsolution.SetCombinations(factors);

            sfsolution.SetLoads(doc.m_LoadsArray, doc.m_SLoadsStruct);
            sfsolution.SetJobInfoGroup(doc.m_JobStruct);

            int Numberofcombos = doc.m_FactorArray.Count;
            // The evaluation flag is read from SFDocument and passed straight to prf_dsgn.
            bool evaluationExpired = SFDocument.m_bExecutingInEvalTimePeriodAndNotAuthorized;

            // With no combinations, the solver is disposed without running and the user sees an
            // error.
            if (Numberofcombos == 0)
            {
                ErrorMessage v_Message = new ErrorMessage("No load combinations were entered.");                
                v_Message.Owner = Application.Current.MainWindow;
                v_Message.Title = "Error";
                v_Message.ShowDialog();
                v_Message = null;
                sfsolution.Dispose();
            }
            else
            {

                string SFDPath;
                string SFDOPath;
                string dataDir;

                // Both paths are built identically from the project folder, a backslash and the
                // project name.
                SFDPath = m_SFDocumnet.m_ProjectFilePath + "\\" + m_SFDocumnet.m_ProjectFileName;
                SFDOPath = m_SFDocumnet.m_ProjectFilePath + "\\" + m_SFDocumnet.m_ProjectFileName;
                dataDir = System.Windows.Forms.Application.StartupPath;

                // bars.dat must be in the startup folder, which is also passed as the data
                // directory; without it the solver is disposed and not run.
                string filePath = dataDir + "\\" + "bars.dat";
                if (!File.Exists(filePath))
                {
                    ErrorMessage v_Message = new ErrorMessage("\"bars.dat\" doesn't exist.");                    
                    v_Message.Owner = Application.Current.MainWindow;
                    v_Message.Title = "Error";
                    v_Message.ShowDialog();
                    v_Message = null;
                    sfsolution.Dispose();
                    return;
                }

                try
                {
                    string ErrorMsgText = "";
                    // prf_dsgn reports problems through ErrorMsgText; a non-empty string is shown
                    // and ends the method. An exception from the run is caught, and the solver is
                    // disposed without any message.
                    sfsolution.prf_dsgn(SFDPath, SFDOPath, dataDir, Numberofcombos, ref ErrorMsgText, evaluationExpired);
                    if (ErrorMsgText != "")
                    {
                        ErrorMessage v_Message = new ErrorMessage(ErrorMsgText);
                        v_Message.Owner = Application.Current.MainWindow;
                        v_Message.Title = "Error";
                        v_Message.ShowDialog();
                        v_Message = null;
                        sfsolution.Dispose();
                        return;
                    }
                    sfsolution.Dispose();
                    sfsolution = null;
                }
                catch (Exception)
                {
                    sfsolution.Dispose();
                    sfsolution = null;
                }
            }
        }

        private int SaveFileBeforeOpen()
        {
            string message;
            // Asks whether to save, naming the project file unless the document is still New, and
            // returns the raw button code from DisplayMessage. Callers treat 1 as save and 3 as
            // cancel.
            if (string.Compare(m_SFDocumnet.nameFile,"New",true) == 0)
                message = string.Format("Do you want to save the changes made in the new Project?");
            else
                message = string.Format("Do you want to save the changes made in the {0}.sfd?", m_SFDocumnet.m_ProjectFileName);

            DisplayMessage displayMessage = new DisplayMessage(message);
            displayMessage.Owner = Application.Current.MainWindow;
            displayMessage.Title = "Message";
            displayMessage.ShowDialog();

            int retVal = displayMessage.whichBtnClick();
            return retVal;
        }

        private void btnSetDftLdComb_Click(object sender, RoutedEventArgs e)
        {
            // Replaces every combination with the same thirteen defaults File_New_Click installs,
            // keeping table rows and m_FactorArray in the same order. Loads are not touched.
            m_SFDocumnet.DTableLdCmb.Clear();
            m_SFDocumnet.m_FactorArray.Clear();
            FactorStruct = new LoadFactorStruct();
            FactorStruct.ComboString = "1.4D";
            // "1.4D" parses to Dead 1.4 with the other four factors 0, because none of the later
            // letters appear in the string.
            GetFactorsFromString();
            m_SFDocumnet.m_FactorArray.Add(FactorStruct);
            FactorStruct = null;

            FactorStruct = new LoadFactorStruct();
            FactorStruct.ComboString = "1.2D + 1.6L + 0.5R";
            GetFactorsFromString();
            m_SFDocumnet.m_FactorArray.Add(FactorStruct);
            FactorStruct = null;

            FactorStruct = new LoadFactorStruct();
            FactorStruct.ComboString = "1.2D + L + 1.6R";
            GetFactorsFromString();
            m_SFDocumnet.m_FactorArray.Add(FactorStruct);
            FactorStruct = null;

            FactorStruct = new LoadFactorStruct();
            FactorStruct.ComboString = "1.2D + 0.8W + 1.6R";
            GetFactorsFromString();
            m_SFDocumnet.m_FactorArray.Add(FactorStruct);
            FactorStruct = null;

            FactorStruct = new LoadFactorStruct();
            FactorStruct.ComboString = "1.2D + L + 1.6W + 0.5R";
            GetFactorsFromString();
            m_SFDocumnet.m_FactorArray.Add(FactorStruct);
            FactorStruct = null;

            FactorStruct = new LoadFactorStruct();
            // This string parses to Dead 1.2, Live 1, Seismic 1.4, Roof 0.2 and Wind 0.
            FactorStruct.ComboString = "1.2D + L + 1.4E + 0.2R";
            GetFactorsFromString();
            m_SFDocumnet.m_FactorArray.Add(FactorStruct);
            FactorStruct = null;

            FactorStruct = new LoadFactorStruct();
            FactorStruct.ComboString = "0.9D + 1.6W";
            GetFactorsFromString();
            m_SFDocumnet.m_FactorArray.Add(FactorStruct);
            FactorStruct = null;

            FactorStruct = new LoadFactorStruct();
            FactorStruct.ComboString = "0.9D + 1.4E";
            GetFactorsFromString();
            m_SFDocumnet.m_FactorArray.Add(FactorStruct);
            FactorStruct = null;

            FactorStruct = new LoadFactorStruct();
            FactorStruct.ComboString = "1.2D - 0.8W + 1.6R";
            GetFactorsFromString();
            m_SFDocumnet.m_FactorArray.Add(FactorStruct);
            FactorStruct = null;

            FactorStruct = new LoadFactorStruct();
            FactorStruct.ComboString = "1.2D + L - 1.6W + 0.5R";
            GetFactorsFromString();
            m_SFDocumnet.m_FactorArray.Add(FactorStruct);
            FactorStruct = null;

            FactorStruct = new LoadFactorStruct();
            FactorStruct.ComboString = "1.2D + L - 1.4E + 0.2R";
            GetFactorsFromString();
            m_SFDocumnet.m_FactorArray.Add(FactorStruct);
            FactorStruct = null;

            FactorStruct = new LoadFactorStruct();
            FactorStruct.ComboString = "0.9D - 1.6W";
            GetFactorsFromString();
            m_SFDocumnet.m_FactorArray.Add(FactorStruct);
            FactorStruct = null;

            FactorStruct = new LoadFactorStruct();
            FactorStruct.ComboString = "0.9D - 1.4E";
            GetFactorsFromString();
            m_SFDocumnet.m_FactorArray.Add(FactorStruct);
            FactorStruct = null;

            for (int i = 0; i < m_SFDocumnet.m_FactorArray.Count; i++)
            {
                DataRow drRowData = m_SFDocumnet.DTableLdCmb.NewRow();
                drRowData["LoadCombination"] = m_SFDocumnet.m_FactorArray[i].ComboString;
                m_SFDocumnet.DTableLdCmb.Rows.Add(drRowData);
            }
        }

        /// <summary>
        /// Switches the drawing to the geometry view and sizes the panel from the main window:
        /// width minus this tab's width minus 200, and height minus 100. For example, a 1200-wide
        /// window with a 400-wide tab gives a width of 600. If a check is pending and
        /// ConvFactor*(MinThick+0.01) is under 6, focus returns to the thickness box, the limit is
        /// shown and no repaint happens.
        /// </summary>
        private void Geo_TabItem_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            viewFlag = 0;
            SFDocument.PanelWidth = this.tiGeo.ActualWidth;
            SFDocument.refMainPanel.Width = (int)(Application.Current.MainWindow.ActualWidth - SFDocument.PanelWidth - 200);
            SFDocument.refMainPanel.Height = (int)(Application.Current.MainWindow.ActualHeight - 100);

            if (ModifiedThickness == true)
            {
                if (((this.ConvFactor * ((m_MinThick.Text.Length != 0 ? Convert.ToDouble(m_MinThick.Text) : 0.0) + .01))) < 6.0)
                {
                    tiGeo.Focus();

                    string str = String.Format("Minimum Thickness value must be greater than {0,6:f3} {1}", 6.0 / this.ConvFactor, this.ConvText);
                    ErrorMessage v_Message = new ErrorMessage(str);
                    v_Message.Owner = Application.Current.MainWindow;
                    v_Message.Title = "Error";
                    v_Message.ShowDialog();
                    v_Message = null;


                    m_MinThick.Focus();
                    return;
                }

            }

            SFDocument.refMainPanel.Refresh();
        }

        /// <summary>
        /// Same sizing and thickness check as the geometry tab, measured from the file tab's width;
        /// it also selects the geometry view.
        /// </summary>
        private void tiFile_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            viewFlag = 0;
            SFDocument.PanelWidth = this.tiFile.ActualWidth;
            SFDocument.refMainPanel.Width = (int)(Application.Current.MainWindow.ActualWidth - SFDocument.PanelWidth - 200);
            SFDocument.refMainPanel.Height = (int)(Application.Current.MainWindow.ActualHeight - 100);

            if (ModifiedThickness == true)
            {
                if (((this.ConvFactor * ((m_MinThick.Text.Length != 0 ? Convert.ToDouble(m_MinThick.Text) : 0.0) + .01))) < 6.0)
                {
                    tiGeo.Focus();

                    string str = String.Format("Minimum Thickness value must be greater than {0,6:f3} {1}", 6.0 / this.ConvFactor, this.ConvText);
                    ErrorMessage v_Message = new ErrorMessage(str);
                    v_Message.Owner = Application.Current.MainWindow;
                    v_Message.Title = "Error";
                    v_Message.ShowDialog();
                    v_Message = null;


                    m_MinThick.Focus();
                    return;
                }

            }
            
            SFDocument.refMainPanel.Refresh();
        }

        /// <summary>
        /// Selects the loads view. Here the check runs before resizing, so a failed check leaves
        /// the panel size unchanged. The height allowance is 300 instead of 100.
        /// </summary>
        private void Load_TabItem_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            viewFlag = 1;

            if (ModifiedThickness == true)
            {
                if (((this.ConvFactor * ((m_MinThick.Text.Length != 0 ? Convert.ToDouble(m_MinThick.Text) : 0.0) + .01))) < 6.0)
                {
                    tiGeo.Focus();

                    string str = String.Format("Minimum Thickness value must be greater than {0,6:f3} {1}", 6.0 / this.ConvFactor, this.ConvText);
                    ErrorMessage v_Message = new ErrorMessage(str);
                    v_Message.Owner = Application.Current.MainWindow;
                    v_Message.Title = "Error";
                    v_Message.ShowDialog();
                    v_Message = null;


                    m_MinThick.Focus();
                    return;
                }

            }

            SFDocument.PanelWidth = this.tiLoad.ActualWidth;
            SFDocument.refMainPanel.Width = (int)(Application.Current.MainWindow.ActualWidth - SFDocument.PanelWidth - 200);
            SFDocument.refMainPanel.Height = (int)(Application.Current.MainWindow.ActualHeight - 300);
            SFDocument.refMainPanel.Refresh();
        }

        /// <summary>
        /// Leaves viewFlag unchanged, so the previous view stays. The panel is resized first but
        /// repainted only when a check is pending and passes; with ModifiedThickness false, this
        /// handler does not refresh the panel.
        /// </summary>
        private void Des_TabItem_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            SFDocument.PanelWidth = this.tiDes.ActualWidth;
            SFDocument.refMainPanel.Width = (int)(Application.Current.MainWindow.ActualWidth - SFDocument.PanelWidth - 200);
            SFDocument.refMainPanel.Height = (int)(Application.Current.MainWindow.ActualHeight - 100);

            if (ModifiedThickness == true)
            {
                if (((this.ConvFactor * ((m_MinThick.Text.Length != 0 ? Convert.ToDouble(m_MinThick.Text) : 0.0) + .01))) < 6.0)
                {
                    tiGeo.Focus();

                    string str = String.Format("Minimum Thickness value must be greater than {0,6:f3} {1}", 6.0 / this.ConvFactor, this.ConvText);
                    ErrorMessage v_Message = new ErrorMessage(str);
                    v_Message.Owner = Application.Current.MainWindow;
                    v_Message.Title = "Error";
                    v_Message.ShowDialog();
                    v_Message = null;


                    m_MinThick.Focus();                    
                }
                else
                    SFDocument.refMainPanel.Refresh();
            }
        }

        /// <summary>
        /// Page Down (Key.Next) and Page Up (Key.Prior) move the selection one tab forward or back.
        /// They do nothing at the last or first tab, and other keys pass through. After the move,
        /// collapsed tabs are skipped in the same direction: from tab 1 with tab 2 collapsed, Page
        /// Down lands on tab 3. The loop stops at either end of the list.
        /// </summary>
        private void Menutab_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            int deltaIdx = 0, lastIdx = 0;
            TabControl tabList = (TabControl)sender;
            lastIdx = tabList.Items.Count - 1;
            if (e.Key == Key.Next)
            {
                if (tabList.SelectedIndex < lastIdx)
                    deltaIdx = 1;
                else
                    return;
            }
            else if (e.Key == Key.Prior)
            {
                if (tabList.SelectedIndex > 0)
                    deltaIdx = -1;
                else
                    return;
            }
            else
                return;

            tabList.SelectedItem = ((System.Windows.Controls.TabItem)tabList.Items[tabList.SelectedIndex + deltaIdx]);
            while (((System.Windows.Controls.TabItem)tabList.SelectedItem).Visibility == System.Windows.Visibility.Collapsed && tabList.SelectedIndex + deltaIdx >= 0 && tabList.SelectedIndex + deltaIdx <= lastIdx)
            {
                tabList.SelectedItem = ((System.Windows.Controls.TabItem)tabList.Items[tabList.SelectedIndex + deltaIdx]);
            }            
        }

        /// <summary>
        /// Parses FactorStruct.ComboString into its five factors by asking for D, L, W, E and R in
        /// that order on a working copy. Each StripNextFactor call cuts away the text up to its
        /// term, so each later letter is looked up in what is left. A letter not found gives 0.
        /// FactorStruct must be assigned before the call.
        /// </summary>
        private void GetFactorsFromString()
        {
            string Equation = FactorStruct.ComboString;
            FactorStruct.Dead = StripNextFactor(ref Equation, "D");
            FactorStruct.Live = StripNextFactor(ref Equation, "L");
            FactorStruct.Wind = StripNextFactor(ref Equation, "W");
            FactorStruct.Seismic = StripNextFactor(ref Equation, "E");
            FactorStruct.Roof = StripNextFactor(ref Equation, "R");
        }

        /// <summary>
        /// Finds Abbrev, reads the coefficient in front of it and cuts the consumed text off the
        /// ref string. A leading '+' is dropped and P is moved back by one. A leading '-' sets
        /// Minus and drops the sign and one space, and P-2 characters are then read because P still
        /// counts them. Trace for W after D is cut from "1.2D - 0.8W + 1.6R": the text is "- 0.8W +
        /// 1.6R" and P is 5, so "0.8" is read, Value is -0.8 and "1.6R" remains.
        /// </summary>
        private double StripNextFactor(ref string Equation, string Abbrev)
        {
            string sEquation = "";
            double Value = 0;
            int Minus = 0;
            int P;
            P = Equation.IndexOf(Abbrev);

            // No such letter: the factor is 0 and the string is left as it was.
            if (P < 0) return Value;

            string Temp = Equation.Substring(P);
            if (P > 0)
            {
                sEquation = Equation.Substring(0, 1);
                if (String.Compare(sEquation, "-", true) == 0)
                {
                    Minus = 1;
                    Equation = Equation.Substring(1);
                }
                else if (String.Compare(sEquation, "+", true) == 0)
                {
                    Minus = 0;
                    Equation = Equation.Substring(1);
                    P--;
                }

                if (Minus == 1)
                {
                    sEquation = Equation.Substring(0, 1);
                    if (String.Compare(sEquation, " ", true) == 0)
                    {
                        Equation = Equation.Substring(1);
                    }
                    sEquation = Equation.Substring(0, P - 2);
                }
                else
                {
                    sEquation = Equation.Substring(0, P);
                }

                // A coefficient that is a single space means a bare letter after "+ ", as in " L"
                // where P has become 1, and counts as 1.
                if (String.Compare(sEquation, " ", true) == 0) sEquation = "1";

                // Skips the letter and the space after it. When the term ends the string, the text
                // is left unchanged.
                if (Equation.Length > P + 2)
                {
                    Equation = Equation.Substring(P + 2);
                }

                if (Minus == 1) Value = -Convert.ToDouble(sEquation); else Value = Convert.ToDouble(sEquation);

            }
            else if (P == 0)
            {
                // A term at the very start with no coefficient, such as the D in "D + L", counts
                // as 1, and the letter and the following space are cut off.
                Value = 1.0;
                if (Equation.Length > P + 2)
                {
                    Equation = Equation.Substring(P + 2);
                }
            }
            else
                Value = 0.0;

            return Value;
        }

        private void FloatValueSigned(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Forwards the key event and the sending TextBox to the signed-number filter in
            // Validations.
            SpreadFooting.SFD.Validations.InputSignedFloatValueOnly(sender as System.Windows.Controls.TextBox, e);
        }

        private void FloatValue(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Forwards the key event and the sending TextBox to the unsigned-number filter in
            // Validations.
            SpreadFooting.SFD.Validations.InputFloatValueOnly(sender as System.Windows.Controls.TextBox, e);
        }

        private void m_PosXPosZ_GotFocus(object sender, RoutedEventArgs e)
        {
            // This and each GotFocus handler below select the whole text, so typing replaces the
            // current value instead of inserting into it.
            m_PosXPosZ.SelectionStart = 0;
            m_PosXPosZ.SelectionLength = m_PosXPosZ.Text.Length;
        }

        private void m_PosXNegZ_GotFocus(object sender, RoutedEventArgs e)
        {
            m_PosXNegZ.SelectionStart = 0;
            m_PosXNegZ.SelectionLength = m_PosXNegZ.Text.Length;
        }

        private void m_NegXNegZ_GotFocus(object sender, RoutedEventArgs e)
        {
            m_NegXNegZ.SelectionStart = 0;
            m_NegXNegZ.SelectionLength = m_NegXNegZ.Text.Length;
        }

        private void m_NegXPosZ_GotFocus(object sender, RoutedEventArgs e)
        {
            m_NegXPosZ.SelectionStart = 0;
            m_NegXPosZ.SelectionLength = m_NegXPosZ.Text.Length;
        }

        private void m_SteelYield_GotFocus(object sender, RoutedEventArgs e)
        {
            m_SteelYield.SelectionStart = 0;
            m_SteelYield.SelectionLength = m_SteelYield.Text.Length;
        }

        private void m_ConcreteStrength_GotFocus(object sender, RoutedEventArgs e)
        {
            m_ConcreteStrength.SelectionStart = 0;
            m_ConcreteStrength.SelectionLength = m_ConcreteStrength.Text.Length;
        }

        private void m_ConcreteDensity_GotFocus(object sender, RoutedEventArgs e)
        {
            m_ConcreteDensity.SelectionStart = 0;
            m_ConcreteDensity.SelectionLength = m_ConcreteDensity.Text.Length;
        }

        private void m_Column_GotFocus(object sender, RoutedEventArgs e)
        {
            m_Column.SelectionStart = 0;
            m_Column.SelectionLength = m_Column.Text.Length;
        }

        private void m_SFUplift_GotFocus(object sender, RoutedEventArgs e)
        {
            m_SFUplift.SelectionStart = 0;
            m_SFUplift.SelectionLength = m_SFUplift.Text.Length;
        }

        private void m_SFOverturn_GotFocus(object sender, RoutedEventArgs e)
        {
            m_SFOverturn.SelectionStart = 0;
            m_SFOverturn.SelectionLength = m_SFOverturn.Text.Length;
        }

        private void m_SFSliding_GotFocus(object sender, RoutedEventArgs e)
        {
            m_SFSliding.SelectionStart = 0;
            m_SFSliding.SelectionLength = m_SFSliding.Text.Length;
        }

        private void m_SoilFriction_GotFocus(object sender, RoutedEventArgs e)
        {
            m_SoilFriction.SelectionStart = 0;
            m_SoilFriction.SelectionLength = m_SoilFriction.Text.Length;
        }

        private void m_SoilDensity_GotFocus(object sender, RoutedEventArgs e)
        {
            m_SoilDensity.SelectionStart = 0;
            m_SoilDensity.SelectionLength = m_SoilDensity.Text.Length;
        }

        private void m_SoilCohesion_GotFocus(object sender, RoutedEventArgs e)
        {
            m_SoilCohesion.SelectionStart = 0;
            m_SoilCohesion.SelectionLength = m_SoilCohesion.Text.Length;
        }

        private void m_PhiAngle_GotFocus(object sender, RoutedEventArgs e)
        {
            m_PhiAngle.SelectionStart = 0;
            m_PhiAngle.SelectionLength = m_PhiAngle.Text.Length;
        }

        private void m_FootingDepth_GotFocus(object sender, RoutedEventArgs e)
        {
            m_FootingDepth.SelectionStart = 0;
            m_FootingDepth.SelectionLength = m_FootingDepth.Text.Length;
        }

        private void m_ColDimX_GotFocus(object sender, RoutedEventArgs e)
        {
            m_ColDimX.SelectionStart = 0;
            m_ColDimX.SelectionLength = m_ColDimX.Text.Length;
        }

        private void m_ColDimZ_GotFocus(object sender, RoutedEventArgs e)
        {
            m_ColDimZ.SelectionStart = 0;
            m_ColDimZ.SelectionLength = m_ColDimZ.Text.Length;
        }

        private void m_ColOffX_GotFocus(object sender, RoutedEventArgs e)
        {
            m_ColOffX.SelectionStart = 0;
            m_ColOffX.SelectionLength = m_ColOffX.Text.Length;
        }

        private void m_ColOffZ_GotFocus(object sender, RoutedEventArgs e)
        {
            m_ColOffZ.SelectionStart = 0;
            m_ColOffZ.SelectionLength = m_ColOffZ.Text.Length;
        }

        private void m_BottomX_GotFocus(object sender, RoutedEventArgs e)
        {
            m_BottomX.SelectionStart = 0;
            m_BottomX.SelectionLength = m_BottomX.Text.Length;
        }

        private void m_BottomZ_GotFocus(object sender, RoutedEventArgs e)
        {
            m_BottomZ.SelectionStart = 0;
            m_BottomZ.SelectionLength = m_BottomZ.Text.Length;
        }

        private void m_TopX_GotFocus(object sender, RoutedEventArgs e)
        {
            m_TopX.SelectionStart = 0;
            m_TopX.SelectionLength = m_TopX.Text.Length;
        }

        private void m_TopZ_GotFocus(object sender, RoutedEventArgs e)
        {
            m_TopZ.SelectionStart = 0;
            m_TopZ.SelectionLength = m_TopZ.Text.Length;
        }

        private void m_FootingX_GotFocus(object sender, RoutedEventArgs e)
        {
            m_FootingX.SelectionStart = 0;
            m_FootingX.SelectionLength = m_FootingX.Text.Length;
        }

        private void m_FootingZ_GotFocus(object sender, RoutedEventArgs e)
        {
            m_FootingZ.SelectionStart = 0;
            m_FootingZ.SelectionLength = m_FootingZ.Text.Length;
        }

        private void m_BaseX_GotFocus(object sender, RoutedEventArgs e)
        {
            m_BaseX.SelectionStart = 0;
            m_BaseX.SelectionLength = m_BaseX.Text.Length;
        }

        private void m_BaseZ_GotFocus(object sender, RoutedEventArgs e)
        {
            m_BaseZ.SelectionStart = 0;
            m_BaseZ.SelectionLength = m_BaseZ.Text.Length;
        }

        private void m_MinThick_GotFocus(object sender, RoutedEventArgs e)
        {
            m_MinThick.SelectionStart = 0;
            m_MinThick.SelectionLength = m_MinThick.Text.Length;
        }

        private void m_AllowV_GotFocus(object sender, RoutedEventArgs e)
        {
            m_AllowV.SelectionStart = 0;
            m_AllowV.SelectionLength = m_AllowV.Text.Length;
        }

        private void m_AllowF_GotFocus(object sender, RoutedEventArgs e)
        {
            m_AllowF.SelectionStart = 0;
            m_AllowF.SelectionLength = m_AllowF.Text.Length;
        }

        private void TextBox_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            TextBox txtsender = sender as TextBox;
            // After each key release the box is validated again, and text that fails
            // InputKeyValidate is replaced with "0".
            if (SpreadFooting.SFD.Validations.InputKeyValidate(txtsender) != -1)
            {
                txtsender.Text = 0.0.ToString();
            }
        }

        private void WindowsFormsHost_Loaded(object sender, RoutedEventArgs e)
        {
            // Sizes the hosted panel from the main window (height minus 100, width minus 200). It
            // re-reads the singleton and points SFDocument.refMainPanel at this panel, and
            // WndHostLoaded records that the host is ready.
            DrawingPanel.Height = (int)(Application.Current.MainWindow.ActualHeight - 100);
            DrawingPanel.Width = (int)(Application.Current.MainWindow.ActualWidth - 200);

            m_SFDocumnet = SFDocument.Instance;
            SFDocument.refMainPanel = DrawingPanel;
            SFDocument.WndHostLoaded = true;
        }

        private void Graphicspanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            int mainDockHeight = Convert.ToInt32(SFDocument.refMainPanel.Height);
            int mainDockWidth = Convert.ToInt32(SFDocument.refMainPanel.Width);
            System.Drawing.Rectangle LargeImage = new System.Drawing.Rectangle();

            // Draws into the largest square that fits the panel, centred along the longer side. A
            // panel 400 wide and 600 high gives a 400 square at Y = 300 - 200 = 100; integer
            // division drops halves.
            if (mainDockHeight > mainDockWidth)
            {
                LargeImage.Y = (mainDockHeight / 2) - (mainDockWidth / 2);
                LargeImage.Height = mainDockWidth;
                LargeImage.Width = mainDockWidth;
            }
            else
            {
                LargeImage.X = (mainDockWidth / 2) - (mainDockHeight / 2);
                LargeImage.Height = mainDockHeight;
                LargeImage.Width = mainDockHeight;
            }

            string sAppPath = System.Windows.Forms.Application.StartupPath;

            if (viewFlag == 0)
            {
                // The bitmap is loaded from the startup folder on every paint and disposed right
                // after drawing; FromFile throws if the file is not there.
                using (System.Drawing.Image view = System.Drawing.Image.FromFile(sAppPath + "\\Geometry_View.bmp"))
                    e.Graphics.DrawImage(view, LargeImage);
            }
            else if (viewFlag == 1)
            {
                using (System.Drawing.Image view = System.Drawing.Image.FromFile(sAppPath + "\\Loads_View1.bmp"))
                    e.Graphics.DrawImage(view, LargeImage);
            }
        }
    }
}
