/*
 * Dialog that creates or edits one load combination. The OK handler checks the five factor boxes
 * and requires a positive dead factor. It then builds a text equation from the factors and either
 * overwrites entry ItemSelected-1 in the shared document's factor list and table, or appends a new
 * entry to both. The caller sets IsEdit and the 1-based ItemSelected before the window loads,
 * because Window_Loaded uses them to fill the boxes and, for the first combination, to lock every
 * box except dead. Escape and Cancel close without touching the document.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Data;
using SpreadFooting.SFD;
using SpreadFooting.MessageWindows;

namespace SpreadFooting.GUI
{
    /// <summary>
    /// Interaction logic for ldcombnew.xaml
    /// </summary>
    public partial class LdCombNew : Window
    {
        /// <summary>
        /// Shared document singleton. Its m_FactorArray and DTableLdCmb are kept in parallel, so
        /// table row i shows list entry i.
        /// </summary>
        private SFDocument m_SFDocumnet;
        /// <summary>
        /// 1-based position of the combination being edited; the code subtracts 1 for both the list
        /// index and the table row.
        /// </summary>
        public int ItemSelected;
        public bool IsEdit;

        /// <summary>
        /// Receives the parsed factors on OK; a box left empty leaves the matching field as it
        /// already was.
        /// </summary>
        public LoadFactorStruct m_FactorStruct;

        public LdCombNew()
        {
            InitializeComponent();
            m_SFDocumnet = SFDocument.Instance;
            m_FactorStruct = new LoadFactorStruct();
        }

        private void btnNewLdCombOK_Click(object sender, RoutedEventArgs e)
        {
            // Processing goes on only if InputKeyValidate returns Global.ERR for each of the five
            // boxes, checked in the order Dead, Live, Roof, Seismic, Wind.
            if (Validations.InputKeyValidate(m_Dead) != Global.ERR) return;
            if (Validations.InputKeyValidate(m_Live) != Global.ERR) return;
            if (Validations.InputKeyValidate(m_Roof) != Global.ERR) return;
            if (Validations.InputKeyValidate(m_Seismic) != Global.ERR) return;
            if (Validations.InputKeyValidate(m_Wind) != Global.ERR) return;

            ErrorMessage err;

            // The dead factor is mandatory and must be positive: empty text and values such as 0
            // or -1.2 both show an error, refocus the box and return with the document unchanged.
            if (this.m_Dead.Text.Length != 0)
            {
                if (Convert.ToDouble(this.m_Dead.Text) <= 0)
                {
                    err = new ErrorMessage("Dead load factor must be greater than 0");
                    err.Owner = Application.Current.MainWindow;
                    err.Title = "Error";
                    err.ShowDialog();
                    m_Dead.Focus();
                    return;
                }
            }
            else if (m_Dead.Text.Length == 0)
            {
                err = new ErrorMessage("Please enter dead load.");
                err.Owner = Application.Current.MainWindow;
                err.Title = "Error";
                err.ShowDialog();
                m_Dead.Focus();
                return;
            }

            // The checks above have passed, so the dead text is present here; the other four
            // factors are read only when their box has text.
            if (this.m_Dead.Text.Length != 0)
            {
                m_FactorStruct.Dead = Convert.ToDouble(this.m_Dead.Text);
            }

            if (this.m_Live.Text.Length != 0)
            {
                m_FactorStruct.Live = Convert.ToDouble(this.m_Live.Text);
            }

            if (this.m_Roof.Text.Length != 0)
            {
                m_FactorStruct.Roof = Convert.ToDouble(this.m_Roof.Text);
            }

            if (this.m_Seismic.Text.Length != 0)
            {
                m_FactorStruct.Seismic = Convert.ToDouble(this.m_Seismic.Text);
            }

            if (this.m_Wind.Text.Length != 0)
            {
                m_FactorStruct.Wind = Convert.ToDouble(this.m_Wind.Text);
            }

            // Built only after all factors are stored, because GetEquationFromFactors reads them
            // from m_FactorStruct.
            m_FactorStruct.ComboString = GetEquationFromFactors();

            if (IsEdit)
            {						//	this is an edit

                // Fields are copied into the existing list entry one by one rather than replacing
                // the entry.
                m_SFDocumnet.m_FactorArray[ItemSelected - 1].Dead = m_FactorStruct.Dead;
                m_SFDocumnet.m_FactorArray[ItemSelected - 1].Live = m_FactorStruct.Live;
                m_SFDocumnet.m_FactorArray[ItemSelected - 1].Roof = m_FactorStruct.Roof;
                m_SFDocumnet.m_FactorArray[ItemSelected - 1].Seismic = m_FactorStruct.Seismic;
                m_SFDocumnet.m_FactorArray[ItemSelected - 1].Wind = m_FactorStruct.Wind;
                m_SFDocumnet.m_FactorArray[ItemSelected - 1].ComboString = m_FactorStruct.ComboString;

                // Removing the old row and inserting a new one at the same index keeps the table
                // aligned with m_FactorArray; the new row carries only the equation text.
                m_SFDocumnet.DTableLdCmb.Rows.RemoveAt(ItemSelected - 1);

                DataRow theRow = m_SFDocumnet.DTableLdCmb.NewRow();

                if (m_FactorStruct.ComboString.Length != 0) theRow["LoadCombination"] = m_FactorStruct.ComboString;

                m_SFDocumnet.DTableLdCmb.Rows.InsertAt(theRow, ItemSelected - 1);
            }
            else
            {							//	this is a new combo

                // New combinations go to the end of both the list and the table, so their
                // positions stay matched.
                m_SFDocumnet.m_FactorArray.Add(m_FactorStruct);

                DataRow theRow = m_SFDocumnet.DTableLdCmb.NewRow();

                if (m_FactorStruct.ComboString.Length != 0) theRow["LoadCombination"] = m_FactorStruct.ComboString;

                m_SFDocumnet.DTableLdCmb.Rows.Add(theRow);
            }

            // Marks the document as changed before closing; Cancel and Escape skip this step.
            m_SFDocumnet.m_FileWasModified = true;

            this.Close();
        }

        private void btnNewLdCombCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Terms appear in the fixed order D, L, W, E, R and zero factors are left out, e.g. Dead
        /// 1, Live -1, Wind 0, Seismic 0, Roof 1 gives "D - L + R".
        /// </summary>
        private string GetEquationFromFactors()
        {
            string equation = "";
            AddToEquation(m_FactorStruct.Dead, 'D', ref equation);
            AddToEquation(m_FactorStruct.Live, 'L', ref equation);
            AddToEquation(m_FactorStruct.Wind, 'W', ref equation);
            AddToEquation(m_FactorStruct.Seismic, 'E', ref equation);
            AddToEquation(m_FactorStruct.Roof, 'R', ref equation);
            return equation;
        }

        /// <summary>
        /// Appends one term to Equation. A factor of exactly 1 or -1 writes just the letter, any
        /// other nonzero value is written through DisplayFormatDoubleValue before the letter, and 0
        /// adds nothing.
        /// </summary>
        private void AddToEquation(double Value, Char Abbrev, ref string Equation)
        {
            string Temp;

            // The first term gets no leading " + ", and a negative factor other than -1 is
            // formatted together with its own sign.
            if (Equation == "")
            {
                if (Value == 1.0) Equation += Abbrev;
                else if (Value == -1.0)
                {
                    Equation += "-";
                    Equation += Abbrev;
                }
                else if (Value != 0.0)
                {
                    Temp = Validations.DisplayFormatDoubleValue(Value);
                    Equation += Temp;
                    Equation += Abbrev;
                }
            }
            else
            {
                if (Value == 1.0)
                {
                    Equation += " + ";
                    Equation += Abbrev;
                }
                else if (Value == -1.0)
                {
                    Equation += " - ";
                    Equation += Abbrev;
                }
                else if (Value > 0.0)
                {
                    Equation += " + ";
                    Temp = Validations.DisplayFormatDoubleValue(Value);
                    Equation += Temp;
                    Equation += Abbrev;
                }
                else if (Value < 0.0)
                {
                    Equation += " - ";
                    Temp = Validations.DisplayFormatDoubleValue(Math.Abs(Value));
                    Equation += Temp;
                    Equation += Abbrev;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // In edit mode the boxes show the stored factors of entry ItemSelected-1; otherwise
            // all five start at zero.
            if (IsEdit && m_SFDocumnet.m_FactorArray.Count > 0)
            {
                // For the first combination only the dead factor can be changed; the other four
                // boxes are made read-only and grey.
                if (ItemSelected == 1)
                {
                    m_Live.IsReadOnly = true;
                    m_Roof.IsReadOnly = true;
                    m_Seismic.IsReadOnly = true;
                    m_Wind.IsReadOnly = true;

                    m_Live.Background = Brushes.LightGray;
                    m_Roof.Background = Brushes.LightGray;
                    m_Seismic.Background = Brushes.LightGray;
                    m_Wind.Background = Brushes.LightGray;

                }

                double Value = 0.00;

                Value = m_SFDocumnet.m_FactorArray[this.ItemSelected - 1].Dead;
                // A zero factor is shown through 0.00.ToString(), which gives "0", instead of
                // through DisplayFormatDoubleValue.
                m_Dead.Text = Value == 0.00 ? 0.00.ToString() : Validations.DisplayFormatDoubleValue(Value);

                Value = m_SFDocumnet.m_FactorArray[this.ItemSelected - 1].Live;
                m_Live.Text = Value == 0.00 ? 0.00.ToString() : Validations.DisplayFormatDoubleValue(Value);

                Value = m_SFDocumnet.m_FactorArray[this.ItemSelected - 1].Roof;
                m_Roof.Text = Value == 0.00 ? 0.00.ToString() : Validations.DisplayFormatDoubleValue(Value);

                Value = m_SFDocumnet.m_FactorArray[this.ItemSelected - 1].Seismic;
                m_Seismic.Text = Value == 0.00 ? 0.00.ToString() : Validations.DisplayFormatDoubleValue(Value);

                Value = m_SFDocumnet.m_FactorArray[this.ItemSelected - 1].Wind;
                m_Wind.Text = Value == 0.00 ? 0.00.ToString() : Validations.DisplayFormatDoubleValue(Value);
            }
            else
            {
                double Value = 0.00;
                m_Dead.Text = Value == 0.00 ? 0.00.ToString() : Validations.DisplayFormatDoubleValue(Value);
                m_Live.Text = Value == 0.00 ? 0.00.ToString() : Validations.DisplayFormatDoubleValue(Value);
                m_Roof.Text = Value == 0.00 ? 0.00.ToString() : Validations.DisplayFormatDoubleValue(Value);
                m_Seismic.Text = Value == 0.00 ? 0.00.ToString() : Validations.DisplayFormatDoubleValue(Value);
                m_Wind.Text = Value == 0.00 ? 0.00.ToString() : Validations.DisplayFormatDoubleValue(Value);
            }
            // Dead, the only required factor, gets focus first.
            m_Dead.Focus();
        }

        private void FloatValue(object sender, KeyEventArgs e)
        {
            // Hands keystroke filtering to Validations.InputSignedFloatValueOnly for whichever
            // TextBox raised the event.
            Validations.InputSignedFloatValueOnly(sender as TextBox, e);
        }

        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Escape closes the window without saving; any exception raised here is ignored.
                string KeyValue = e.Key.ToString();
                if (KeyValue == "Escape")
                {                                  //    ' Close the window
                    Close();
                }
            }
            catch (System.Exception)
            {
            }
        }

        private void m_Dead_GotFocus(object sender, RoutedEventArgs e)
        {
            // Selecting the whole text on focus lets typed input replace the current value; the
            // other four handlers do the same for their own boxes.
            this.m_Dead.SelectionStart = 0;
            this.m_Dead.SelectionLength = this.m_Dead.Text.Length;
        }

        private void m_Live_GotFocus(object sender, RoutedEventArgs e)
        {
            this.m_Live.SelectionStart = 0;
            this.m_Live.SelectionLength = this.m_Live.Text.Length;
        }

        private void m_Wind_GotFocus(object sender, RoutedEventArgs e)
        {
            this.m_Wind.SelectionStart = 0;
            this.m_Wind.SelectionLength = this.m_Wind.Text.Length;
        }

        private void m_Seismic_GotFocus(object sender, RoutedEventArgs e)
        {
            this.m_Seismic.SelectionStart = 0;
            this.m_Seismic.SelectionLength = this.m_Seismic.Text.Length;
        }

        private void m_Roof_GotFocus(object sender, RoutedEventArgs e)
        {
            this.m_Roof.SelectionStart = 0;
            this.m_Roof.SelectionLength = this.m_Roof.Text.Length;
        }

    }
}//end SpreadFooting.GUI namespace
