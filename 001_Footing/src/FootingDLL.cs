/*
 * Drives one footing design run through a single shared ferunData instance. The caller first fills
 * it through the Set methods: units, dimensions, design criteria, load-combination strings, column
 * and surcharge loads, and job info. Most numeric inputs are scaled by CONV factors read from that
 * same instance. prf_dsgn then loads the bar table, copies the stored dimensions into a working
 * structure and runs the FTG stages in a fixed order. It repeats the FTG4AM/FTG4M check and the
 * FTG3AM/FTG3M recomputation at growing footing depths until a check returns nonzero, then
 * finishes the RTF report and opens it through the shell. Every return path of prf_dsgn calls
 * Dispose on the shared instance.
 */
using System;
using System.Collections.Generic;

using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows;
using System.IO;
using System.Diagnostics;


namespace Footing
{
    /// <summary>
    /// Keeps one reference to the shared ferunData; prf_dsgn works only from what the Set methods
    /// stored there, so they are called before it.
    /// </summary>
    public class FootingDLL : IDisposable
    {
        // This instance variable is a singleton object that is used by all the methods in this class 
        private ferunData m_ferunData = null;

        // Variable to be used for getting Factor Values
        private double FactorValue = 0.0;
        
        /// <summary>
        /// Set to 1090 only when fetching the shared instance throws; the constructor swallows that
        /// exception, so construction succeeds with m_ferunData left null.
        /// </summary>
        int m_InitError;
       
        public FootingDLL()
	    {
            // Initialise the singleton object containing all global variables
            try
            {
                // Every setter and prf_dsgn reads and writes through this one reference to the
                // instance exposed by ferunData.Instance.
                m_ferunData = ferunData.Instance;
                FactorValue = 0;
            }
            catch (System.Exception)
            {
                m_InitError = 1090;
            }
	    }

        //using the units array, set the units variables
        public void SetUnits(String[] UnitsArr)
        {             
            // The ten UnitsArr entries go to fixed Com.units slots, not in array order. Entries 0,
            // 2, 4, 6 and 8 are lengths, 1, 3, 5 and 9 are forces, and 7 is the angle. UnitsArr
            // needs at least ten elements or indexing throws IndexOutOfRangeException, and any
            // unrecognised string stores -1.
            m_ferunData.Com.units[0] = GetUnitIntegerLength(UnitsArr[0]); //Dimension_length
            m_ferunData.Com.units[2] = GetUnitIntegerForce(UnitsArr[1]); //Dimension_weight
            m_ferunData.Com.units[5] = GetUnitIntegerLength(UnitsArr[2]); //Column_length       
            m_ferunData.Com.units[4] = GetUnitIntegerForce(UnitsArr[3]); //Column_force
            m_ferunData.Com.units[9] = GetUnitIntegerLength(UnitsArr[4]); //Soil_length
            m_ferunData.Com.units[8] = GetUnitIntegerForce(UnitsArr[5]); //Soil_weight
            m_ferunData.Com.units[10] = GetUnitIntegerLength(UnitsArr[6]); //rlength
            m_ferunData.Com.units[1] = GetUnitIntegerAngle(UnitsArr[7]); //angle
            m_ferunData.Com.units[16] = GetUnitIntegerLength(UnitsArr[8]); //bar_length
            m_ferunData.Com.units[15] = GetUnitIntegerForce(UnitsArr[9]); //bar_tension

        }

        //Function to get the Unit length in the form of an integer from the string in the UNITs string
        private short GetUnitIntegerLength(String Units)
        {
            // -1 is returned for any string not matched, including null, which string.Compare
            // treats as unequal rather than throwing.
            short iUnits = -1;
            // Codes are In 0, Ft 1, mm 2, cm 3, m 4; the comparison is case-sensitive and on the
            // whole string, so "ft" gives -1 and "m" does not match "mm".
            if (string.Compare(Units, "In", false) == 0)
            {
                iUnits = 0;
            }
            else if (string.Compare(Units, "Ft", false) == 0)
            {
                iUnits = 1;
            }
            else if (string.Compare(Units, "mm", false) == 0)
            {
                iUnits = 2;
            }
            else if (string.Compare(Units, "cm", false) == 0)
            {
                iUnits = 3;
            }
            else if (string.Compare(Units, "m", false) == 0)
            {
                iUnits = 4;
            }

            return iUnits;
        }

        //Function to get the Unit force in the form of an integer from the string in the UNITs string
        private short GetUnitIntegerForce(String Units)
        {
            // Force codes continue after the length codes, Lb 5 through MT 11 in the order tested
            // below, with -1 for anything else, including a lowercase variant.
            short iUnits = -1;
            if (string.Compare(Units, "Lb", false) == 0)
            {
                iUnits = 5;
            }
            else if (string.Compare(Units, "K", false) == 0)
            {
                iUnits = 6;
            }
            else if (string.Compare(Units, "T", false) == 0)
            {
                iUnits = 7;
            }
            else if (string.Compare(Units, "kgf", false) == 0)
            {
                iUnits = 8;
            }
            else if (string.Compare(Units, "N", false) == 0)
            {
                iUnits = 9;
            }
            else if (string.Compare(Units, "kN", false) == 0)
            {
                iUnits = 10;
            }
            else if (string.Compare(Units, "MT", false) == 0)
            {
                iUnits = 11;
            }
            return iUnits;
        }

        //Function to get the Unit angle in the form of an integer from the string in the UNITs string
        private short GetUnitIntegerAngle(String Units)
        {
            // Angle codes are 12 for Rad and 13 for Deg; any other text, including "deg", gives
            // -1.
            short iUnits = -1;
            if (string.Compare(Units, "Deg", false) == 0)
            {
                iUnits = 13;
            }
            else if (string.Compare(Units, "Rad", false) == 0)
            {
                iUnits = 12;
            }
            return iUnits;
        }

        //Set the variables contained in the dimensions structure
        public void SetFootingData(dimensions dim1)
        {
            // Stores scaled values in dim1, which prf_dsgn later copies field by field into dim.
            // colx, colz, the bofstl and tofstl values, basx, basz and mindpth use CONV10. colofx,
            // colofz, ftgx and ftgz use CONV0. dim1.descr is not set here, so prf_dsgn copies
            // whatever it already holds.
            m_ferunData.dim1.colx = dim1.colx * m_ferunData.CONV10;
            m_ferunData.dim1.colz = dim1.colz * m_ferunData.CONV10;
            m_ferunData.dim1.colofx = dim1.colofx * m_ferunData.CONV0;
            m_ferunData.dim1.colofz = dim1.colofz * m_ferunData.CONV0;

            m_ferunData.dim1.bofstlx = dim1.bofstlx * m_ferunData.CONV10;
            m_ferunData.dim1.bofstlz = dim1.bofstlz * m_ferunData.CONV10;
            m_ferunData.dim1.tofstlx = dim1.tofstlx * m_ferunData.CONV10;
            m_ferunData.dim1.tofstlz = dim1.tofstlz * m_ferunData.CONV10;
            m_ferunData.dim1.ftgx = dim1.ftgx * m_ferunData.CONV0;
            m_ferunData.dim1.ftgz = dim1.ftgz * m_ferunData.CONV0;

            m_ferunData.dim1.basx = dim1.basx * m_ferunData.CONV10;
            m_ferunData.dim1.basz = dim1.basz * m_ferunData.CONV10;
            // sba and sbm are per-area quantities: a force factor divided by a length factor
            // squared. If CONV2 were 1000 and CONV0 were 12, an input of 2.0 would become 2.0 *
            // 1000 / 12 / 12, about 13.89.
            m_ferunData.dim1.sba = dim1.sba * m_ferunData.CONV2 / m_ferunData.CONV0 / m_ferunData.CONV0;
            m_ferunData.dim1.sbm = dim1.sbm * m_ferunData.CONV2 / m_ferunData.CONV0 / m_ferunData.CONV0;
            m_ferunData.dim1.mindpth = dim1.mindpth * m_ferunData.CONV10; 
        }

        //Set the variables contained in the defaults struct
        public void SetDesignCriteria(defaults dflts)
        {
            // fy, fc and colfc are stresses, so each is scaled by CONV4 and divided by CONV5
            // twice.
            m_ferunData.dflts.fy = dflts.fy * m_ferunData.CONV4 / m_ferunData.CONV5 / m_ferunData.CONV5;
            m_ferunData.dflts.fc = dflts.fc * m_ferunData.CONV4 / m_ferunData.CONV5 / m_ferunData.CONV5;
            // Densities divide by CONV9 three times, once per dimension of volume; sl_cohn below
            // divides only twice, as a per-area value.
            m_ferunData.dflts.wt_den = (dflts.wt_den * m_ferunData.CONV8) / m_ferunData.CONV9 / m_ferunData.CONV9 / m_ferunData.CONV9;
            m_ferunData.dflts.colfc = dflts.colfc * m_ferunData.CONV4 / m_ferunData.CONV5 / m_ferunData.CONV5;  
            m_ferunData.dflts.xmin = dflts.xmin * m_ferunData.CONV0;
            m_ferunData.dflts.zmin = dflts.zmin * m_ferunData.CONV0;          
            m_ferunData.dflts.xmax = dflts.xmax * m_ferunData.CONV0;
            m_ferunData.dflts.zmax = dflts.zmax * m_ferunData.CONV0;
            // Ratio limits, the three factors of safety and hsoilfr are copied without unit
            // scaling.
            m_ferunData.dflts.minratx = dflts.minratx;
            m_ferunData.dflts.minratz = dflts.minratz;
            m_ferunData.dflts.maxratx = dflts.maxratx;
            m_ferunData.dflts.maxratz = dflts.maxratz;
            m_ferunData.dflts.lenginc = dflts.lenginc * m_ferunData.CONV10;
            m_ferunData.dflts.depthinc = dflts.depthinc * m_ferunData.CONV10;
            m_ferunData.dflts.ldkey = dflts.ldkey * m_ferunData.CONV10;
            m_ferunData.dflts.uplftfos = dflts.uplftfos;
            m_ferunData.dflts.overfos = dflts.overfos;
            m_ferunData.dflts.slidefos = dflts.slidefos;
            m_ferunData.dflts.hsoilfr = dflts.hsoilfr;
            m_ferunData.dflts.sl_den = dflts.sl_den * m_ferunData.CONV8 / m_ferunData.CONV9 / m_ferunData.CONV9 / m_ferunData.CONV9;
            m_ferunData.dflts.sl_cohn = dflts.sl_cohn * m_ferunData.CONV8 / m_ferunData.CONV9 / m_ferunData.CONV9;
            m_ferunData.dflts.ftgcovr = dflts.ftgcovr* m_ferunData.CONV0;
            // The soil friction angle is scaled by CONV1, which SetUnits pairs with the angle slot
            // of Com.units.
            m_ferunData.dflts.sl_frang = dflts.sl_frang* m_ferunData.CONV1;
            // barfile is always set to the fixed text BARS; prf_dsgn loads the bar table from
            // bars.dat under ProgramPath and does not read this field.
            m_ferunData.dflts.barfile =  "BARS";

        }

        //Create the combos based on load combo factors /stress checks will be unique for these load combos
        public void SetCombinations(List<String> LoadFactors)
        {
            // Appends one CombFactors per string to pLoadFactors in list order; nothing is cleared
            // first, so a second call adds more combinations after the existing ones.
            for (int i = 0; i < LoadFactors.Count; i++)
            {
                CombFactors _CombFactors = new CombFactors();
                _CombFactors.Equation = LoadFactors[i];
                // Fills Dead, Live, Wind, Seismic and Roof from the Equation text; a term absent
                // from the string leaves its factor at 0.
                GetFactorsFromString(i, _CombFactors);
                m_ferunData.pLoadFactors.Add(_CombFactors);                    
            }
        }
        

        //Identify Load Factors
        private void GetFactorsFromString(int i, CombFactors _CombFactors)
        {
            // Terms are stripped in the fixed order D, L, W, E, R, each call consuming text up to
            // just past its letter, so equations list terms in that order. Each factor comes back
            // through the FactorValue field and must be read right after its StripNextFactor call,
            // before the next call resets it.
            String str = _CombFactors.Equation; 
            str = str.Trim();
            //Check for DEAD
            str = StripNextFactor(str, "D");
            _CombFactors.Dead = FactorValue; 
            
            //Check for Live
            str = StripNextFactor(str, "L");
            _CombFactors.Live = FactorValue;
             
            //Check for Wind
            str = StripNextFactor(str, "W");
            _CombFactors.Wind = FactorValue;
            
            //Check for Seismic
            str = StripNextFactor(str, "E");
            _CombFactors.Seismic = FactorValue;
                    
            //Check for Roof (Temporary and Live)
            str = StripNextFactor(str, "R");
            _CombFactors.Roof = FactorValue;
                    
        }

        /// <summary>
        /// Returns the equation with its leading term removed and leaves the parsed factor in
        /// FactorValue, or 0 when Abbrev is absent. Trace "1.2D - 0.9W": for D, rc is 3, the factor
        /// is "1.2" and five characters are dropped, leaving "- 0.9W". For W, rc is 5; the minus
        /// sets neg and is removed, the following space is removed, rc becomes 3, the factor is
        /// "0.9" and FactorValue is -0.9.
        /// </summary>
        private String StripNextFactor(String Equation, String Abbrev)
        {            
            String M_Sign = "", Factor =""; int neg = 0; int rc = 0;
            // Reset first so that an absent abbreviation reports 0 rather than the previous term's
            // factor.
            FactorValue = 0;
            // IndexOf is case-sensitive and takes the first occurrence anywhere in the remaining
            // text; everything before it is treated as sign and factor.
            rc = Equation.IndexOf(Abbrev);
            if (rc < 0)
                return Equation;
            if (rc > 0)
            {
                // Only one leading plus or minus is recognised as a sign, and rc is decremented
                // for each removed character so it still indexes the letter.
                M_Sign = Equation.Substring(0, 1);
                if (string.Compare(M_Sign, "-", true) == 0)
                {
                    neg = 1;
                    Equation = Equation.Substring(1);
                    rc--;
                }
                else if (string.Compare(M_Sign, "+", true) == 0)
                {
                    neg = 0;
                    Equation = Equation.Substring(1);
                    rc--;
                }

                if (neg == 1)
                {
                    M_Sign = Equation.Substring(0, 1);
                    if (string.Compare(M_Sign, " ", true) == 0)
                    {
                        Equation = Equation.Substring(1);
                        rc--;
                    }
                    Factor = Equation.Substring(0, rc);  // Extract the factor
                }
                else
                {
                    Factor = Equation.Substring(0, rc);
                }
                // A blank factor means a coefficient of 1: "-W" gives -1 and "+ W" gives 1.
                if (Factor.Trim().Length == 0)
                {
                    Factor = "1";
                }
                // Drops the factor, the letter and one more character, normally the space before
                // the next sign; when no more than that remains, the text is left unchanged.
                if (Equation.Length > (rc + 2))
                {
                    Equation = Equation.Substring(rc + 2);
                }
                if (neg == 1)
                {
                    FactorValue = -Convert.ToDouble(Factor);
                }
                else
                {
                    FactorValue = Convert.ToDouble(Factor);
                }
            }
            else if (rc == 0)
            {
                // A letter at the very start has an implicit factor of 1. "D + L" leaves "+ L"
                // after the letter and the next character are removed, and L then also gets 1.
                FactorValue = 1;
                if (Equation.Length > (rc + 2))
                {
                    Equation = Equation.Substring(rc + 2);
                }
            }
            else
            {
                FactorValue = 0;
            }
            
            return Equation;
        }
        
        //Assign the loads to the corresponding structures and variables
        //With imperial units, need to convert ksi and ft-kips to psf
        public void SetLoads(SortedDictionary<int, ColumnLoadsStruct> _LoadsArray, SurchargeLoadsStruct _SurLds)
        {
            // count is incremented before use, so loads occupy lds slots from 1 upward.
            // SortedDictionary yields entries by ascending key, so slot order follows key order,
            // not insertion order.
            int count = 0;

            foreach (KeyValuePair<int, ColumnLoadsStruct> kvp in _LoadsArray)
            {
                count++;
                int key = kvp.Key;                
                m_ferunData.lds.Description[count] = _LoadsArray[key].LoadDescription;
                m_ferunData.lds.LoadId[count] = _LoadsArray[key].LoadId;

                // Vertical and horizontal forces are scaled by CONV2, while X and Z moments are
                // scaled by CONV0 * CONV2, a length factor times a force factor.
                m_ferunData.lds.VertLd[count] = _LoadsArray[key].VertLd * m_ferunData.CONV2;
                m_ferunData.lds.XDead[count] = _LoadsArray[key].XDead * m_ferunData.CONV0 * m_ferunData.CONV2;
                m_ferunData.lds.ZDead[count] = _LoadsArray[key].ZDead * m_ferunData.CONV0 * m_ferunData.CONV2;

                m_ferunData.lds.VertLive[count] = _LoadsArray[key].VertLive * m_ferunData.CONV2;               
                m_ferunData.lds.XLive[count] = _LoadsArray[key].XLive * m_ferunData.CONV0 * m_ferunData.CONV2;
                m_ferunData.lds.ZLive[count] = _LoadsArray[key].ZLive * m_ferunData.CONV0 * m_ferunData.CONV2;               

                m_ferunData.lds.VertWind[count] = _LoadsArray[key].VertWind * m_ferunData.CONV2; 
                m_ferunData.lds.XWind[count] = _LoadsArray[key].XWind * m_ferunData.CONV0 * m_ferunData.CONV2; 
                m_ferunData.lds.ZWind[count] = _LoadsArray[key].ZWind * m_ferunData.CONV0 * m_ferunData.CONV2;

                m_ferunData.lds.VertRoof[count] = _LoadsArray[key].VertRoof * m_ferunData.CONV2; 
                m_ferunData.lds.XRoof[count] = _LoadsArray[key].XRoof * m_ferunData.CONV0 * m_ferunData.CONV2; 
                m_ferunData.lds.ZRoof[count] = _LoadsArray[key].ZRoof * m_ferunData.CONV0 * m_ferunData.CONV2;
                        
                m_ferunData.lds.VertSeismic[count] = _LoadsArray[key].VertSeismic * m_ferunData.CONV2;
                m_ferunData.lds.XSeismic[count] = _LoadsArray[key].XSeismic * m_ferunData.CONV0 * m_ferunData.CONV2;
                m_ferunData.lds.ZSeismic[count] = _LoadsArray[key].ZSeismic * m_ferunData.CONV0 * m_ferunData.CONV2;

                m_ferunData.lds.XHoriz[count] = _LoadsArray[key].XHoriz * m_ferunData.CONV2;  
                // Adds one per entry to whatever MaxNumColumns already held. prf_dsgn uses it both
                // to detect that loads exist and as the last slot scanned for horizontal loads.
                m_ferunData.MaxNumColumns++;                
                m_ferunData.lds.ZHoriz[count] = _LoadsArray[key].ZHoriz * m_ferunData.CONV2;
                
                                
            }

            // Surcharge pressures are stored only when SLoadsPresent is exactly 1, into ftgld
            // slots 1 to 4 and scaled as force over length squared; otherwise ftgld keeps its
            // earlier contents.
            m_ferunData.lds.surcharg = _SurLds.SLoadsPresent;
            if (m_ferunData.lds.surcharg == 1)
            {
                m_ferunData.lds.ftgld[1] = _SurLds.Quad1 * m_ferunData.CONV2 / m_ferunData.CONV0 / m_ferunData.CONV0;
                m_ferunData.lds.ftgld[2] = _SurLds.Quad2 * m_ferunData.CONV2 / m_ferunData.CONV0 / m_ferunData.CONV0;
                m_ferunData.lds.ftgld[3] = _SurLds.Quad3 * m_ferunData.CONV2 / m_ferunData.CONV0 / m_ferunData.CONV0;
                m_ferunData.lds.ftgld[4] = _SurLds.Quad4 * m_ferunData.CONV2 / m_ferunData.CONV0 / m_ferunData.CONV0;
            }      
        }

        //Assign the Joinfo Structure variables      
        public void SetJobInfoGroup (JobInfoStruct JobInfo)
        {
            // The four job text fields are copied unchanged, with no unit handling.
            m_ferunData.JobInfo.Job =  JobInfo.Job;              
            m_ferunData.JobInfo.FootingID =JobInfo.FootingID;                        
            m_ferunData.JobInfo.DesignedBy =  JobInfo.DesignedBy;                                       
            m_ferunData.JobInfo.Filename =  JobInfo.Filename;

        } 
     
        //Read in the Bar Size Data File
        private Int32 ReadBarfile(String barFilePath)
        {
            // Returns -1 when the file is missing or the stream cannot read, and 1 after loading;
            // prf_dsgn ends the run on -1.
            if (!File.Exists(barFilePath))
            {
                return -1;
            }
            FileStream fs1 = new FileStream(barFilePath, FileMode.Open, FileAccess.Read);
            if (!fs1.CanRead)
            {
                return -1;
            }

            // A new bar_data replaces any earlier table, and s9 starts at 0, serving as the next
            // row index and ending as the row count.
            m_ferunData.bars = new bar_data();
            
            StreamReader reader = new StreamReader(fs1);

            try
            {
                m_ferunData.bars.s9 = 0;

                // Read it line by line.
                String line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Any line containing an asterisk anywhere is skipped. Other lines are split
                    // on commas into designation, diameter and area, stored without unit scaling.
                    // A blank line, a line with fewer than three fields or a non-numeric field
                    // throws, and the finally block still closes the reader and stream.
                    if (!line.Contains("*"))
                    {
                        String[] words = line.Split(',');
                        m_ferunData.bars.desig[m_ferunData.bars.s9] = words[0];
                        m_ferunData.bars.dia[m_ferunData.bars.s9] = Convert.ToDouble(words[1]);
                        m_ferunData.bars.xarea[m_ferunData.bars.s9] = Convert.ToDouble(words[2]);
                        m_ferunData.bars.s9++;
                    }
                }
            }
            finally
            {
                reader.Close();
                fs1.Close();
            }
                               
            return 1;
        }


        // main execution prf_dsgn() starts here
        public int prf_dsgn( string ProjectPath, string ReportPath, string ProgramPath, int NumLoadCombos, ref string _gMessageText, bool CannedReportFlag)
        {
            // Seeds the shared state for this run: the width, the combination count, both paths,
            // and zeroed ThickControlByRatios, max_press and cflag.
            m_ferunData.width = 132;
            m_ferunData.gNumLoadCombos = NumLoadCombos;
                        
            //set the paths in globals
            m_ferunData.gProjectPath = ProjectPath;

            //Identify the directory the project file resides in
            m_ferunData.gReportPath = ReportPath;
                       
            //initialise globals to 0 or same initials
            m_ferunData.ThickControlByRatios = 0; //needed for thickness check
            m_ferunData.max_press = 0;
            m_ferunData.cflag = 0;
            int rc = 0;
            int col = 0;
            int num_ft = 0;
            String bar_path = ProgramPath + "\\" + "bars.dat";

            // A missing or unreadable bar file ends the run with -1 without touching
            // _gMessageText.
            if (ReadBarfile(bar_path) == -1)
            {
                m_ferunData.Dispose();
                return -1;
            }
            
            //CHeck for loads            
            if (!(Convert.ToBoolean(m_ferunData.MaxNumColumns)))
            {
                m_ferunData.gMessageText = CD4SCN.scns[0];
                _gMessageText = m_ferunData.gMessageText;
                m_ferunData.Dispose();
                return 1;
            }

            //set up the dimension structure in Pro FOOTING
            m_ferunData.dim = new dimensions();
            // Copies the converted input from dim1 into a new dim, the working copy whose mindpth
            // the depth loop below reads.
            m_ferunData.dim.descr = m_ferunData.dim1.descr;
            m_ferunData.dim.colx = m_ferunData.dim1.colx;                     
            m_ferunData.dim.colz = m_ferunData.dim1.colz;                    
            m_ferunData.dim.bofstlx = m_ferunData.dim1.bofstlx;               
            m_ferunData.dim.bofstlz = m_ferunData.dim1.bofstlz;              
            m_ferunData.dim.tofstlx = m_ferunData.dim1.tofstlx;               
            m_ferunData.dim.tofstlz = m_ferunData.dim1.tofstlz;  
            m_ferunData.dim.ftgx = m_ferunData.dim1.ftgx;                    
            m_ferunData.dim.ftgz = m_ferunData.dim1.ftgz;                     
            m_ferunData.dim.mindpth = m_ferunData.dim1.mindpth;              

            m_ferunData.dim.basx = m_ferunData.dim1.basx;
            m_ferunData.dim.basz = m_ferunData.dim1.basz;             
            m_ferunData.dim.sba = m_ferunData.dim1.sba;              
            m_ferunData.dim.sbm = m_ferunData.dim1.sbm;              
            m_ferunData.dim.colofx = m_ferunData.dim1.colofx;
            m_ferunData.dim.colofz = m_ferunData.dim1.colofz;                     

            //initialise variables in Pro FOOTING
            m_ferunData.chkftg = m_ferunData.sqftg = 0;           

            //Generate the first Laod Combination, if the Footing is sized this is the first undersized Load Combination, rowchk = 1
            FTG1M _FTG1M = new FTG1M();
            // The stages run strictly in sequence and report failure as -1; FTG2M is skipped when
            // FTG1M fails, and the shared check below handles either failure.
            rc = _FTG1M.ftg1m();
            
            //Create load combination           
            FTG2M _FTG2M = new FTG2M();
            if (rc != -1)
                rc = _FTG2M.ftg2m();
            
            // On a stage failure, the stage's message is passed back if one was set, the shared
            // instance is disposed and -1 is returned; the same steps follow every later stage.
            if (rc == -1)
            {               
                 if (m_ferunData.gMessageText != null)
                 {
                     _gMessageText = m_ferunData.gMessageText;
                 }
                 m_ferunData.Dispose();
                return -1;
            }

                              
            FTG3AM _FTG3AM = new FTG3AM();
            // This first call passes 0 as the leading argument; the call inside the depth loop
            // passes 3 with the same other two arguments.
            rc = _FTG3AM.ftg3am(0, 1, 1);
            if (rc == -1)
            {
                if (m_ferunData.gMessageText != null)
                {
                    _gMessageText = m_ferunData.gMessageText;
                }
                m_ferunData.Dispose();                
                return -1;
            }

            FTG3M _FTG3M = new FTG3M();
            rc = _FTG3M.ftg3m();
            if (rc == -1)
            {
                if (m_ferunData.gMessageText != null)
                {
                    _gMessageText = m_ferunData.gMessageText;
                }
                m_ferunData.Dispose();                
                return -1;
            }
            
            //Open the report
            //Declare parameters for looping
            rc = num_ft = 0;
            // The stage objects are created once and reused on every pass of the depth loop.
            FTG4AM _FTG4AM = new FTG4AM();
            FTG4M _FTG4M = new FTG4M();

            // A new CFnPrint is placed in the shared state before the loop; EndRTF and fclose are
            // called on it only after the loop and FTG5M.
            m_ferunData.m_CFnPrint = new CFnPrint();

            while (true)
            {
                // ftg4m runs only when ftg4am returns 1, and its result then replaces rc. After
                // the failure checks, any nonzero rc ends the loop, while 0 starts another pass at
                // a new depth.
                rc = _FTG4AM.ftg4am();
                if (rc == -1)
                {
                    if (m_ferunData.gMessageText != null)
                    {
                        _gMessageText = m_ferunData.gMessageText;
                    }
                    m_ferunData.Dispose();
                    return -1;
                }
                if (rc == 1)
                {
                    rc = _FTG4M.ftg4m();                    
                }
                if (rc == -1)
                {
                    if (m_ferunData.gMessageText != null)
                    {
                        _gMessageText = m_ferunData.gMessageText;
                    }
                    m_ferunData.Dispose();
                    return -1; 
                }
                if (Convert.ToBoolean(rc))
                    break;
                if (!Convert.ToBoolean(m_ferunData.chkftg))
                {
                    // When chkftg is 0, the depth grows by one increment per pass from mindpth;
                    // with mindpth 12 and depthinc 2, the passes give 14, 16, 18. When chkftg is
                    // nonzero, the depth is not changed here.
                    m_ferunData.ftgdepth = m_ferunData.dim.mindpth + m_ferunData.dflts.depthinc * (num_ft += 1);
                }

                //Redo the output managers API with the new footing depth
                rc = _FTG3AM.ftg3am(3, 1, 1);
                if (rc == -1)
                {
                    if (m_ferunData.gMessageText != null)
                    {
                        _gMessageText = m_ferunData.gMessageText;
                    }
                    m_ferunData.Dispose();                    
                    return -1; 
                }
                rc = _FTG3M.ftg3m();
                if (rc == -1)
                {
                    if (m_ferunData.gMessageText != null)
                    {
                        _gMessageText = m_ferunData.gMessageText;
                    }
                    m_ferunData.Dispose();                  
                    return -1;
                }
                
            } //End loop for footing output
            
            //Find out if any of the loads as horizontal, only need to create the second RTF when horizontal loads are present
            //otherwise you will have a 2nd RTF with no content (keep in mind that the designer has the option of printing this as RTF and inserting into a report)
            //therefore we just close the output file and prinit = 0 in FTG5M
            FTG5M _FTG5M = new FTG5M();
            // Scans slots 1 to MaxNumColumns, matching the 1-based slots SetLoads filled. FTG5M
            // runs once, at the first column with a nonzero X or Z horizontal load, and not at all
            // when no column has one.
            for (col = 1; col <= m_ferunData.MaxNumColumns; col++)
            {
                if (Convert.ToBoolean(m_ferunData.lds.XHoriz[col]) || Convert.ToBoolean(m_ferunData.lds.ZHoriz[col]))
                {
                    _FTG5M.ftg5m();                    
                    break; //no need to check for the rest, placing this inside the loop also makes sure that the entire loop is not executed, if only one horizontal load is present
                }
            }
                        
            //Need to open RTF report here instead, again note the reports must be created independently, Word having difficulty opening same file created at different times during execution
            m_ferunData.m_CFnPrint.EndRTF();
            // The report is ended and closed before the shell is asked to open it.
            m_ferunData.m_CFnPrint.fclose();

            ProcessStartInfo startInfo = new ProcessStartInfo();
            // gProjectPath plus ".rtf" names the main report; with UseShellExecute the operating
            // system opens it with the application associated with that extension.
            startInfo.FileName = m_ferunData.gProjectPath + ".rtf"; //Open the RTF that contains main footing output                                        
            startInfo.UseShellExecute = true;

            if(CannedReportFlag)
            {
                // With CannedReportFlag set, the generated project report is deleted and SF3CR.rtf
                // from the application's startup folder is opened instead; File.Delete is outside
                // the try block.
                File.Delete(startInfo.FileName);

                //Check if canned report required and define name
                startInfo.FileName = System.Windows.Forms.Application.StartupPath + "\\SF3CR.rtf";

                try
                {
                    // A launch failure only shows a warning box captioned with the product name;
                    // the run still disposes the shared instance and returns 1.
                    Process.Start(startInfo);
                }

                catch (Exception)
                {
                    System.Windows.MessageBox.Show("Could not invoke Word upon report. Make sure\nWord is installed and associated with the\n.rtf extension.",
                                         System.Windows.Forms.Application.ProductName, System.Windows.MessageBoxButton.OK, MessageBoxImage.Warning);
                }                
            }
            else
            {
                try
                {
                    Process.Start(startInfo);
                }

                catch (Exception)
                {
                    System.Windows.MessageBox.Show("Could not invoke Word upon report. Make sure\nWord is installed and associated with the\n.rtf extension.",
                                         System.Windows.Forms.Application.ProductName, System.Windows.MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }

            // A message left by any stage is passed back even when the run completes.
            if (m_ferunData.gMessageText != null)
            {
                _gMessageText = m_ferunData.gMessageText;
            }

            m_ferunData.Dispose();

            return 1;

        } //end prf_dsgn

        /// <summary>
        /// Disposes the shared instance and clears the field, so a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (m_ferunData != null)
            {
                m_ferunData.Dispose();
                m_ferunData = null;
            }
        }
        
    }
}
