/*
 * Lets the user edit the design increments and the maximum and minimum dimension and ratio limits
 * held in the shared SFDocument. Window_Loaded copies the document's current values into the text
 * boxes and sets their unit labels. The OK handler validates every box before copying non-empty
 * entries back. Cancel or Escape closes without writing anything. Key filtering through FloatValue
 * and select-all on focus shape how values are typed, and a successful OK marks the document as
 * modified.
 */
using System;
using System.Windows;
using System.Windows.Input;

using SpreadFooting.SFD;

namespace SpreadFooting.GUI
{
    /// <summary>
    /// Interaction logic for DesignParameters.xaml
    /// </summary>
    public partial class DesignParameters : Window
    {
        /// <summary>
        /// Set from SFDocument.Instance in the constructor. btnDesOK_Click writes edits straight
        /// into this object, and no copy is kept to undo them.
        /// </summary>
        SFDocument m_SFDocumnet;

        public DesignParameters()
        {
            InitializeComponent();

            m_SFDocumnet = SFDocument.Instance;
        }

        /// <summary>
        /// Works in two passes. First every box is checked, and any result other than -1 from
        /// InputKeyValidate returns at once. That leaves the window open and the document
        /// untouched, because nothing has been written yet. Values are copied only when all eleven
        /// boxes pass.
        /// </summary>
        private void btnDesOK_Click(object sender, RoutedEventArgs e)
        {
            if (Validations.InputKeyValidate(m_IncLength) != -1)
                return;
            if (Validations.InputKeyValidate(m_IncThick) != -1)
                return;
            if (Validations.InputKeyValidate(m_IncLoadKey) != -1)
                return;
            if (Validations.InputKeyValidate(m_MaxDimX) != -1)
                return;
            if (Validations.InputKeyValidate(m_MaxDimZ) != -1)
                return;
            if (Validations.InputKeyValidate(m_MaxRatX) != -1)
                return;
            if (Validations.InputKeyValidate(m_MaxRatZ) != -1)
                return;
            if (Validations.InputKeyValidate(m_MinDimX) != -1)
                return;
            if (Validations.InputKeyValidate(m_MinDimZ) != -1)
                return;
            if (Validations.InputKeyValidate(m_MinRatX) != -1)
                return;
            if (Validations.InputKeyValidate(m_MinRatZ) != -1)
                return;

            // An empty box keeps the document's existing value rather than setting zero. For
            // example, clearing m_MaxDimX and pressing OK leaves MaxDimX as it was.
            if (m_IncLength.Text.Length != 0)
            {
                m_SFDocumnet.m_DesignIncrementStruct.IncrementL =
                    Convert.ToDouble(m_IncLength.Text);
            }
            if (m_IncThick.Text.Length != 0)
            {
                m_SFDocumnet.m_DesignIncrementStruct.IncrementT =
                    Convert.ToDouble(m_IncThick.Text);
            }
            if (m_IncLoadKey.Text.Length != 0)
            {
                m_SFDocumnet.m_DesignIncrementStruct.IncrementK =
                    Convert.ToDouble(m_IncLoadKey.Text);
            }

            // The limit boxes write into m_MaxMinStruct, while the three increment boxes above
            // write into m_DesignIncrementStruct.
            if (m_MaxDimX.Text.Length != 0)
            {
                m_SFDocumnet.m_MaxMinStruct.MaxDimX =
                    Convert.ToDouble(m_MaxDimX.Text);
            }
            if (m_MaxDimZ.Text.Length != 0)
            {
                m_SFDocumnet.m_MaxMinStruct.MaxDimZ =
                    Convert.ToDouble(m_MaxDimZ.Text);
            }
            if (m_MaxRatX.Text.Length != 0)
            {
                m_SFDocumnet.m_MaxMinStruct.MaxRatioX =
                    Convert.ToDouble(m_MaxRatX.Text);
            }
            if (m_MaxRatZ.Text.Length != 0)
            {
                m_SFDocumnet.m_MaxMinStruct.MaxRatioZ =
                    Convert.ToDouble(m_MaxRatZ.Text);
            }
            if (m_MinDimX.Text.Length != 0)
            {
                m_SFDocumnet.m_MaxMinStruct.MinDimX =
                    Convert.ToDouble(m_MinDimX.Text);
            }
            if (m_MinDimZ.Text.Length != 0)
            {
                m_SFDocumnet.m_MaxMinStruct.MinDimZ =
                    Convert.ToDouble(m_MinDimZ.Text);
            }
            if (m_MinRatX.Text.Length != 0)
            {
                m_SFDocumnet.m_MaxMinStruct.MinRatioX =
                    Convert.ToDouble(m_MinRatX.Text);
            }
            if (m_MinRatZ.Text.Length != 0)
            {
                m_SFDocumnet.m_MaxMinStruct.MinRatioZ =
                    Convert.ToDouble(m_MinRatZ.Text);
            }

            // Set whenever validation passes, even if every box was left empty, so any successful
            // OK flags the document as changed.
            m_SFDocumnet.m_FileWasModified = true;
            this.Close();
        }

        /// <summary>
        /// Closes without copying anything, so values typed into the boxes are discarded.
        /// </summary>
        private void btnDesCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Fills the boxes from the document when the window opens, so reopening the dialog shows
        /// the last values accepted by OK.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            double d = 0D;
            d = m_SFDocumnet.m_DesignIncrementStruct.IncrementL;
            // A stored zero is shown as the plain text of 0.ToString(). Any other value is
            // formatted through DisplayFormatDoubleValue.
            m_IncLength.Text = (d == 0)? 0.ToString(): Validations.DisplayFormatDoubleValue(d);
            d = m_SFDocumnet.m_DesignIncrementStruct.IncrementT;
            m_IncThick.Text = (d == 0) ? 0.ToString() : Validations.DisplayFormatDoubleValue(d);
            d = m_SFDocumnet.m_DesignIncrementStruct.IncrementK;
            m_IncLoadKey.Text = (d == 0) ? 0.ToString() : Validations.DisplayFormatDoubleValue(d);

            // All three increment labels take their unit from the ThicknessLength setting. The
            // dimension limits below use LoadsLength, and the ratio boxes get no unit label.
            m_IncLengthUnits.Content = 
                m_SFDocumnet.GetUnitAbbreviationLength(m_SFDocumnet.m_UnitStruct.ThicknessLength);
            m_IncLoadKeyUnits.Content = 
                m_SFDocumnet.GetUnitAbbreviationLength(m_SFDocumnet.m_UnitStruct.ThicknessLength);
            m_IncThickUnits.Content = 
                m_SFDocumnet.GetUnitAbbreviationLength(m_SFDocumnet.m_UnitStruct.ThicknessLength); 
            
            d = m_SFDocumnet.m_MaxMinStruct.MaxDimX;
            m_MaxDimX.Text = (d == 0) ? 0.ToString() : Validations.DisplayFormatDoubleValue(d);
            d = m_SFDocumnet.m_MaxMinStruct.MaxDimZ;
            m_MaxDimZ.Text = (d == 0) ? 0.ToString() : Validations.DisplayFormatDoubleValue(d);
            d = m_SFDocumnet.m_MaxMinStruct.MaxRatioX;
            m_MaxRatX.Text = (d == 0) ? 0.ToString() : Validations.DisplayFormatDoubleValue(d);
            d = m_SFDocumnet.m_MaxMinStruct.MaxRatioZ;
            m_MaxRatZ.Text = (d == 0) ? 0.ToString() : Validations.DisplayFormatDoubleValue(d);
            d = m_SFDocumnet.m_MaxMinStruct.MinDimX;
            m_MinDimX.Text = (d == 0) ? 0.ToString() : Validations.DisplayFormatDoubleValue(d);
            d = m_SFDocumnet.m_MaxMinStruct.MinDimZ;
            m_MinDimZ.Text = (d == 0) ? 0.ToString() : Validations.DisplayFormatDoubleValue(d);
            d = m_SFDocumnet.m_MaxMinStruct.MinRatioX;
            m_MinRatX.Text = (d == 0) ? 0.ToString() : Validations.DisplayFormatDoubleValue(d);
            d = m_SFDocumnet.m_MaxMinStruct.MinRatioZ;
            m_MinRatZ.Text = (d == 0) ? 0.ToString() : Validations.DisplayFormatDoubleValue(d);

            m_MaxDimUnits.Content = 
                m_SFDocumnet.GetUnitAbbreviationLength(m_SFDocumnet.m_UnitStruct.LoadsLength);
            m_MinDimUnits.Content =
                m_SFDocumnet.GetUnitAbbreviationLength(m_SFDocumnet.m_UnitStruct.LoadsLength);

            // Giving this box focus runs m_IncLength_GotFocus, which selects its text so the first
            // keystroke replaces it.
            m_IncLength.Focus();
        }

        /// <summary>
        /// Passes the sending TextBox and the key event to InputFloatValueOnly. If the sender is
        /// not a TextBox, the as-cast hands over null.
        /// </summary>
        private void FloatValue(object sender, KeyEventArgs e)
        {
            Validations.InputFloatValueOnly(sender as System.Windows.Controls.TextBox, e);
        }

        /// <summary>
        /// Escape closes the dialog the same way as Cancel and discards edits. Any exception raised
        /// here is swallowed after its Data is cleared.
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

        /// <summary>
        /// Selecting the whole text on focus lets a typed value replace the old one instead of
        /// being inserted into it. The ten handlers below do the same for their own boxes.
        /// </summary>
        private void m_IncLength_GotFocus(object sender, RoutedEventArgs e)
        {
            m_IncLength.SelectionStart = 0;
            m_IncLength.SelectionLength = m_IncLength.Text.Length;
        }

        private void m_IncThick_GotFocus(object sender, RoutedEventArgs e)
        {
            m_IncThick.SelectionStart = 0;
            m_IncThick.SelectionLength = m_IncThick.Text.Length;
        }

        private void m_IncLoadKey_GotFocus(object sender, RoutedEventArgs e)
        {
            m_IncLoadKey.SelectionStart = 0;
            m_IncLoadKey.SelectionLength = m_IncLoadKey.Text.Length;
        }

        private void m_MinDimX_GotFocus(object sender, RoutedEventArgs e)
        {
            m_MinDimX.SelectionStart = 0;
            m_MinDimX.SelectionLength = m_MinDimX.Text.Length;
        }

        private void m_MinDimZ_GotFocus(object sender, RoutedEventArgs e)
        {
            m_MinDimZ.SelectionStart = 0;
            m_MinDimZ.SelectionLength = m_MinDimZ.Text.Length;
        }

        private void m_MaxDimX_GotFocus(object sender, RoutedEventArgs e)
        {
            m_MaxDimX.SelectionStart = 0;
            m_MaxDimX.SelectionLength = m_MaxDimX.Text.Length;
        }

        private void m_MaxDimZ_GotFocus(object sender, RoutedEventArgs e)
        {
            m_MaxDimZ.SelectionStart = 0;
            m_MaxDimZ.SelectionLength = m_MaxDimZ.Text.Length;
        }

        private void m_MinRatX_GotFocus(object sender, RoutedEventArgs e)
        {
            m_MinRatX.SelectionStart = 0;
            m_MinRatX.SelectionLength = m_MinRatX.Text.Length;
        }

        private void m_MinRatZ_GotFocus(object sender, RoutedEventArgs e)
        {
            m_MinRatZ.SelectionStart = 0;
            m_MinRatZ.SelectionLength = m_MinRatZ.Text.Length;
        }

        private void m_MaxRatX_GotFocus(object sender, RoutedEventArgs e)
        {
            m_MaxRatX.SelectionStart = 0;
            m_MaxRatX.SelectionLength = m_MaxRatX.Text.Length;
        }

        private void m_MaxRatZ_GotFocus(object sender, RoutedEventArgs e)
        {
            m_MaxRatZ.SelectionStart = 0;
            m_MaxRatZ.SelectionLength = m_MaxRatZ.Text.Length;
        }
    }
}
