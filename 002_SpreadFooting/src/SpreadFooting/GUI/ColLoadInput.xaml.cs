/*
 * A WPF dialog that adds a new column load, or edits an existing one, in the shared SFDocument
 * instance. It keeps the keyed load collection m_LoadsArray and the DTableLdMgr grid table in
 * step. IsEdit, EditLoadID and selectedIndex must be set before the window loads: Window_Loaded
 * reads them to label the unit fields and either fill the boxes from the stored load or propose a
 * next ID with every value zero. On OK the numeric boxes are checked and parsed into the scratch
 * m_CLoadStruct, and the input is rejected if every value is zero, the ID is not an integer, or
 * the ID clashes with another load. A passing edit updates the stored load and replaces its table
 * row in place, a passing add stores the load and rebuilds the table, and both mark the document
 * modified.
 */
namespace SpreadFooting.GUI
{
    using System;
    using System.Data;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Footing;
    using SpreadFooting.MessageWindows;
    using SpreadFooting.SFD;

    /// <summary>
    /// Interaction logic for ColLoadInput.xaml
    /// </summary>
    public partial class ColLoadInput : Window
    {
        /// <summary>
        /// The document singleton; every change made here lands in the collections the rest of the
        /// program reads from this same instance.
        /// </summary>
        SFDocument m_SFDocumnet;
        /// <summary>
        /// Scratch load that OK fills from the text boxes. In add mode this object itself is
        /// stored; in edit mode only its values are copied into the stored load.
        /// </summary>
        public ColumnLoadsStruct m_CLoadStruct;
        /// <summary>
        /// Chooses between loading and updating an existing load and proposing a new one. Both
        /// Window_Loaded and OK read it, so it must be set before the window is shown.
        /// </summary>
        public bool IsEdit;
        /// <summary>
        /// Key of the load being edited in m_LoadsArray. In edit mode it must exist as a key,
        /// because Window_Loaded and OK index the collection with it directly.
        /// </summary>
        public int EditLoadID;
        /// <summary>
        /// Row position in DTableLdMgr of the load being edited. OK removes the row at this index
        /// and inserts the replacement at the same index, so it must be a valid row index.
        /// </summary>
        public int selectedIndex;
        /// <summary>
        /// Binds to the document singleton and starts with an empty scratch load, which is the
        /// object that add mode eventually stores.
        /// </summary>
        public ColLoadInput()
        {
            this.InitializeComponent();
            m_SFDocumnet = SFDocument.Instance;
            m_CLoadStruct = new ColumnLoadsStruct();
        }
        /// <summary>
        /// LdInputOK_Click event
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The RoutedEventArgs data</param>
        private void LdInputOK_Click(object sender, RoutedEventArgs e)
        {
            // Becomes true once any parsed value is nonzero. A load whose fields are all empty or
            // zero is refused further down.
            bool bValue = false;
            if (Validations.InputKeyValidate(m_VertDead) != -1) { return; }
            if (Validations.InputKeyValidate(m_VertLive) != -1) { return; }
            if (Validations.InputKeyValidate(m_VertWind) != -1) { return; }
            if (Validations.InputKeyValidate(m_XDead) != -1) { return; }
            if (Validations.InputKeyValidate(m_XLive) != -1) { return; }
            if (Validations.InputKeyValidate(m_XWind) != -1) { return; }
            if (Validations.InputKeyValidate(m_ZDead) != -1) { return; }
            if (Validations.InputKeyValidate(m_ZLive) != -1) { return; }
            if (Validations.InputKeyValidate(m_ZWind) != -1) { return; }
            if (Validations.InputKeyValidate(m_VertRoof) != -1) { return; }
            if (Validations.InputKeyValidate(m_XRoof) != -1) { return; }
            if (Validations.InputKeyValidate(m_ZRoof) != -1) { return; }
            if (Validations.InputKeyValidate(m_VertSeismic) != -1) { return; }
            if (Validations.InputKeyValidate(m_XSeismic) != -1) { return; }
            if (Validations.InputKeyValidate(m_ZSeismic) != -1) { return; }
            if (Validations.InputKeyValidate(m_HorizX) != -1) { return; }
            if (Validations.InputKeyValidate(m_HorizZ) != -1) { return; }
            if (m_VertDead.Text.Length != 0)
            {
                m_CLoadStruct.VertLd = Convert.ToDouble(m_VertDead.Text);
                if (m_CLoadStruct.VertLd != 0)
                    bValue = true;
            }
            if (m_VertLive.Text.Length != 0)
            {
                m_CLoadStruct.VertLive = Convert.ToDouble(m_VertLive.Text);
                if (m_CLoadStruct.VertLive != 0)
                    bValue = true;
            }
            if (m_VertWind.Text.Length != 0)
            {
                m_CLoadStruct.VertWind = Convert.ToDouble(m_VertWind.Text);
                if (m_CLoadStruct.VertWind != 0)
                    bValue = true;
            }
            if (m_XDead.Text.Length != 0)
            {
                m_CLoadStruct.XDead = Convert.ToDouble(m_XDead.Text);
                if (m_CLoadStruct.XDead != 0)
                    bValue = true;
            }
            if (m_XLive.Text.Length != 0)
            {
                m_CLoadStruct.XLive = Convert.ToDouble(m_XLive.Text);
                if (m_CLoadStruct.XLive != 0)
                    bValue = true;
            }
            if (m_XWind.Text.Length != 0)
            {
                m_CLoadStruct.XWind = Convert.ToDouble(m_XWind.Text);
                if (m_CLoadStruct.XWind != 0)
                    bValue = true;
            }
            if (m_ZDead.Text.Length != 0)
            {
                m_CLoadStruct.ZDead = Convert.ToDouble(m_ZDead.Text);
                if (m_CLoadStruct.ZDead != 0)
                    bValue = true;
            }
            if (m_ZLive.Text.Length != 0)
            {
                m_CLoadStruct.ZLive = Convert.ToDouble(m_ZLive.Text);
                if (m_CLoadStruct.ZLive != 0)
                    bValue = true;
            }
            if (m_ZWind.Text.Length != 0)
            {
                m_CLoadStruct.ZWind = Convert.ToDouble(m_ZWind.Text);
                if (m_CLoadStruct.ZWind != 0)
                    bValue = true;
            }
            if (m_VertRoof.Text.Length != 0)
            {
                m_CLoadStruct.VertRoof = Convert.ToDouble(m_VertRoof.Text);
                if (m_CLoadStruct.VertRoof != 0)
                    bValue = true;
            }
            if (m_XRoof.Text.Length != 0)
            {
                m_CLoadStruct.XRoof = Convert.ToDouble(m_XRoof.Text);
                if (m_CLoadStruct.XRoof != 0)
                    bValue = true;
            }
            if (m_ZRoof.Text.Length != 0)
            {
                m_CLoadStruct.ZRoof = Convert.ToDouble(m_ZRoof.Text);
                if (m_CLoadStruct.ZRoof != 0)
                    bValue = true;
            }
            if (m_VertSeismic.Text.Length != 0)
            {
                m_CLoadStruct.VertSeismic = Convert.ToDouble(m_VertSeismic.Text);
                if (m_CLoadStruct.VertSeismic != 0)
                    bValue = true;
            }
            if (m_XSeismic.Text.Length != 0)
            {
                m_CLoadStruct.XSeismic = Convert.ToDouble(m_XSeismic.Text);
                if (m_CLoadStruct.XSeismic != 0)
                    bValue = true;
            }
            if (m_ZSeismic.Text.Length != 0)
            {
                m_CLoadStruct.ZSeismic = Convert.ToDouble(m_ZSeismic.Text);
                if (m_CLoadStruct.ZSeismic != 0)
                    bValue = true;
            }
            // The two horizontal fields follow the same pattern, so a load whose only nonzero
            // entry is, for example, 3 in the horizontal X box still passes the all-zero check.
            if (m_HorizX.Text.Length != 0)
            {
                m_CLoadStruct.XHoriz = Convert.ToDouble(m_HorizX.Text);
                if (m_CLoadStruct.XHoriz != 0)
                    bValue = true;
            }
            if (m_HorizZ.Text.Length != 0)
            {
                m_CLoadStruct.ZHoriz = Convert.ToDouble(m_HorizZ.Text);
                if (m_CLoadStruct.ZHoriz != 0)
                    bValue = true;
            }
            // Example: every box holds "0" or is empty, so bValue stays false and the load is
            // refused. Focus returns to the first vertical field.
            if (!bValue)
            {
                ErrorMessage msg = new ErrorMessage("You must enter at least one value for this column.");
                msg.Owner = Application.Current.MainWindow;
                msg.Title = "Error";
                msg.ShowDialog();
                msg = null;
                m_VertDead.Focus();
                return;
            }
            // TryParse writes straight into LoadId. It fails on empty text, on decimals such as
            // "2.5", and on values outside the Int32 range, and in each case focus moves to the ID
            // box.
            if (!Int32.TryParse(m_Id.Text, out m_CLoadStruct.LoadId))
            {
                ErrorMessage msg = new ErrorMessage("Load ID must be a whole number, please enter another ID.");
                msg.Owner = Application.Current.MainWindow;
                msg.Title = "Error";
                msg.ShowDialog();
                msg = null;
                m_Id.Focus();
                return;
            }
            // The trimmed description is stored as typed and may be empty; no check requires it.
            m_CLoadStruct.LoadDescription = m_Description.Text.Trim();
            // The duplicate check is skipped only when editing and keeping the same ID. Example:
            // editing load 3 and leaving ID 3 passes, but adding a load with ID 3 while 3 exists
            // is refused. Because the ID box is read-only in edit mode, an edit normally keeps its
            // ID.
            if ((!IsEdit || m_CLoadStruct.LoadId != EditLoadID) && m_SFDocumnet.m_LoadsArray.ContainsKey(m_CLoadStruct.LoadId) == true)
            {
                ErrorMessage msg = new ErrorMessage("Load ID must be unique, please enter another ID.");
                msg.Owner = Application.Current.MainWindow;
                msg.Title = "Error";
                msg.ShowDialog();
                return;
            }
            // Edit mode copies each field into the object already stored under EditLoadID, so that
            // stored instance is updated in place instead of being replaced by m_CLoadStruct.
            if (IsEdit)
            {
                ////set column
                m_SFDocumnet.m_LoadsArray[EditLoadID].LoadId = m_CLoadStruct.LoadId;
                m_SFDocumnet.m_LoadsArray[EditLoadID].LoadDescription = m_CLoadStruct.LoadDescription.Trim();
                m_SFDocumnet.m_LoadsArray[EditLoadID].VertLd = m_CLoadStruct.VertLd;
                m_SFDocumnet.m_LoadsArray[EditLoadID].VertLive = m_CLoadStruct.VertLive;
                m_SFDocumnet.m_LoadsArray[EditLoadID].VertWind = m_CLoadStruct.VertWind;
                m_SFDocumnet.m_LoadsArray[EditLoadID].XDead = m_CLoadStruct.XDead;
                m_SFDocumnet.m_LoadsArray[EditLoadID].XLive = m_CLoadStruct.XLive;
                m_SFDocumnet.m_LoadsArray[EditLoadID].XWind = m_CLoadStruct.XWind;
                m_SFDocumnet.m_LoadsArray[EditLoadID].ZDead = m_CLoadStruct.ZDead;
                m_SFDocumnet.m_LoadsArray[EditLoadID].ZLive = m_CLoadStruct.ZLive;
                m_SFDocumnet.m_LoadsArray[EditLoadID].ZWind = m_CLoadStruct.ZWind;
                m_SFDocumnet.m_LoadsArray[EditLoadID].VertRoof = m_CLoadStruct.VertRoof;
                m_SFDocumnet.m_LoadsArray[EditLoadID].XRoof = m_CLoadStruct.XRoof;
                m_SFDocumnet.m_LoadsArray[EditLoadID].ZRoof = m_CLoadStruct.ZRoof;
                m_SFDocumnet.m_LoadsArray[EditLoadID].VertSeismic = m_CLoadStruct.VertSeismic;
                m_SFDocumnet.m_LoadsArray[EditLoadID].XSeismic = m_CLoadStruct.XSeismic;
                m_SFDocumnet.m_LoadsArray[EditLoadID].ZSeismic = m_CLoadStruct.ZSeismic;
                m_SFDocumnet.m_LoadsArray[EditLoadID].XHoriz = m_CLoadStruct.XHoriz;
                m_SFDocumnet.m_LoadsArray[EditLoadID].ZHoriz = m_CLoadStruct.ZHoriz;
                ColumnLoadsStruct edited = m_SFDocumnet.m_LoadsArray[EditLoadID];   // the list keys each load by its ID
                // Removing and re-adding keeps the key equal to the load's ID. Example: a load
                // stored under key 3 whose LoadId became 4 ends up under key 4.
                m_SFDocumnet.m_LoadsArray.Remove(EditLoadID);
                m_SFDocumnet.m_LoadsArray.Add(edited.LoadId, edited);
                // Replacing the row at the same index keeps the grid order. Only the ID and
                // LoadManager columns of the new row are filled.
                m_SFDocumnet.DTableLdMgr.Rows.RemoveAt(this.selectedIndex);
                DataRow oRow = m_SFDocumnet.DTableLdMgr.NewRow();
                // The ID text already parsed as an integer above, so this test always passes here.
                // An empty description leaves LoadManager unset.
                if (m_Id.Text.Length != 0)
                    oRow["ID"] = Convert.ToInt32(m_Id.Text);
                if (m_Description.Text.Length != 0)
                    oRow["LoadManager"] = m_Description.Text.Trim();
                m_SFDocumnet.DTableLdMgr.Rows.InsertAt(oRow, this.selectedIndex);
            }
            else
            {
                ////save column
                m_SFDocumnet.m_LoadsArray.Add(m_CLoadStruct.LoadId, m_CLoadStruct);
                // The whole table is rebuilt rather than given one appended row, so the rows
                // follow the collection's enumeration order. Example: with keys 1, 2 and a new 3,
                // the result is three rows in the order the collection yields them.
                m_SFDocumnet.DTableLdMgr.Clear();
                foreach (var columnLoadKeyValue in m_SFDocumnet.m_LoadsArray)
                {
                    int i = columnLoadKeyValue.Key;
                    DataRow oRow = m_SFDocumnet.DTableLdMgr.NewRow();
                    oRow["ID"] = m_SFDocumnet.m_LoadsArray[i].LoadId;
                    oRow["LoadManager"] = m_SFDocumnet.m_LoadsArray[i].LoadDescription.Trim();
                    m_SFDocumnet.DTableLdMgr.Rows.Add(oRow);
                }
            }
            // This point is reached only after every check has passed. Setting the flag before
            // closing records the document change on both the add path and the edit path.
            this.m_SFDocumnet.m_FileWasModified = true;
            Close();
        }
        /// <summary>
        /// LdInputCancel_Click event
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The RoutedEventArgs data</param>
        private void LdInputCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes without touching the document or its modified flag, so nothing typed here is
            // kept.
            Close();
        }
        /// <summary>
        /// Window_Loaded event
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The RoutedEventArgs data</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Fields that hold a plain force show only the force unit taken from the document's
            // load unit settings.
            m_HorizUnits.Content = this.m_SFDocumnet.GetUnitAbbreviationForce(this.m_SFDocumnet.m_UnitStruct.LoadsForce);
            m_DeadVertUnits.Content = this.m_SFDocumnet.GetUnitAbbreviationForce(this.m_SFDocumnet.m_UnitStruct.LoadsForce);
            m_SeismicVertUnits.Content = this.m_SFDocumnet.GetUnitAbbreviationForce(this.m_SFDocumnet.m_UnitStruct.LoadsForce);
            m_VertWindUnits.Content = this.m_SFDocumnet.GetUnitAbbreviationForce(this.m_SFDocumnet.m_UnitStruct.LoadsForce);
            m_VertRoofUnits.Content = this.m_SFDocumnet.GetUnitAbbreviationForce(this.m_SFDocumnet.m_UnitStruct.LoadsForce);
            m_VertLiveUnits.Content = this.m_SFDocumnet.GetUnitAbbreviationForce(this.m_SFDocumnet.m_UnitStruct.LoadsForce);
            // The X and Z fields show the force and length units joined by " - ". For example, if
            // the abbreviations were "kN" and "m", the label would read "kN - m".
            m_SeismicZUnits.Content = string.Format("{0} - {1}", this.m_SFDocumnet.GetUnitAbbreviationForce(this.m_SFDocumnet.m_UnitStruct.LoadsForce), this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.LoadsLength));
            m_WindZUnits.Content = string.Format("{0} - {1}", this.m_SFDocumnet.GetUnitAbbreviationForce(this.m_SFDocumnet.m_UnitStruct.LoadsForce), this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.LoadsLength));
            m_WindXUnits.Content = string.Format("{0} - {1}", this.m_SFDocumnet.GetUnitAbbreviationForce(this.m_SFDocumnet.m_UnitStruct.LoadsForce), this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.LoadsLength));
            m_SeismicXUnits.Content = string.Format("{0} - {1}", this.m_SFDocumnet.GetUnitAbbreviationForce(this.m_SFDocumnet.m_UnitStruct.LoadsForce), this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.LoadsLength));
            m_RoofZUnits.Content = string.Format("{0} - {1}", this.m_SFDocumnet.GetUnitAbbreviationForce(this.m_SFDocumnet.m_UnitStruct.LoadsForce), this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.LoadsLength));
            m_RoofXUnits.Content = string.Format("{0} - {1}", this.m_SFDocumnet.GetUnitAbbreviationForce(this.m_SFDocumnet.m_UnitStruct.LoadsForce), this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.LoadsLength));
            m_LiveZUnits.Content = string.Format("{0} - {1}", this.m_SFDocumnet.GetUnitAbbreviationForce(this.m_SFDocumnet.m_UnitStruct.LoadsForce), this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.LoadsLength));
            m_LiveXUnits.Content = string.Format("{0} - {1}", this.m_SFDocumnet.GetUnitAbbreviationForce(this.m_SFDocumnet.m_UnitStruct.LoadsForce), this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.LoadsLength));
            m_DeadZUnits.Content = string.Format("{0} - {1}", this.m_SFDocumnet.GetUnitAbbreviationForce(this.m_SFDocumnet.m_UnitStruct.LoadsForce), this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.LoadsLength));
            m_DeadXUnits.Content = string.Format("{0} - {1}", this.m_SFDocumnet.GetUnitAbbreviationForce(this.m_SFDocumnet.m_UnitStruct.LoadsForce), this.m_SFDocumnet.GetUnitAbbreviationLength(this.m_SFDocumnet.m_UnitStruct.LoadsLength));
            double nTmpVal;
            // Edit values are loaded only when the collection is non-empty. If IsEdit is set on an
            // empty collection, the add defaults below are shown instead, and the ID box is still
            // made read-only at the end.
            if (IsEdit == true && this.m_SFDocumnet.m_LoadsArray.Count > 0)
            {
                // This takes the stored object itself, so its values are read here but are not
                // changed until OK has passed every check.
                m_CLoadStruct = this.m_SFDocumnet.m_LoadsArray[EditLoadID];
                m_Id.Text = m_CLoadStruct.LoadId.ToString();
                m_Description.Text = m_CLoadStruct.LoadDescription.Trim();
                nTmpVal = 0;
                nTmpVal = m_CLoadStruct.XHoriz;
                // A zero value shows as a plain "0", and any other value goes through
                // DisplayFormatDoubleValue, so zeros look the same as in a new load.
                m_HorizX.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
                nTmpVal = m_CLoadStruct.ZHoriz;
                m_HorizZ.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);

                nTmpVal = m_CLoadStruct.VertLd;
                m_VertDead.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
                nTmpVal = m_CLoadStruct.VertLive;
                m_VertLive.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
                nTmpVal = m_CLoadStruct.VertWind;
                m_VertWind.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
                nTmpVal = m_CLoadStruct.VertRoof;
                m_VertRoof.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
                nTmpVal = m_CLoadStruct.VertSeismic;
                m_VertSeismic.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);

                nTmpVal = m_CLoadStruct.XDead;
                m_XDead.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
                nTmpVal = m_CLoadStruct.XLive;
                m_XLive.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
                nTmpVal = m_CLoadStruct.XWind;
                m_XWind.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
                nTmpVal = m_CLoadStruct.XRoof;
                m_XRoof.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
                nTmpVal = m_CLoadStruct.XSeismic;
                m_XSeismic.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);

                nTmpVal = m_CLoadStruct.ZDead;
                m_ZDead.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
                nTmpVal = m_CLoadStruct.ZLive;
                m_ZLive.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
                nTmpVal = m_CLoadStruct.ZWind;
                m_ZWind.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
                nTmpVal = m_CLoadStruct.ZRoof;
                m_ZRoof.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
                nTmpVal = m_CLoadStruct.ZSeismic;
                m_ZSeismic.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
                m_CLoadStruct = new ColumnLoadsStruct();    // OK fills it and copies it to the stored load once it is valid
                m_Description.Focus();
            }
            else
            {
                // The proposed ID is the LoadId of the entry enumerated last, plus one. Example:
                // with keys enumerated as 1, 2, 5 the box shows 6.
                int nTmp = 0;
                foreach (var columnLoadKeyValue in this.m_SFDocumnet.m_LoadsArray)
                {
                    nTmp = columnLoadKeyValue.Key;
                }
                // An empty collection leaves nTmp at 0 and proposes 1. A last key of 0 takes the
                // same path, and any clash that results is caught by the uniqueness check in OK.
                if (nTmp == 0)
                {
                    m_Id.Text = 1.ToString();
                }
                else
                {
                    m_Id.Text = (m_SFDocumnet.m_LoadsArray[nTmp].LoadId + 1).ToString();
                }
                // Focusing the ID box after its text is set lets m_Id_GotFocus select the proposed
                // ID, so typing replaces it.
                m_Id.Focus();
                m_Description.Text = "".ToString();
                // With nTmpVal fixed at 0, each of the following ternaries yields "0", so every
                // numeric box starts at zero.
                nTmpVal = 0;
                m_HorizX.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
                m_HorizZ.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
                m_VertDead.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
                m_VertLive.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
                m_VertWind.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
                m_VertRoof.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
                m_VertSeismic.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
                m_XDead.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
                m_XLive.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
                m_XWind.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
                m_XRoof.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
                m_XSeismic.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
                m_ZDead.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
                m_ZLive.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
                m_ZWind.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
                m_ZRoof.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
                m_ZSeismic.Text = nTmpVal == 0 ? 0.ToString() : Validations.DisplayFormatDoubleValue(nTmpVal);
            }
            if (IsEdit)
            {
                // Locking the ID in edit mode means OK normally sees the ID unchanged, so the
                // duplicate check and the re-keying step act on the same key.
                m_Id.IsReadOnly = true;
            }
        }
        /// <summary>
        /// Float Value Event
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The KeyEventArgs data</param>
        private void FloatValue(object sender, KeyEventArgs e)
        {
            // Shared key handler for the numeric boxes. It passes the box that raised the event,
            // so one method serves every field that is wired to it.
            Validations.InputSignedFloatValueOnly(sender as TextBox, e);
        }
        /// <summary>
        /// textbox keydown event
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The KeyEventArgs data</param>
        private void m_Id_KeyDown(object sender, KeyEventArgs e)
        {
            // The ID box accepts only what InputIntegerValueOnly allows, which keeps its text in
            // the form the Int32.TryParse in OK expects.
            Validations.InputIntegerValueOnly(sender as TextBox, e);
        }

        /// <summary>
        /// Window_KeyUp event
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The KeyEventArgs data</param>
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // The key is compared by its enum name, so "Escape" matches Key.Escape.
                string key = e.Key.ToString();
                switch (key)
                {
                    case "Escape":
                        // Escape closes the window the same way Cancel does, without saving.
                        Close();
                        break;
                }
            }
            // Ignore Exception, leave app open...
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// textbox gotfocus event
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The KeyEventArgs data</param>
        private void m_Description_GotFocus(object sender, RoutedEventArgs e)
        {
            // Selecting the whole text on focus means typing replaces the current value instead of
            // being added to it; in edit mode this selects the description focused by
            // Window_Loaded.
            m_Description.SelectionStart = 0;
            m_Description.SelectionLength = m_Description.Text.Length;
        }
        /// <summary>
        /// textbox gotfocus event
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The KeyEventArgs data</param>
        private void m_VertDead_GotFocus(object sender, RoutedEventArgs e)
        {
            // Every numeric box repeats this select-all pattern, so a value shown as 0 is
            // overwritten. For example, typing 5 gives 5, not 05.
            m_VertDead.SelectionStart = 0;
            m_VertDead.SelectionLength = m_VertDead.Text.Length;

        }
        /// <summary>
        /// textbox gotfocus event
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The KeyEventArgs data</param>
        private void m_XDead_GotFocus(object sender, RoutedEventArgs e)
        {
            m_XDead.SelectionStart = 0;
            m_XDead.SelectionLength = m_XDead.Text.Length;

        }
        /// <summary>
        /// textbox gotfocus event
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The KeyEventArgs data</param>
        private void m_ZDead_GotFocus(object sender, RoutedEventArgs e)
        {
            m_ZDead.SelectionStart = 0;
            m_ZDead.SelectionLength = m_ZDead.Text.Length;

        }
        /// <summary>
        /// textbox gotfocus event
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The KeyEventArgs data</param>
        private void m_VertLive_GotFocus(object sender, RoutedEventArgs e)
        {
            m_VertLive.SelectionStart = 0;
            m_VertLive.SelectionLength = m_VertLive.Text.Length;
        }
        /// <summary>
        /// textbox gotfocus event
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The KeyEventArgs data</param>
        private void m_XLive_GotFocus(object sender, RoutedEventArgs e)
        {
            m_XLive.SelectionStart = 0;
            m_XLive.SelectionLength = m_XLive.Text.Length;
        }
        /// <summary>
        /// textbox gotfocus event
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The KeyEventArgs data</param>
        private void m_ZLive_GotFocus(object sender, RoutedEventArgs e)
        {
            m_ZLive.SelectionStart = 0;
            m_ZLive.SelectionLength = m_ZLive.Text.Length;
        }
        /// <summary>
        /// textbox gotfocus event
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The KeyEventArgs data</param>
        private void m_VertWind_GotFocus(object sender, RoutedEventArgs e)
        {
            m_VertWind.SelectionStart = 0;
            m_VertWind.SelectionLength = m_VertWind.Text.Length;
        }
        /// <summary>
        /// textbox gotfocus event
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The KeyEventArgs data</param>
        private void m_XWind_GotFocus(object sender, RoutedEventArgs e)
        {
            m_XWind.SelectionStart = 0;
            m_XWind.SelectionLength = m_XWind.Text.Length;
        }
        /// <summary>
        /// textbox gotfocus event
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The KeyEventArgs data</param>
        private void m_ZWind_GotFocus(object sender, RoutedEventArgs e)
        {
            m_ZWind.SelectionStart = 0;
            m_ZWind.SelectionLength = m_ZWind.Text.Length;
        }
        /// <summary>
        /// textbox gotfocus event
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The KeyEventArgs data</param>
        private void m_VertSeismic_GotFocus(object sender, RoutedEventArgs e)
        {
            m_VertSeismic.SelectionStart = 0;
            m_VertSeismic.SelectionLength = m_VertSeismic.Text.Length;
        }
        /// <summary>
        /// textbox gotfocus event
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The KeyEventArgs data</param>
        private void m_XSeismic_GotFocus(object sender, RoutedEventArgs e)
        {
            m_XSeismic.SelectionStart = 0;
            m_XSeismic.SelectionLength = m_XSeismic.Text.Length;
        }
        /// <summary>
        /// textbox gotfocus event
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The KeyEventArgs data</param>
        private void m_ZSeismic_GotFocus(object sender, RoutedEventArgs e)
        {
            m_ZSeismic.SelectionStart = 0;
            m_ZSeismic.SelectionLength = m_ZSeismic.Text.Length;
        }
        /// <summary>
        /// textbox gotfocus event
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The KeyEventArgs data</param>
        private void m_VertRoof_GotFocus(object sender, RoutedEventArgs e)
        {
            m_VertRoof.SelectionStart = 0;
            m_VertRoof.SelectionLength = m_VertRoof.Text.Length;
        }
        /// <summary>
        /// textbox gotfocus event
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The KeyEventArgs data</param>
        private void m_XRoof_GotFocus(object sender, RoutedEventArgs e)
        {
            m_XRoof.SelectionStart = 0;
            m_XRoof.SelectionLength = m_XRoof.Text.Length;
        }
        /// <summary>
        /// textbox gotfocus event
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The KeyEventArgs data</param>
        private void m_ZRoof_GotFocus(object sender, RoutedEventArgs e)
        {
            m_ZRoof.SelectionStart = 0;
            m_ZRoof.SelectionLength = m_ZRoof.Text.Length;
        }
        /// <summary>
        /// textbox gotfocus event
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The KeyEventArgs data</param>
        private void m_HorizX_GotFocus(object sender, RoutedEventArgs e)
        {
            m_HorizX.SelectionStart = 0;
            m_HorizX.SelectionLength = m_HorizX.Text.Length;
        }
        /// <summary>
        /// textbox gotfocus event
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The KeyEventArgs data</param>
        private void m_HorizZ_GotFocus(object sender, RoutedEventArgs e)
        {
            m_HorizZ.SelectionStart = 0;
            m_HorizZ.SelectionLength = m_HorizZ.Text.Length;
        }
        /// <summary>
        /// textbox gotfocus event
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">The KeyEventArgs data</param>
        private void m_Id_GotFocus(object sender, RoutedEventArgs e)
        {
            // In add mode this selects the proposed ID when Window_Loaded focuses the box. In edit
            // mode the box is read-only, so the selection only highlights the ID.
            m_Id.SelectionStart = 0;
            m_Id.SelectionLength = m_Id.Text.Length;
        }  

    }
}
