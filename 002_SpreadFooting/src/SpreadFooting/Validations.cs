/*
 * Provides static input helpers for both WPF and WinForms text boxes, and most of them exist as a
 * matching pair of overloads. Key filters run per key press and reject a key by setting e.Handled.
 * The InputKeyValidate methods check the finished text, show an ErrorMessage dialog owned by the
 * main window and return an index, where -1 means valid. The remaining helpers count dots, round
 * or format doubles for display by magnitude, and compare doubles within a 1E-06 tolerance.
 */
using System;
using System.Linq;
using SpreadFooting.SFD;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SpreadFooting.SFD {
  /// <summary>
  /// This class contains the methods for 
  /// validatings,displaying,checking count of 
  /// decimal places etc.
  /// </summary>
  public class Validations 
  {
    #region Fields (1) 

        /// <summary>
        /// This is the object of class SFDocunment.
        /// </summary>
    public SFDocument m_SFDocument;

    #endregion Fields 

    #region Constructors (1) 

        /// <summary>
        /// Constructor
        /// </summary>
            public Validations() 
            {
                // Only this constructor touches the shared document; none of the static helpers
                // use m_SFDocument.
                m_SFDocument = SFDocument.Instance;
          }

        #endregion Constructors 

        #region Methods (18) 



            /// <summary>
            /// Counts the number of decimal places.
            /// </summary>
            /// <param name="textbox">object of textbox from WPF.</param>
            /// <returns>Count of decimal places.</returns>
        public static int countdecimal(TextBox obj) 
        {
            // Counts '.' characters, not digits after the point: "1.2.3" gives 2. The key filters
            // use this to refuse a second point.
            int totalfullstops = 0;
            try {
                for (int i = 0; i < obj.Text.Length; i++) 
                    if (obj.Text[i] == '.')
                        totalfullstops++;
                return totalfullstops;
            } catch { }

            return totalfullstops;
          } 



        /// <summary>
        /// Counts the number of decimal places.
        /// </summary>
        /// <param name="textbox">object of textbox from Winform.</param>
        /// <returns>Count of decimal places.</returns>
        public static int countdecimal(System.Windows.Forms.TextBox obj) 
        {
          int totalfullstops = 0;
          try {
            for (int i = 0; i < obj.Text.Length; i++) 
              if (obj.Text[i] == '.')
                totalfullstops++;
             return totalfullstops;
          } catch (Exception ex) {
            // Unlike the WPF overload, this one shows the exception message before returning the
            // count so far.
            System.Windows.Forms.MessageBox.Show("Galtenor: "+ex.Message);
          }
          return totalfullstops;
        }



        /// <summary>
        /// Checks Negation of string.
        /// </summary>
        /// <param name="textbox">object of textbox from Winform.</param>
        /// <returns>Count of "-"</returns>
        public static int checkNegation(System.Windows.Forms.TextBox obj)
        {
            int retval = 0;
            return retval;
        }


        /// <summary>
        /// Gets digits after decimal.
        /// </summary>
        /// <param name="textbox">object of textbox from WPF.</param>
        /// <returns>digits after decimal.</returns>
      public static int checkDigitsAfterDecimal(TextBox obj) 
      {
        // Only the part between the first and second '.' is measured: "3.14159" gives 5, "1.2.3"
        // gives 1, and "12" gives 0.
        string a=Convert.ToString(obj.Text);
        string[] val = a.Split('.');
        int retval = 0;
        if (val.Length > 1)
            retval = val[1].Length;
        return retval;
     }


        /// <summary>
        /// Gets digits after decimal.
        /// </summary>
        /// <param name="textbox">object of textbox from Winform.</param>
        /// <returns>digits after decimal.</returns>
        public static int checkDigitsAfterDecimal(System.Windows.Forms.TextBox obj) 
        {
          string a=Convert.ToString(obj.Text);
          string[] val = a.Split('.');
          int retval = 0;
          if (val.Length > 1)
            retval = val[1].Length;
          return retval;
        }


        #region Methods for validating user inputs.


        /// <summary>
        /// Round the value to maximum adjustable number
        /// after "." according to the number before ".".
        /// </summary>
        /// <param name="val">Double Value</param>
        /// <returns>Rounded double value</returns>
        public static double doubleValueRound(double val) 
        {            
          // The number of decimals depends on how many characters the integer part has in the
          // default string form, and a minus sign counts. Example: 12345.678 has "12345", five
          // characters, so it rounds to one decimal, giving 12345.7; -123.4567 has "-123", four
          // characters, giving -123.46.
          string str = val.ToString();
          string[] wholeString = str.Split('.');
          int length = wholeString[0].Length;
          
            if(length >=6 )                
              return Math.Round(val ,0);
            else if (length >= 5)                
              return Math.Round(val ,1);
            else if (length >= 4)                
              return Math.Round(val ,2);
            else                
              return Math.Round(val ,3);
        }

        /// <summary>
        /// Round the value to maximum adjustable number
        /// after "." according to the number before ".".
        /// </summary>
        /// <param name="val">Double Value</param>
        /// <returns>Rounded double value</returns>
        public static double doubleValueRoundDO(double val)
        {
            // Same rule as doubleValueRound: six or more integer characters round to 0 decimals,
            // five to 1, four to 2, fewer to 3.
            string str = val.ToString();
            string[] wholeString = str.Split('.');
            int length = wholeString[0].Length;

            if (length >= 6)
                return Math.Round(val, 0);
            else if (length >= 5)
                return Math.Round(val, 1);
            else if (length >= 4)
                return Math.Round(val, 2);
            else
                return Math.Round(val, 3);
        }


        /// <summary>
        /// Input Float Values
        /// </summary>
        /// <param name="tBox">TextBox object from WPF</param>
        /// <param name="e">KeyEventArgs e</param>
        public static void InputFloatValueOnly(TextBox textBox, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                // Decisions use the Key enum name, such as "D5", "NumPad5", "OemPeriod" or
                // "Decimal", not the typed character.
                String key = e.Key.ToString();
                // MaxLength is reset to 15 on every key press, so it overrides any limit set
                // elsewhere.
                textBox.MaxLength = 15;
                if (key == "Tab") return;

                int dcount = countdecimal(textBox);

                // A point, from the keypad or the main keyboard, is refused once the text already
                // holds one.
                if ((dcount >= 1) && ((key == "Decimal") || (key == "OemPeriod")))
                {
                    e.Handled = true;
                    return;
                }
                if (key == "Decimal") return;

                for (int i = 0; i < 10; i++)
                    if (key.Contains("NumPad" + i)) return;

                if (key.Contains("OemPeriod")) return;
                // OemPeriod has already returned above, so this refuses every other Oem key, such
                // as comma or minus.
                if (key.Contains("Oem"))
                {
                    e.Handled = true;
                    return;
                }

                for (int i = 0; i < 10; i++)
                    if (key.Contains("D" + i)) return;

                // Any key that none of the tests above accepted is rejected.
                e.Handled = true;
            }
            catch (Exception)
            {
            }
        }
        

        /// <summary>
        /// Input Float Values
        /// </summary>
        /// <param name="tBox">TextBox object from Winform</param>
        /// <param name="e">KeyEventArgs e</param>
        public static void InputFloatValueOnly(System.Windows.Forms.TextBox textBox, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                String key = e.Key.ToString();
                textBox.MaxLength = 15;
                if (key == "Tab") return;

                // Same order of checks as the WPF overload: Tab, second point, keypad digits,
                // period, other Oem keys, top-row digits, then rejection.
                int dcount = countdecimal(textBox);

                if ((dcount >= 1) && ((key == "Decimal") || (key == "OemPeriod")))
                {
                    e.Handled = true;
                    return;
                }
                if (key == "Decimal") return;

                for (int i = 0; i < 10; i++)
                    if (key.Contains("NumPad" + i)) return;

                if (key.Contains("OemPeriod")) return;
                if (key.Contains("Oem"))
                {
                    e.Handled = true;
                    return;
                }

                for (int i = 0; i < 10; i++)
                    if (key.Contains("D" + i)) return;

                e.Handled = true;
            }
            catch (Exception)
            {
            }
        }



        /// <summary>
        /// Input Signed Float Value only
        /// </summary>
        /// <param name="tBox">TextBox object from Winform</param>
        /// <param name="e">KeyEventArgs e</param>
        public static void InputSignedFloatValueOnly(System.Windows.Forms.TextBox textBox, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                String key = e.Key.ToString();
                textBox.MaxLength = 15;
                if (key == "Tab") return;

                // A minus is accepted only while the text has no '-' yet, wherever the caret is:
                // "12" accepts it, "-12" refuses a second one.
                if ((key == "Subtract") || (key == "OemMinus"))
                {
                    if (textBox.Text.IndexOf('-', 0) == -1)
                    {
                        return;
                    }
                    e.Handled = true;
                    return;
                }

                // After the minus test, the float rules apply unchanged, so OemMinus never reaches
                // the Oem rejection below.
                int dcount = countdecimal(textBox);

                if ((dcount >= 1) && ((key == "Decimal") || (key == "OemPeriod")))
                {
                    e.Handled = true;
                    return;
                }
                if (key == "Decimal") return;

                for (int i = 0; i < 10; i++)
                    if (key.Contains("NumPad" + i)) return;

                if (key.Contains("OemPeriod")) return;
                if (key.Contains("Oem"))
                {
                    e.Handled = true;
                    return;
                }

                for (int i = 0; i < 10; i++)
                    if (key.Contains("D" + i)) return;

                e.Handled = true;
            }
            catch (Exception ex)
            {
                // Unlike the unsigned filters, failures here are reported in a message box rather
                // than ignored.
                System.Windows.Forms.MessageBox.Show(ex.Message);

            }
        }



        /// <summary>
        /// Input Signed Float Value only
        /// </summary>
        /// <param name="tBox">TextBox object from WPF</param>
        /// <param name="e">KeyEventArgs e</param>
        public static void InputSignedFloatValueOnly(TextBox textBox, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                String key = e.Key.ToString();
                textBox.MaxLength = 15;
                if (key == "Tab") return;

                // Mirrors the WinForms overload: at most one '-' and at most one '.', with digits
                // allowed from both keyboards.
                if ((key == "Subtract") || (key == "OemMinus"))
                {
                    if (textBox.Text.IndexOf('-', 0) == -1)
                    {
                        return;
                    }
                    e.Handled = true;
                    return;
                }

                int dcount = countdecimal(textBox);

                if ((dcount >= 1) && ((key == "Decimal") || (key == "OemPeriod")))
                {
                    e.Handled = true;
                    return;
                }
                if (key == "Decimal") return;

                for (int i = 0; i < 10; i++)
                    if (key.Contains("NumPad" + i)) return;

                if (key.Contains("OemPeriod")) return;
                if (key.Contains("Oem"))
                {
                    e.Handled = true;
                    return;
                }

                for (int i = 0; i < 10; i++)
                    if (key.Contains("D" + i)) return;

                e.Handled = true;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);

            }
        }



        /// <summary>
        /// Input Integer values only
        /// </summary>
        /// <param name="tBox">TextBox object from WPF</param>
        /// <param name="e">KeyEventArgs e</param>
        public static void InputIntegerValueOnly(TextBox textBox, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                String key = e.Key.ToString();
                if (key == "Tab")
                {
                    return;
                }

                // Keypad digits are accepted by name because converting them does not start with a
                // digit character.
                for (int i = 0; i < 10; i++)
                {
                    if (key.Contains("NumPad" + i))
                    {
                        return;
                    }
                }

                System.Windows.Input.KeyConverter kc = new System.Windows.Input.KeyConverter();
                // Top-row digit keys are judged by the first character of the key's converted
                // text; a key is accepted only if that character is a digit. If conversion yields
                // an empty string, indexing throws and the catch leaves the key unfiltered.
                char keyvalue = kc.ConvertToString(e.Key)[0];

                if (char.IsDigit(keyvalue))
                {
                }
                else
                    e.Handled = true;
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Input Integer Value
        /// </summary>
        /// <param name="tBox">TextBox object from Winform</param>
        /// <param name="e">KeyEventArgs e</param>
        public static void InputIntegerValueOnly(System.Windows.Forms.TextBox textBox, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                String key = e.Key.ToString();
                if (key == "Tab")
                {
                    return;
                }

                for (int i = 0; i < 10; i++)
                {
                    if (key.Contains("NumPad" + i))
                    {
                        return;
                    }
                }

                // Same test as the WPF overload: keypad digits by name, other keys by whether
                // their converted text starts with a digit.
                System.Windows.Input.KeyConverter kc = new System.Windows.Input.KeyConverter();
                char keyvalue = kc.ConvertToString(e.Key)[0];

                if (char.IsDigit(keyvalue))
                {
                }
                else
                    e.Handled = true;
            }
            catch (Exception)
            {
            }

        }


        /// <summary>
        /// Input Key Validate
        /// </summary>
        /// <param name="tBox">TextBox object from WPF</param>
        /// <param name="e">KeyEventArgs e</param>
        /// <returns>int value -1 for valid</returns>
        public static int InputKeyValidate(TextBox textBox)
        {
            try
            {
                string str = textBox.Text;
               

                // A leading space returns 0, the index of the offending character. Callers must
                // test against -1, because 0 also means an invalid character at the start.
                if (str.Length > 0)
                    if (str[0] == ' ')
                    {
                        SpreadFooting.MessageWindows.ErrorMessage errMessage = new MessageWindows.ErrorMessage("Inputs must be numeric.");
                        errMessage.Owner = System.Windows.Application.Current.MainWindow;
                        errMessage.Title = "Error";
                        errMessage.ShowDialog();
                        textBox.Focus();
                        return 0;
                    }

                 
                // Trailing spaces are trimmed and accepted, but a space inside the value still
                // matches the space in the invalid set.
                str = str.Trim();

                String invalidChar = " !@#$%^*&(),:";

                char[] invalidInput = new char[invalidChar.Length];

                for (int i = 0; i < invalidChar.Length; i++)
                {
                    invalidInput[i] = invalidChar[i];
                }                

                // Returns the position of the first forbidden character in the trimmed text, e.g.
                // "12,5" gives 2. Empty text or an exception gives -1.
                int indx = str.IndexOfAny(invalidInput, 0);

                if (indx != -1)
                {
                    SpreadFooting.MessageWindows.ErrorMessage errMessage = new MessageWindows.ErrorMessage("Inputs must be numeric.");
                    errMessage.Owner = System.Windows.Application.Current.MainWindow;
                    errMessage.Title = "Error";
                    errMessage.ShowDialog();
                    textBox.Focus();
                    return indx;
                }

            }
            catch (Exception)
            {
            }
            return -1;
        }


        /// <summary>
        /// Input Key Validate
        /// </summary>
        /// <param name="tBox">TextBox object from Winform</param>
        /// <param name="e">KeyEventArgs e</param>
        /// <returns>int value -1 for valid</returns>
        public static int InputKeyValidate(System.Windows.Forms.TextBox textBox)
        {
            try
            {
                string str = textBox.Text;
               

                if (str.Length > 0)
                    if (str[0] == ' ')
                    {
                        SpreadFooting.MessageWindows.ErrorMessage errMessage = new MessageWindows.ErrorMessage("Inputs must be numeric.");
                        errMessage.Owner = System.Windows.Application.Current.MainWindow;
                        errMessage.Title = "Error";
                        errMessage.ShowDialog();
                        textBox.Focus();
                        return 0;
                    }

                
                str = str.Trim();

                // The WinForms overload forbids a shorter set of characters, so "12,5" or "1&2"
                // pass here but fail the WPF check.
                String invalidChar = " !@#$%^";

                char[] invalidInput = new char[invalidChar.Length];

                for (int i = 0; i < invalidChar.Length; i++)
                {
                    invalidInput[i] = invalidChar[i];
                }

                int indx = str.IndexOfAny(invalidInput, 0);

                if (indx != -1)
                {
                    SpreadFooting.MessageWindows.ErrorMessage errMessage = new MessageWindows.ErrorMessage("Inputs must be numeric.");
                    errMessage.Owner = System.Windows.Application.Current.MainWindow;
                    errMessage.Title = "Error";
                    errMessage.ShowDialog();
                    textBox.Focus();
                    return indx;
                }

            }
            catch (Exception)
            {
            }

            return -1;
        }


        /// <summary>
        /// Input Key Validate With Pound
        /// </summary>
        /// <param name="tBox">TextBox object from WPF</param>
        /// <param name="e">KeyEventArgs e</param>
        /// <returns>True if Valid</returns>
        public static int InputKeyValidateWithPound(TextBox textBox)
        {
            // Unlike InputKeyValidate, this has no try block and no leading-space test; '#' is not
            // in the forbidden set and is handled below.
            string str = textBox.Text;

            str = str.Trim();

            String invalidChar = "!@$%^";

            char[] invalidInput = new char[invalidChar.Length];

            for (int i = 0; i < invalidChar.Length; i++)
            {
                invalidInput[i] = invalidChar[i];
            }

            int indx = str.IndexOfAny(invalidInput, 0);

            SpreadFooting.MessageWindows.ErrorMessage errMessage;

            if (indx != -1)
            {
                errMessage = new MessageWindows.ErrorMessage("Invalid value for Size.");
                errMessage.Owner = System.Windows.Application.Current.MainWindow;
                errMessage.Title = "Error";
                errMessage.ShowDialog();
                textBox.Focus();
                return indx;
            }

            uint value = 0;

            int pindx = str.IndexOf('#', 0);

            if (pindx != -1)
            {

                int startIndex = str.IndexOf('#', 0);
                int endIndex = str.LastIndexOf('#', (str.Length - 1));

                // '#' is allowed only once and only as the first character, because both its first
                // and last index must be 0. "#5" passes, while "5#" and "##5" fail.
                if ((startIndex == 0) && (endIndex == 0))
                {

                    str = str.Replace("#", "");

                    // The TryParse result is not checked; a failed parse leaves value at 0, which
                    // the zero test below rejects.
                    uint.TryParse(str, out value);

                }
                else
                {
                    errMessage = new MessageWindows.ErrorMessage("Invalid value for Size.");
                    errMessage.Owner = System.Windows.Application.Current.MainWindow;
                    errMessage.Title = "Error";
                    errMessage.ShowDialog();
                    textBox.Focus();
                    return 0;
                }

            }
            else
            {
                uint.TryParse(str, out value);
            }

            // Zero, a negative number, a decimal such as "4.5" or any non-number all leave value
            // at 0 and are rejected with the same message.
            if (value == 0)
            {
                errMessage = new MessageWindows.ErrorMessage("Invalid value for Size.");
                errMessage.Owner = System.Windows.Application.Current.MainWindow;
                errMessage.Title = "Error";
                errMessage.ShowDialog();
                textBox.Focus();
                return 0;
            }

            return -1;

        }


        /// <summary> 
        /// Display Double Format Value
        /// </summary>
        /// <param name="val">double value</param>
        /// <returns>string value</returns>
        public static string DisplayFormatDoubleValue(double val)
        {
            string str = "";
            // Positive values are rounded by magnitude: below 0.001 or from 999999 up they use E2
            // notation, below 1 they get 3 decimals, below 10 get 2, below 999 get 1, and the rest
            // get 0. Examples: 0.12345 gives "0.123" and 123.456 gives "123.5".
            if (val >= 0)
            {
                str = "";
                if (val == 0)
                    str = (0).ToString();
                else if (val < 0.001)
                    str = String.Format("{0:E2}", val);
                else if (val < 1)
                    str = Math.Round(val, 3).ToString();
                else if (val < 10)
                    str = Math.Round(val, 2).ToString();
                else if (val < 999)
                    str = Math.Round(val, 1).ToString();
                else if (val < 999999)
                    str = Math.Round(val, 0).ToString();
                else
                    str = String.Format("{0:E2}", val);
            }
            else
            {
                // For a negative value, the sign is written first, then the magnitude goes through
                // the same bands as above: -0.5 gives "-0.5" and -1234.6 gives "-1235".
                str = "-";
                string val1 = (val).ToString();
                val1 = val1.TrimStart('-');
                double val2 = 0;

                if (val1.Length > 0)
                    double.TryParse(val1, out val2);
                else if (val2 == 0)
                    str = (0).ToString();

                if (val2 < 0.001)
                    str += String.Format("{0:E2}", val2);
                else if (val2 < 1)
                    str += Math.Round(val2, 3).ToString();
                else if (val2 < 10)
                    str += Math.Round(val2, 2).ToString();
                else if (val2 < 999)
                    str += Math.Round(val2, 1).ToString();
                else if (val2 < 999999)
                    str += Math.Round(val2, 0).ToString();
                else
                    str += String.Format("{0:E2}", val2);

            }
            return str;
        }


        /// <summary>
        /// Compares Two Double Values for >=,<=,>,<,==
        /// </summary>
        /// <param name="nVal1">First double value</param>
        /// <param name="nVal2">Second double value</param>
        /// <param name="flag">Constant int value</param>
        /// <returns>True if Ok</returns>
        public static bool FPointCompare(double nVal1, double nVal2, int flag)
        {
            bool result = false;

            // Flags: 40 is equal within 1E-06, 20 is nVal1 greater by more than 1E-06, 10 is nVal1
            // smaller by more than 1E-06, 30 is nVal1 less than or nearly equal, and 50 is nVal1
            // greater than or nearly equal. Any other flag returns false. Example:
            // FPointCompare(1.0000005, 1, 40) is true, and with flag 20 it is false.
            if (flag == 40)
                result = ((nVal2 - 1E-06) < nVal1) && (nVal1 < (nVal2 + 1E-06));

            if (flag == 20)
                result = (nVal1 > (nVal2 + 1E-06));

            if (flag == 10)
                result = (nVal2 > (nVal1 + 1E-06));

            if (flag == 30)
                result = (nVal1 < (nVal2 + 1E-06));

            if (flag == 50)
                result = (nVal2 - 1E-06) < nVal1;

            return result;
        }


        #endregion

        #endregion Methods 
    }

}
