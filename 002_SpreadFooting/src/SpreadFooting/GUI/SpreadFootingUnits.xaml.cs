/*
 * A modal window lets the user pick the unit for each quantity of a spread footing: loads, yield
 * stress, density, stresses, thickness and the phi angle. On load it copies the unit selections
 * from the shared SFDocument instance into the combo boxes, then multiplies the document's stored
 * lengths, loads, pressures, stresses and densities by that document's Conv factors. OK and Cancel
 * both divide the same values by the same factor products. OK also stores the chosen units, both
 * as the integers in m_UnitStruct and as entry positions in Com.units. The multiply in
 * Window_Loaded and the divides in the two button handlers must stay in step, value for value and
 * factor for factor.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using SpreadFooting.SFD;
using Footing;

namespace SpreadFooting.GUI
{
    /// <summary>
    /// Interaction logic for SpreadFootingUnits.xaml
    /// </summary>
    public partial class SpreadFootingUnits : Window
    {
        #region --- defined variables ---
        /// <summary>
        /// The shared document instance, taken from SFDocument.Instance. Every read and write in
        /// this window goes through it, so edits here change state that the rest of the program
        /// sees.
        /// </summary>
        private SpreadFooting.SFD.SFDocument m_SFDocumnet;
        /// <summary>
        /// A local copy of the document's unit selections, filled by GetUnitsStruct and read only
        /// by DisplayUnits. Until Window_Loaded runs it holds whatever a fresh UnitsStruct starts
        /// with.
        /// </summary>
        private UnitsStruct Struct;
        /// <summary>
        /// The three arrays fix the order of the combo entries. The integers in UnitsStruct and the
        /// preset buttons use that order as SelectedIndex, so reordering an array changes which
        /// unit every stored number selects.
        /// </summary>
        public string[] length;
        public string[] force;
        public string[] angle;
        #endregion
        #region --- construction ---
        public SpreadFootingUnits()
        {
            // Five length abbreviations at positions 0 to 4. The US preset uses positions 0 and 1
            // and the metric preset uses 3 and 4.
            length = new string[5];
            length[0] = "In";
            length[1] = "Ft";
            length[2] = "mm";
            length[3] = "cm";
            length[4] = "m";

            force = new string[7];
            force[0] = "Lb";
            force[1] = "K";
            force[2] = "T";
            force[3] = "kgf";
            force[4] = "N";
            force[5] = "kN";
            force[6] = "MT";

            angle = new string[2];
            angle[0] = "Rad";
            angle[1] = "Deg";

            // InitializeComponent creates the named combo boxes from the XAML, so it has to run
            // before any ItemsSource assignment below.
            InitializeComponent();

            // Several combos share one array instance as their source. Each combo keeps its own
            // selection, so they can show different units from the same list.
            cmb_LoadLength.ItemsSource = length;
            cmb_LoadForce.ItemsSource = force;
            cmb_YSLength.ItemsSource = length;
            cmb_YSForce.ItemsSource = force;
            cmb_DensityLength.ItemsSource = length;
            cmb_DensityForce.ItemsSource = force;
            cmb_StressLength.ItemsSource = length;
            cmb_StressForce.ItemsSource = force;
            cmb_ThicknessLength.ItemsSource = length;
            cmb_PhiAngle.ItemsSource = angle;

            // The singleton and the empty Struct are set up after the combos are bound. Nothing
            // reads them until Window_Loaded.
            m_SFDocumnet = SFDocument.Instance;
            Struct = new UnitsStruct();
            #endregion
        }
        #region --- methods ---
        /// <summary>
        /// Copies the ten unit fields one by one from the document's m_UnitStruct into the local
        /// Struct. DisplayUnits then works from this copy rather than from the document.
        /// </summary>
        public void GetUnitsStruct()
        {
            Struct.DensityForce = m_SFDocumnet.m_UnitStruct.DensityForce;
            Struct.DensityLength = m_SFDocumnet.m_UnitStruct.DensityLength;
            Struct.LoadsForce = m_SFDocumnet.m_UnitStruct.LoadsForce;
            Struct.LoadsLength = m_SFDocumnet.m_UnitStruct.LoadsLength;
            Struct.PhiAngle = m_SFDocumnet.m_UnitStruct.PhiAngle;
            Struct.StressesForce = m_SFDocumnet.m_UnitStruct.StressesForce;
            Struct.StressesLength = m_SFDocumnet.m_UnitStruct.StressesLength;
            Struct.ThicknessLength = m_SFDocumnet.m_UnitStruct.ThicknessLength;
            Struct.YieldStressForce = m_SFDocumnet.m_UnitStruct.YieldStressForce;
            Struct.YieldStressLength = m_SFDocumnet.m_UnitStruct.YieldStressLength;
        }

        /// <summary>
        /// Writes the user's choices back to the document in two forms. First it stores each
        /// quantity's unit as the integer that the document's GetUnitInteger methods return for the
        /// selected abbreviation. Then it stores the matching entry position in the document's Unit
        /// table into Com.units. Every combo needs a selection, because each selected value is
        /// turned into a string with ToString.
        /// </summary>
        public void SetUnitsStruct()
        {
            // The items are plain strings and no value path is set, so SelectedValue here and
            // SelectedItem below both yield the abbreviation string. Force combos go through
            // GetUnitIntegerForce, length combos through GetUnitIntegerLength, and the angle combo
            // through GetUnitIntegerAngle.
            m_SFDocumnet.m_UnitStruct.DensityForce = m_SFDocumnet.GetUnitIntegerForce(cmb_DensityForce.SelectedValue.ToString());
            m_SFDocumnet.m_UnitStruct.DensityLength = m_SFDocumnet.GetUnitIntegerLength(cmb_DensityLength.SelectedValue.ToString());
            m_SFDocumnet.m_UnitStruct.LoadsForce = m_SFDocumnet.GetUnitIntegerForce(cmb_LoadForce.SelectedValue.ToString());
            m_SFDocumnet.m_UnitStruct.LoadsLength = m_SFDocumnet.GetUnitIntegerLength(cmb_LoadLength.SelectedValue.ToString());
            m_SFDocumnet.m_UnitStruct.PhiAngle = m_SFDocumnet.GetUnitIntegerAngle(cmb_PhiAngle.SelectedValue.ToString());
            m_SFDocumnet.m_UnitStruct.StressesForce = m_SFDocumnet.GetUnitIntegerForce(cmb_StressForce.SelectedValue.ToString());
            m_SFDocumnet.m_UnitStruct.StressesLength = m_SFDocumnet.GetUnitIntegerLength(cmb_StressLength.SelectedValue.ToString());
            m_SFDocumnet.m_UnitStruct.ThicknessLength = m_SFDocumnet.GetUnitIntegerLength(cmb_ThicknessLength.SelectedValue.ToString());
            m_SFDocumnet.m_UnitStruct.YieldStressForce = m_SFDocumnet.GetUnitIntegerForce(cmb_YSForce.SelectedValue.ToString());
            m_SFDocumnet.m_UnitStruct.YieldStressLength = m_SFDocumnet.GetUnitIntegerLength(cmb_YSLength.SelectedValue.ToString());

            //===================================
            //-- Initialize SpreadFoot structure
            //-- of Configuration structure.
            //===================================
            m_SFDocumnet.Com.units[0] = this.get_unit_index(cmb_LoadLength.SelectedItem.ToString());
            // Slots 0 to 9 of Com.units follow a fixed order: load length, load force, yield
            // stress length and force, density length and force, stress length and force,
            // thickness length, and phi angle.
            m_SFDocumnet.Com.units[1] = this.get_unit_index(cmb_LoadForce.SelectedItem.ToString());
            m_SFDocumnet.Com.units[2] = this.get_unit_index(cmb_YSLength.SelectedItem.ToString());
            m_SFDocumnet.Com.units[3] = this.get_unit_index(cmb_YSForce.SelectedItem.ToString());
            m_SFDocumnet.Com.units[4] = this.get_unit_index(cmb_DensityLength.SelectedItem.ToString());
            m_SFDocumnet.Com.units[5] = this.get_unit_index(cmb_DensityForce.SelectedItem.ToString());
            m_SFDocumnet.Com.units[6] = this.get_unit_index(cmb_StressLength.SelectedItem.ToString());
            m_SFDocumnet.Com.units[7] = this.get_unit_index(cmb_StressForce.SelectedItem.ToString());
            m_SFDocumnet.Com.units[8] = this.get_unit_index(cmb_ThicknessLength.SelectedItem.ToString());
            m_SFDocumnet.Com.units[9] = this.get_unit_index(cmb_PhiAngle.SelectedItem.ToString());
        }

        /// <summary>
        /// Finds the position in the document's Unit table whose abbr equals the given string, with
        /// spaces trimmed on both sides, and returns it as a short. If nothing matches it returns
        /// 0, which looks the same as a match at entry 0. If two entries share an abbreviation, the
        /// first one wins.
        /// </summary>
        public short get_unit_index(string str)
        {
            short iRes = 0;
            short i;
            try
            {
                // The loop reads fixed positions 0 to 21, so the Unit table needs at least 22
                // entries. A shorter table throws inside the try, and the method reports it and
                // returns 0.
                for (i = 0; i <= 21; i++)
                {
                    if (m_SFDocumnet.Unit[i].abbr.Trim() == str.Trim())
                    {
                        iRes = i;
                        break;
                    }
                }
                // On success the position found, or 0, is returned straight from inside the try.
                return iRes;
            }
            catch (Exception e)
            {
                // Any exception, for example from a null string or a missing entry, is shown to
                // the user in a message box and not rethrown. The caller still gets iRes, which is
                // 0 unless a match was found before the failure.
                MessageBox.Show("Exception: " + e.Message);
            }
            return iRes;
        }

        /// <summary>
        /// Returns the first position in the combo's item list whose text, trimmed, equals the
        /// trimmed string. For example, items "In", "Ft", "mm" with " Ft " give 1. No match, an
        /// empty list or a null string gives 0, and a null string also shows an exception message.
        /// </summary>
        public int get_cmb_index(string str, ComboBox cmb_list)
        {

            int iRes = 0;
            int i;
            try
            {
                for (i = 0; i <= cmb_list.Items.Count - 1; i++)
                {
                    if (str.Trim() == cmb_list.Items[i].ToString().Trim())
                    {
                        iRes = i;
                        break;
                    }
                }
                return iRes;
            }
            catch (Exception e)
            {
                MessageBox.Show("Exception: " + e.Message);
            }
            return iRes;
        }

        /// <summary>
        /// Sets each combo's SelectedIndex straight from the stored integer. So whatever
        /// GetUnitInteger returned in SetUnitsStruct must be a position in the matching array: 0 to
        /// 4 for length, 0 to 6 for force, 0 or 1 for angle. WPF shows no selection for an index of
        /// -1.
        /// </summary>
        private void DisplayUnits()
        {
            cmb_DensityForce.SelectedIndex = Struct.DensityForce;
            cmb_DensityLength.SelectedIndex = Struct.DensityLength;
            cmb_LoadForce.SelectedIndex = Struct.LoadsForce;
            cmb_LoadLength.SelectedIndex = Struct.LoadsLength;
            cmb_PhiAngle.SelectedIndex = Struct.PhiAngle;
            cmb_StressForce.SelectedIndex = Struct.StressesForce;
            cmb_StressLength.SelectedIndex = Struct.StressesLength;
            cmb_ThicknessLength.SelectedIndex = Struct.ThicknessLength;
            cmb_YSForce.SelectedIndex = Struct.YieldStressForce;
            cmb_YSLength.SelectedIndex = Struct.YieldStressLength;
        }
        #endregion
        #region --- event handlers ---
        /// <summary>
        /// Runs once when the window appears. It shows the stored units, then rescales the
        /// document's values by the Conv factors. Cancel and OK later divide by the same factors.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // GetUnitsStruct has to come first, because DisplayUnits reads Struct. In the other
            // order the combos would show the values of a fresh UnitsStruct.
            GetUnitsStruct();
            DisplayUnits();

            cmb_LoadLength.Focus();

            // The max and min dimensions, column offsets, footing size and footing depth are each
            // multiplied by Conv0 alone.
            m_SFDocumnet.m_MaxMinStruct.MaxDimX = m_SFDocumnet.m_MaxMinStruct.MaxDimX * m_SFDocumnet.Conv0;
            m_SFDocumnet.m_MaxMinStruct.MaxDimZ = m_SFDocumnet.m_MaxMinStruct.MaxDimZ * m_SFDocumnet.Conv0;
            m_SFDocumnet.m_MaxMinStruct.MinDimX = m_SFDocumnet.m_MaxMinStruct.MinDimX * m_SFDocumnet.Conv0;
            m_SFDocumnet.m_MaxMinStruct.MinDimZ = m_SFDocumnet.m_MaxMinStruct.MinDimZ * m_SFDocumnet.Conv0;

            int iKey;
            double d_value;
            // The loop walks the dictionary's keys but only assigns fields of the value stored
            // under the current key. It never adds or removes keys, so enumerating while writing
            // is allowed here.
            foreach (KeyValuePair<int, ColumnLoadsStruct> valuePair in m_SFDocumnet.m_LoadsArray)
            {
                iKey = valuePair.Key;

                // The X and Z dead, live, wind, roof and seismic values are scaled by Conv1 times
                // Conv0. For example, with Conv1 = 3 and Conv0 = 2, an XDead of 10 becomes 60.
                d_value = m_SFDocumnet.Conv1 * m_SFDocumnet.Conv0;
                m_SFDocumnet.m_LoadsArray[iKey].XDead = m_SFDocumnet.m_LoadsArray[iKey].XDead * d_value;
                m_SFDocumnet.m_LoadsArray[iKey].XLive = m_SFDocumnet.m_LoadsArray[iKey].XLive * d_value;
                m_SFDocumnet.m_LoadsArray[iKey].XWind = m_SFDocumnet.m_LoadsArray[iKey].XWind * d_value;

                m_SFDocumnet.m_LoadsArray[iKey].ZDead = m_SFDocumnet.m_LoadsArray[iKey].ZDead * d_value;
                m_SFDocumnet.m_LoadsArray[iKey].ZLive = m_SFDocumnet.m_LoadsArray[iKey].ZLive * d_value;
                m_SFDocumnet.m_LoadsArray[iKey].ZWind = m_SFDocumnet.m_LoadsArray[iKey].ZWind * d_value;

                m_SFDocumnet.m_LoadsArray[iKey].XRoof = m_SFDocumnet.m_LoadsArray[iKey].XRoof * d_value;
                m_SFDocumnet.m_LoadsArray[iKey].ZRoof = m_SFDocumnet.m_LoadsArray[iKey].ZRoof * d_value;
                m_SFDocumnet.m_LoadsArray[iKey].XSeismic = m_SFDocumnet.m_LoadsArray[iKey].XSeismic * d_value;
                m_SFDocumnet.m_LoadsArray[iKey].ZSeismic = m_SFDocumnet.m_LoadsArray[iKey].ZSeismic * d_value;

                // The vertical loads and the X and Z horizontal loads are scaled by Conv1 alone,
                // not by the Conv1 times Conv0 product used above.
                m_SFDocumnet.m_LoadsArray[iKey].VertLd = m_SFDocumnet.m_LoadsArray[iKey].VertLd * m_SFDocumnet.Conv1;
                m_SFDocumnet.m_LoadsArray[iKey].VertLive = m_SFDocumnet.m_LoadsArray[iKey].VertLive * m_SFDocumnet.Conv1;
                m_SFDocumnet.m_LoadsArray[iKey].VertWind = m_SFDocumnet.m_LoadsArray[iKey].VertWind * m_SFDocumnet.Conv1;
                m_SFDocumnet.m_LoadsArray[iKey].VertRoof = m_SFDocumnet.m_LoadsArray[iKey].VertRoof * m_SFDocumnet.Conv1;
                m_SFDocumnet.m_LoadsArray[iKey].VertSeismic = m_SFDocumnet.m_LoadsArray[iKey].VertSeismic * m_SFDocumnet.Conv1;

                m_SFDocumnet.m_LoadsArray[iKey].XHoriz = m_SFDocumnet.m_LoadsArray[iKey].XHoriz * m_SFDocumnet.Conv1;
                m_SFDocumnet.m_LoadsArray[iKey].ZHoriz = m_SFDocumnet.m_LoadsArray[iKey].ZHoriz * m_SFDocumnet.Conv1;
            }

            // The four Quad values and, below, FlexuralSoil and VerticalSoil use Conv1 divided by
            // Conv0 twice. With Conv1 = 3 and Conv0 = 2 the factor is 0.75, so a Quad1 of 4
            // becomes 3. d_valu3 is the same product computed again.
            double d_valu2 = m_SFDocumnet.Conv1 / m_SFDocumnet.Conv0 / m_SFDocumnet.Conv0;
            m_SFDocumnet.m_SLoadsStruct.Quad3 = m_SFDocumnet.m_SLoadsStruct.Quad3 * d_valu2;
            m_SFDocumnet.m_SLoadsStruct.Quad4 = m_SFDocumnet.m_SLoadsStruct.Quad4 * d_valu2;
            m_SFDocumnet.m_SLoadsStruct.Quad2 = m_SFDocumnet.m_SLoadsStruct.Quad2 * d_valu2;
            m_SFDocumnet.m_SLoadsStruct.Quad1 = m_SFDocumnet.m_SLoadsStruct.Quad1 * d_valu2;

            double d_valu3 = m_SFDocumnet.Conv1 / m_SFDocumnet.Conv0 / m_SFDocumnet.Conv0;
            m_SFDocumnet.m_FDataStruct.FlexuralSoil = m_SFDocumnet.m_FDataStruct.FlexuralSoil * d_valu3;
            m_SFDocumnet.m_FDataStruct.VerticalSoil = m_SFDocumnet.m_FDataStruct.VerticalSoil * d_valu3;

            // Column offsets, footing dimensions and footing depth take the single Conv0 factor,
            // the same as the max and min dimensions at the top of this method.
            m_SFDocumnet.m_FDataStruct.ColumnOffsetX = m_SFDocumnet.m_FDataStruct.ColumnOffsetX * m_SFDocumnet.Conv0;
            m_SFDocumnet.m_FDataStruct.ColumnOffsetZ = m_SFDocumnet.m_FDataStruct.ColumnOffsetZ * m_SFDocumnet.Conv0;

            m_SFDocumnet.m_FDataStruct.FootingDimX = m_SFDocumnet.m_FDataStruct.FootingDimX * m_SFDocumnet.Conv0;
            m_SFDocumnet.m_FDataStruct.FootingDimZ = m_SFDocumnet.m_FDataStruct.FootingDimZ * m_SFDocumnet.Conv0;

            m_SFDocumnet.m_SoilPStruct.FootingDepth = m_SFDocumnet.m_SoilPStruct.FootingDepth * m_SFDocumnet.Conv0;

            // SteelFy, ConcreteFc and ColumnFc use Conv3 divided twice by Conv2. Density uses
            // Conv5 divided three times by Conv4. For example, with Conv5 = 8 and Conv4 = 2 that
            // factor is 1.
            double d_valu4 = m_SFDocumnet.Conv3 / m_SFDocumnet.Conv2 / m_SFDocumnet.Conv2;
            double d_density = m_SFDocumnet.Conv5 / m_SFDocumnet.Conv4 / m_SFDocumnet.Conv4 / m_SFDocumnet.Conv4;
            m_SFDocumnet.m_MPropStruct.SteelFy = m_SFDocumnet.m_MPropStruct.SteelFy * d_valu4;
            m_SFDocumnet.m_MPropStruct.ConcreteFc = m_SFDocumnet.m_MPropStruct.ConcreteFc * d_valu4;
            m_SFDocumnet.m_MPropStruct.Density = m_SFDocumnet.m_MPropStruct.Density * d_density;
            m_SFDocumnet.m_MPropStruct.ColumnFc = m_SFDocumnet.m_MPropStruct.ColumnFc * d_valu4;

            // Soil density uses the same triple division as d_density. Soil cohesion divides by
            // Conv4 only twice, so with Conv5 = 8 and Conv4 = 2 it gets 2 and not 1.
            double d_valu5 = m_SFDocumnet.Conv5 / m_SFDocumnet.Conv4 / m_SFDocumnet.Conv4 / m_SFDocumnet.Conv4;
            double d_valu6 = m_SFDocumnet.Conv5 / m_SFDocumnet.Conv4 / m_SFDocumnet.Conv4;
            m_SFDocumnet.m_SoilPStruct.SoilDensity = m_SFDocumnet.m_SoilPStruct.SoilDensity * d_valu5;
            m_SFDocumnet.m_SoilPStruct.SoilCohesion = m_SFDocumnet.m_SoilPStruct.SoilCohesion * d_valu6;
            // PhiAngle is scaled by Conv9 alone. Conv9 has the same number as the phi slot, 9, of
            // Com.units.
            m_SFDocumnet.m_SoilPStruct.PhiAngle = m_SFDocumnet.m_SoilPStruct.PhiAngle * m_SFDocumnet.Conv9;

            // The design increments, column dimensions, bottom and top steel offsets, minimum
            // thickness and base plate dimensions all take Conv8. Conv8 has the same number as the
            // thickness slot, 8, of Com.units.
            m_SFDocumnet.m_DesignIncrementStruct.IncrementL = m_SFDocumnet.m_DesignIncrementStruct.IncrementL * m_SFDocumnet.Conv8;
            m_SFDocumnet.m_DesignIncrementStruct.IncrementT = m_SFDocumnet.m_DesignIncrementStruct.IncrementT * m_SFDocumnet.Conv8;
            m_SFDocumnet.m_DesignIncrementStruct.IncrementK = m_SFDocumnet.m_DesignIncrementStruct.IncrementK * m_SFDocumnet.Conv8;

            m_SFDocumnet.m_FDataStruct.ColDimsX = m_SFDocumnet.m_FDataStruct.ColDimsX * m_SFDocumnet.Conv8;
            m_SFDocumnet.m_FDataStruct.ColDimsZ = m_SFDocumnet.m_FDataStruct.ColDimsZ * m_SFDocumnet.Conv8;

            m_SFDocumnet.m_FDataStruct.BotSteelOffsetX = m_SFDocumnet.m_FDataStruct.BotSteelOffsetX * m_SFDocumnet.Conv8;
            m_SFDocumnet.m_FDataStruct.BotSteelOffsetZ = m_SFDocumnet.m_FDataStruct.BotSteelOffsetZ * m_SFDocumnet.Conv8;

            m_SFDocumnet.m_FDataStruct.MinThick = m_SFDocumnet.m_FDataStruct.MinThick * m_SFDocumnet.Conv8;

            m_SFDocumnet.m_FDataStruct.BasePlateDimX = m_SFDocumnet.m_FDataStruct.BasePlateDimX * m_SFDocumnet.Conv8;
            m_SFDocumnet.m_FDataStruct.BasePlateDimZ = m_SFDocumnet.m_FDataStruct.BasePlateDimZ * m_SFDocumnet.Conv8;

            m_SFDocumnet.m_FDataStruct.TopSteelOffsetX = m_SFDocumnet.m_FDataStruct.TopSteelOffsetX * m_SFDocumnet.Conv8;
            m_SFDocumnet.m_FDataStruct.TopSteelOffsetZ = m_SFDocumnet.m_FDataStruct.TopSteelOffsetZ * m_SFDocumnet.Conv8;
        }

        /// <summary>
        /// Stores the new units, marks the document as modified, then divides every value that
        /// Window_Loaded multiplied, using the same factor products, and closes the window. The
        /// Conv values are read here after SetUnitsStruct has run.
        /// </summary>
        private void btn_SFUnitOK_Click(object sender, RoutedEventArgs e)
        {
            // SetUnitsStruct runs before the divisions below, so they use whatever Conv values the
            // document reports after the new units are stored.
            SetUnitsStruct();
            // Sets the modified flag on the document whether or not any selection actually
            // changed.
            m_SFDocumnet.m_FileWasModified = true;

            // Each line from here to the Close call mirrors one multiplication in Window_Loaded,
            // in the same groups. A value added to one handler needs the matching line in all
            // three.
            m_SFDocumnet.m_MaxMinStruct.MaxDimX = m_SFDocumnet.m_MaxMinStruct.MaxDimX / m_SFDocumnet.Conv0;
            m_SFDocumnet.m_MaxMinStruct.MaxDimZ = m_SFDocumnet.m_MaxMinStruct.MaxDimZ / m_SFDocumnet.Conv0;
            m_SFDocumnet.m_MaxMinStruct.MinDimX = m_SFDocumnet.m_MaxMinStruct.MinDimX / m_SFDocumnet.Conv0;
            m_SFDocumnet.m_MaxMinStruct.MinDimZ = m_SFDocumnet.m_MaxMinStruct.MinDimZ / m_SFDocumnet.Conv0;

            int iKey;
            double d_value;
            foreach (KeyValuePair<int, ColumnLoadsStruct> valuePair in m_SFDocumnet.m_LoadsArray)
            {
                iKey = valuePair.Key;

                // This is the Conv1 times Conv0 product again. For example, with Conv1 = 3 and
                // Conv0 = 2, an XDead of 60 goes back to 10 if the factors are unchanged.
                d_value = m_SFDocumnet.Conv1 * m_SFDocumnet.Conv0;
                m_SFDocumnet.m_LoadsArray[iKey].XDead = m_SFDocumnet.m_LoadsArray[iKey].XDead / d_value;
                m_SFDocumnet.m_LoadsArray[iKey].XLive = m_SFDocumnet.m_LoadsArray[iKey].XLive / d_value;
                m_SFDocumnet.m_LoadsArray[iKey].XWind = m_SFDocumnet.m_LoadsArray[iKey].XWind / d_value;

                m_SFDocumnet.m_LoadsArray[iKey].ZDead = m_SFDocumnet.m_LoadsArray[iKey].ZDead / d_value;
                m_SFDocumnet.m_LoadsArray[iKey].ZLive = m_SFDocumnet.m_LoadsArray[iKey].ZLive / d_value;
                m_SFDocumnet.m_LoadsArray[iKey].ZWind = m_SFDocumnet.m_LoadsArray[iKey].ZWind / d_value;

                m_SFDocumnet.m_LoadsArray[iKey].XRoof = m_SFDocumnet.m_LoadsArray[iKey].XRoof / d_value;
                m_SFDocumnet.m_LoadsArray[iKey].ZRoof = m_SFDocumnet.m_LoadsArray[iKey].ZRoof / d_value;
                m_SFDocumnet.m_LoadsArray[iKey].XSeismic = m_SFDocumnet.m_LoadsArray[iKey].XSeismic / d_value;
                m_SFDocumnet.m_LoadsArray[iKey].ZSeismic = m_SFDocumnet.m_LoadsArray[iKey].ZSeismic / d_value;

                m_SFDocumnet.m_LoadsArray[iKey].VertLd = m_SFDocumnet.m_LoadsArray[iKey].VertLd / m_SFDocumnet.Conv1;
                m_SFDocumnet.m_LoadsArray[iKey].VertLive = m_SFDocumnet.m_LoadsArray[iKey].VertLive / m_SFDocumnet.Conv1;
                m_SFDocumnet.m_LoadsArray[iKey].VertWind = m_SFDocumnet.m_LoadsArray[iKey].VertWind / m_SFDocumnet.Conv1;
                m_SFDocumnet.m_LoadsArray[iKey].VertRoof = m_SFDocumnet.m_LoadsArray[iKey].VertRoof / m_SFDocumnet.Conv1;
                m_SFDocumnet.m_LoadsArray[iKey].VertSeismic = m_SFDocumnet.m_LoadsArray[iKey].VertSeismic / m_SFDocumnet.Conv1;

                m_SFDocumnet.m_LoadsArray[iKey].XHoriz = m_SFDocumnet.m_LoadsArray[iKey].XHoriz / m_SFDocumnet.Conv1;
                m_SFDocumnet.m_LoadsArray[iKey].ZHoriz = m_SFDocumnet.m_LoadsArray[iKey].ZHoriz / m_SFDocumnet.Conv1;
            }

            // The pressure factor is divided out here rather than multiplied. With the earlier
            // example factor of 0.75, a Quad1 of 3 becomes 4.
            double d_valu2 = m_SFDocumnet.Conv1 / m_SFDocumnet.Conv0 / m_SFDocumnet.Conv0;
            m_SFDocumnet.m_SLoadsStruct.Quad3 = m_SFDocumnet.m_SLoadsStruct.Quad3 / d_valu2;
            m_SFDocumnet.m_SLoadsStruct.Quad4 = m_SFDocumnet.m_SLoadsStruct.Quad4 / d_valu2;
            m_SFDocumnet.m_SLoadsStruct.Quad2 = m_SFDocumnet.m_SLoadsStruct.Quad2 / d_valu2;
            m_SFDocumnet.m_SLoadsStruct.Quad1 = m_SFDocumnet.m_SLoadsStruct.Quad1 / d_valu2;

            double d_valu3 = m_SFDocumnet.Conv1 / m_SFDocumnet.Conv0 / m_SFDocumnet.Conv0;
            m_SFDocumnet.m_FDataStruct.FlexuralSoil = m_SFDocumnet.m_FDataStruct.FlexuralSoil / d_valu3;
            m_SFDocumnet.m_FDataStruct.VerticalSoil = m_SFDocumnet.m_FDataStruct.VerticalSoil / d_valu3;

            m_SFDocumnet.m_FDataStruct.ColumnOffsetX = m_SFDocumnet.m_FDataStruct.ColumnOffsetX / m_SFDocumnet.Conv0;
            m_SFDocumnet.m_FDataStruct.ColumnOffsetZ = m_SFDocumnet.m_FDataStruct.ColumnOffsetZ / m_SFDocumnet.Conv0;

            m_SFDocumnet.m_FDataStruct.FootingDimX = m_SFDocumnet.m_FDataStruct.FootingDimX / m_SFDocumnet.Conv0;
            m_SFDocumnet.m_FDataStruct.FootingDimZ = m_SFDocumnet.m_FDataStruct.FootingDimZ / m_SFDocumnet.Conv0;

            m_SFDocumnet.m_SoilPStruct.FootingDepth = m_SFDocumnet.m_SoilPStruct.FootingDepth / m_SFDocumnet.Conv0;

            double d_valu4 = m_SFDocumnet.Conv3 / m_SFDocumnet.Conv2 / m_SFDocumnet.Conv2;
            double d_density = m_SFDocumnet.Conv5 / m_SFDocumnet.Conv4 / m_SFDocumnet.Conv4 / m_SFDocumnet.Conv4;
            m_SFDocumnet.m_MPropStruct.SteelFy = m_SFDocumnet.m_MPropStruct.SteelFy / d_valu4;
            m_SFDocumnet.m_MPropStruct.ConcreteFc = m_SFDocumnet.m_MPropStruct.ConcreteFc / d_valu4;
            m_SFDocumnet.m_MPropStruct.Density = m_SFDocumnet.m_MPropStruct.Density / d_density;
            m_SFDocumnet.m_MPropStruct.ColumnFc = m_SFDocumnet.m_MPropStruct.ColumnFc / d_valu4;

            double d_valu5 = m_SFDocumnet.Conv5 / m_SFDocumnet.Conv4 / m_SFDocumnet.Conv4 / m_SFDocumnet.Conv4;
            double d_valu6 = m_SFDocumnet.Conv5 / m_SFDocumnet.Conv4 / m_SFDocumnet.Conv4;
            m_SFDocumnet.m_SoilPStruct.SoilDensity = m_SFDocumnet.m_SoilPStruct.SoilDensity / d_valu5;
            m_SFDocumnet.m_SoilPStruct.SoilCohesion = m_SFDocumnet.m_SoilPStruct.SoilCohesion / d_valu6;
            m_SFDocumnet.m_SoilPStruct.PhiAngle = m_SFDocumnet.m_SoilPStruct.PhiAngle / m_SFDocumnet.Conv9;

            m_SFDocumnet.m_DesignIncrementStruct.IncrementL = m_SFDocumnet.m_DesignIncrementStruct.IncrementL / m_SFDocumnet.Conv8;
            m_SFDocumnet.m_DesignIncrementStruct.IncrementT = m_SFDocumnet.m_DesignIncrementStruct.IncrementT / m_SFDocumnet.Conv8;
            m_SFDocumnet.m_DesignIncrementStruct.IncrementK = m_SFDocumnet.m_DesignIncrementStruct.IncrementK / m_SFDocumnet.Conv8;

            m_SFDocumnet.m_FDataStruct.ColDimsX = m_SFDocumnet.m_FDataStruct.ColDimsX / m_SFDocumnet.Conv8;
            m_SFDocumnet.m_FDataStruct.ColDimsZ = m_SFDocumnet.m_FDataStruct.ColDimsZ / m_SFDocumnet.Conv8;

            m_SFDocumnet.m_FDataStruct.BotSteelOffsetX = m_SFDocumnet.m_FDataStruct.BotSteelOffsetX / m_SFDocumnet.Conv8;
            m_SFDocumnet.m_FDataStruct.BotSteelOffsetZ = m_SFDocumnet.m_FDataStruct.BotSteelOffsetZ / m_SFDocumnet.Conv8;

            m_SFDocumnet.m_FDataStruct.MinThick = m_SFDocumnet.m_FDataStruct.MinThick / m_SFDocumnet.Conv8;

            m_SFDocumnet.m_FDataStruct.BasePlateDimX = m_SFDocumnet.m_FDataStruct.BasePlateDimX / m_SFDocumnet.Conv8;
            m_SFDocumnet.m_FDataStruct.BasePlateDimZ = m_SFDocumnet.m_FDataStruct.BasePlateDimZ / m_SFDocumnet.Conv8;

            m_SFDocumnet.m_FDataStruct.TopSteelOffsetX = m_SFDocumnet.m_FDataStruct.TopSteelOffsetX / m_SFDocumnet.Conv8;
            m_SFDocumnet.m_FDataStruct.TopSteelOffsetZ = m_SFDocumnet.m_FDataStruct.TopSteelOffsetZ / m_SFDocumnet.Conv8;

            // Close runs only after all divisions are done, so the document is left with divided
            // values whether or not anything reads them while the window is closing.
            this.Close();
        }

        /// <summary>
        /// Does not call SetUnitsStruct, so the document's unit fields stay as they were. It
        /// divides every value that Window_Loaded multiplied and then closes. This restores the
        /// original numbers as long as the Conv values read the same as they did at load.
        /// </summary>
        private void btn_SFUnitCancel_Click(object sender, RoutedEventArgs e)
        {
            // These lines match the OK handler's divisions line for line. The only difference is
            // that no units are stored and the modified flag is not set.
            m_SFDocumnet.m_MaxMinStruct.MaxDimX = m_SFDocumnet.m_MaxMinStruct.MaxDimX / m_SFDocumnet.Conv0;
            m_SFDocumnet.m_MaxMinStruct.MaxDimZ = m_SFDocumnet.m_MaxMinStruct.MaxDimZ / m_SFDocumnet.Conv0;
            m_SFDocumnet.m_MaxMinStruct.MinDimX = m_SFDocumnet.m_MaxMinStruct.MinDimX / m_SFDocumnet.Conv0;
            m_SFDocumnet.m_MaxMinStruct.MinDimZ = m_SFDocumnet.m_MaxMinStruct.MinDimZ / m_SFDocumnet.Conv0;

            int iKey;
            double d_value;
            foreach (KeyValuePair<int, ColumnLoadsStruct> valuePair in m_SFDocumnet.m_LoadsArray)
            {
                iKey = valuePair.Key;
                d_value = m_SFDocumnet.Conv1 * m_SFDocumnet.Conv0;
                m_SFDocumnet.m_LoadsArray[iKey].XDead = m_SFDocumnet.m_LoadsArray[iKey].XDead / d_value;
                m_SFDocumnet.m_LoadsArray[iKey].XLive = m_SFDocumnet.m_LoadsArray[iKey].XLive / d_value;
                m_SFDocumnet.m_LoadsArray[iKey].XWind = m_SFDocumnet.m_LoadsArray[iKey].XWind / d_value;

                m_SFDocumnet.m_LoadsArray[iKey].ZDead = m_SFDocumnet.m_LoadsArray[iKey].ZDead / d_value;
                m_SFDocumnet.m_LoadsArray[iKey].ZLive = m_SFDocumnet.m_LoadsArray[iKey].ZLive / d_value;
                m_SFDocumnet.m_LoadsArray[iKey].ZWind = m_SFDocumnet.m_LoadsArray[iKey].ZWind / d_value;

                m_SFDocumnet.m_LoadsArray[iKey].XRoof = m_SFDocumnet.m_LoadsArray[iKey].XRoof / d_value;
                m_SFDocumnet.m_LoadsArray[iKey].ZRoof = m_SFDocumnet.m_LoadsArray[iKey].ZRoof / d_value;
                m_SFDocumnet.m_LoadsArray[iKey].XSeismic = m_SFDocumnet.m_LoadsArray[iKey].XSeismic / d_value;
                m_SFDocumnet.m_LoadsArray[iKey].ZSeismic = m_SFDocumnet.m_LoadsArray[iKey].ZSeismic / d_value;

                m_SFDocumnet.m_LoadsArray[iKey].VertLd = m_SFDocumnet.m_LoadsArray[iKey].VertLd / m_SFDocumnet.Conv1;
                m_SFDocumnet.m_LoadsArray[iKey].VertLive = m_SFDocumnet.m_LoadsArray[iKey].VertLive / m_SFDocumnet.Conv1;
                m_SFDocumnet.m_LoadsArray[iKey].VertWind = m_SFDocumnet.m_LoadsArray[iKey].VertWind / m_SFDocumnet.Conv1;
                m_SFDocumnet.m_LoadsArray[iKey].VertRoof = m_SFDocumnet.m_LoadsArray[iKey].VertRoof / m_SFDocumnet.Conv1;
                m_SFDocumnet.m_LoadsArray[iKey].VertSeismic = m_SFDocumnet.m_LoadsArray[iKey].VertSeismic / m_SFDocumnet.Conv1;

                m_SFDocumnet.m_LoadsArray[iKey].XHoriz = m_SFDocumnet.m_LoadsArray[iKey].XHoriz / m_SFDocumnet.Conv1;
                m_SFDocumnet.m_LoadsArray[iKey].ZHoriz = m_SFDocumnet.m_LoadsArray[iKey].ZHoriz / m_SFDocumnet.Conv1;
            }

            double d_valu2 = m_SFDocumnet.Conv1 / m_SFDocumnet.Conv0 / m_SFDocumnet.Conv0;
            m_SFDocumnet.m_SLoadsStruct.Quad3 = m_SFDocumnet.m_SLoadsStruct.Quad3 / d_valu2;
            m_SFDocumnet.m_SLoadsStruct.Quad4 = m_SFDocumnet.m_SLoadsStruct.Quad4 / d_valu2;
            m_SFDocumnet.m_SLoadsStruct.Quad2 = m_SFDocumnet.m_SLoadsStruct.Quad2 / d_valu2;
            m_SFDocumnet.m_SLoadsStruct.Quad1 = m_SFDocumnet.m_SLoadsStruct.Quad1 / d_valu2;

            double d_valu3 = m_SFDocumnet.Conv1 / m_SFDocumnet.Conv0 / m_SFDocumnet.Conv0;
            m_SFDocumnet.m_FDataStruct.FlexuralSoil = m_SFDocumnet.m_FDataStruct.FlexuralSoil / d_valu3;
            m_SFDocumnet.m_FDataStruct.VerticalSoil = m_SFDocumnet.m_FDataStruct.VerticalSoil / d_valu3;

            m_SFDocumnet.m_FDataStruct.ColumnOffsetX = m_SFDocumnet.m_FDataStruct.ColumnOffsetX / m_SFDocumnet.Conv0;
            m_SFDocumnet.m_FDataStruct.ColumnOffsetZ = m_SFDocumnet.m_FDataStruct.ColumnOffsetZ / m_SFDocumnet.Conv0;

            m_SFDocumnet.m_FDataStruct.FootingDimX = m_SFDocumnet.m_FDataStruct.FootingDimX / m_SFDocumnet.Conv0;
            m_SFDocumnet.m_FDataStruct.FootingDimZ = m_SFDocumnet.m_FDataStruct.FootingDimZ / m_SFDocumnet.Conv0;

            m_SFDocumnet.m_SoilPStruct.FootingDepth = m_SFDocumnet.m_SoilPStruct.FootingDepth / m_SFDocumnet.Conv0;

            double d_valu4 = m_SFDocumnet.Conv3 / m_SFDocumnet.Conv2 / m_SFDocumnet.Conv2;
            double d_density = m_SFDocumnet.Conv5 / m_SFDocumnet.Conv4 / m_SFDocumnet.Conv4 / m_SFDocumnet.Conv4;
            m_SFDocumnet.m_MPropStruct.SteelFy = m_SFDocumnet.m_MPropStruct.SteelFy / d_valu4;
            m_SFDocumnet.m_MPropStruct.ConcreteFc = m_SFDocumnet.m_MPropStruct.ConcreteFc / d_valu4;
            m_SFDocumnet.m_MPropStruct.Density = m_SFDocumnet.m_MPropStruct.Density / d_density;
            m_SFDocumnet.m_MPropStruct.ColumnFc = m_SFDocumnet.m_MPropStruct.ColumnFc / d_valu4;

            double d_valu5 = m_SFDocumnet.Conv5 / m_SFDocumnet.Conv4 / m_SFDocumnet.Conv4 / m_SFDocumnet.Conv4;
            double d_valu6 = m_SFDocumnet.Conv5 / m_SFDocumnet.Conv4 / m_SFDocumnet.Conv4;
            m_SFDocumnet.m_SoilPStruct.SoilDensity = m_SFDocumnet.m_SoilPStruct.SoilDensity / d_valu5;
            m_SFDocumnet.m_SoilPStruct.SoilCohesion = m_SFDocumnet.m_SoilPStruct.SoilCohesion / d_valu6;
            m_SFDocumnet.m_SoilPStruct.PhiAngle = m_SFDocumnet.m_SoilPStruct.PhiAngle / m_SFDocumnet.Conv9;

            m_SFDocumnet.m_DesignIncrementStruct.IncrementL = m_SFDocumnet.m_DesignIncrementStruct.IncrementL / m_SFDocumnet.Conv8;
            m_SFDocumnet.m_DesignIncrementStruct.IncrementT = m_SFDocumnet.m_DesignIncrementStruct.IncrementT / m_SFDocumnet.Conv8;
            m_SFDocumnet.m_DesignIncrementStruct.IncrementK = m_SFDocumnet.m_DesignIncrementStruct.IncrementK / m_SFDocumnet.Conv8;

            m_SFDocumnet.m_FDataStruct.ColDimsX = m_SFDocumnet.m_FDataStruct.ColDimsX / m_SFDocumnet.Conv8;
            m_SFDocumnet.m_FDataStruct.ColDimsZ = m_SFDocumnet.m_FDataStruct.ColDimsZ / m_SFDocumnet.Conv8;

            m_SFDocumnet.m_FDataStruct.BotSteelOffsetX = m_SFDocumnet.m_FDataStruct.BotSteelOffsetX / m_SFDocumnet.Conv8;
            m_SFDocumnet.m_FDataStruct.BotSteelOffsetZ = m_SFDocumnet.m_FDataStruct.BotSteelOffsetZ / m_SFDocumnet.Conv8;

            m_SFDocumnet.m_FDataStruct.MinThick = m_SFDocumnet.m_FDataStruct.MinThick / m_SFDocumnet.Conv8;

            m_SFDocumnet.m_FDataStruct.BasePlateDimX = m_SFDocumnet.m_FDataStruct.BasePlateDimX / m_SFDocumnet.Conv8;
            m_SFDocumnet.m_FDataStruct.BasePlateDimZ = m_SFDocumnet.m_FDataStruct.BasePlateDimZ / m_SFDocumnet.Conv8;

            m_SFDocumnet.m_FDataStruct.TopSteelOffsetX = m_SFDocumnet.m_FDataStruct.TopSteelOffsetX / m_SFDocumnet.Conv8;
            m_SFDocumnet.m_FDataStruct.TopSteelOffsetZ = m_SFDocumnet.m_FDataStruct.TopSteelOffsetZ / m_SFDocumnet.Conv8;

            // Close ends the dialog without saving any combo selection. The choices made in the
            // window are lost.
            this.Close();
        }

        /// <summary>
        /// Only changes the combo selections to a fixed US set. Nothing is written to the document
        /// until OK calls SetUnitsStruct.
        /// </summary>
        private void BtnUSUnits_Click(object sender, RoutedEventArgs e)
        {
            // Using the array order, this selects Lb and Ft for density, K and Ft for loads, Deg
            // for phi, K and In for stresses, In for thickness, and K and In for yield stress.
            cmb_DensityForce.SelectedIndex = 0;
            cmb_DensityLength.SelectedIndex = 1;
            cmb_LoadForce.SelectedIndex = 1;
            cmb_LoadLength.SelectedIndex = 1;
            cmb_PhiAngle.SelectedIndex = 1;
            cmb_StressForce.SelectedIndex = 1;
            cmb_StressLength.SelectedIndex = 0;
            cmb_ThicknessLength.SelectedIndex = 0;
            cmb_YSForce.SelectedIndex = 1;
            cmb_YSLength.SelectedIndex = 0;
        }

        /// <summary>
        /// Like the US preset, this only changes the selected indices, here to metric positions,
        /// and stores nothing until OK.
        /// </summary>
        private void BtnMetricUnits_Click(object sender, RoutedEventArgs e)
        {
            // Using the array order, kN at force position 5 and m at length position 4 are chosen
            // for density, loads, stresses and yield stress, and cm at position 3 for thickness.
            cmb_DensityForce.SelectedIndex = 5;
            cmb_DensityLength.SelectedIndex = 4;
            cmb_LoadForce.SelectedIndex = 5;
            cmb_LoadLength.SelectedIndex = 4;
            // Both presets choose position 1, Deg, for the phi angle.
            cmb_PhiAngle.SelectedIndex = 1;
            cmb_StressForce.SelectedIndex = 5;
            cmb_StressLength.SelectedIndex = 4;
            cmb_ThicknessLength.SelectedIndex = 3;
            cmb_YSForce.SelectedIndex = 5;
            cmb_YSLength.SelectedIndex = 4;
        }

        /// <summary>
        /// Lets the Escape key act like the Cancel button, including its divisions and the Close
        /// call. Other keys do nothing.
        /// </summary>
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                string sKey = e.Key.ToString();
                switch (sKey)
                {
                    // The key is matched by the name of its enum value. Any exception raised from
                    // the cancel path is caught and ignored here without a message.
                    case "Escape":
                        btn_SFUnitCancel_Click(sender, e);
                        break;
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
