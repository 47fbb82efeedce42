/*
 * Holds all footing design data in one shared object reached through the static Instance property;
 * the constructor is private, so only Instance and NewInstance ever build one. The constructor
 * creates empty data holders and a fixed 22-row unit table in which each row's conv factor scales
 * a value to a base unit: inches for lengths, pounds for forces, radians for angles. The ConvN and
 * ABBRn properties read m_com.units[n] as a row number in that table, and the GetUnit methods map
 * between small unit codes and abbreviation strings. Dispose, SetFilepath and SetFilename act on
 * the static singleton rather than on the object they are called on.
 */
using System;
using System.Data;
using System.Windows;
using Microsoft.Win32;

namespace SpreadFooting.SFD
{
    /// <summary>
    /// Shared document holding the footing design data.
    /// </summary>
    [Serializable()]
    public class SFDocument : IDisposable
    {
        #region Init
        /// <summary>
        /// Constructor of the class
        /// </summary>
        private SFDocument()
        {
            // Every data holder is created here, so none of these fields starts null; the list and
            // the dictionary begin empty.
            m_DesignStruct = new DesignCriteriaStruct();
            m_SoilPStruct = new SoilPStruct();
            m_MaxMinStruct = new MinMaxDimsStruct();
            m_FDataStruct = new FootingDataStruct();
            m_UnitStruct = new Footing.UnitsStruct();
            m_MPropStruct = new MaterialPropertiesStruct();
            m_SLoadsStruct = new Footing.SurchargeLoadsStruct();
            // Loads are keyed by an int, and SortedDictionary enumerates them in ascending key
            // order whatever order they were added in.
            m_LoadsArray = new System.Collections.Generic.SortedDictionary<int, Footing.ColumnLoadsStruct>();
            m_JobStruct = new Footing.JobInfoStruct();
            m_FactorArray = new System.Collections.Generic.List<LoadFactorStruct>();
            m_DesignIncrementStruct = new DesignIncrementStruct();
            m_FileWasModified = false;  
            // Path and name start as 256 NUL characters, not empty strings, until SetFilepath and
            // SetFilename replace them.
            m_ProjectFilePath = new string('\0',256);
            m_ProjectFileName = new string('\0', 256);
            controlLoaded = false;
            geometryTabFlag = false;

            // Row layout: 0-4 lengths to inches, 5-11 forces to pounds, 12-13 angles to radians,
            // 14-15 a temperature scale factor (no offset), 16-17 repeat Pounds and Kilograms,
            // 18-19 speeds in inches per hour, 20 yards, 21 meganewtons. Example: Feet has conv
            // 12.0, so 3 Ft times conv gives 36 In.
            Unit[] temp = new Unit[22];
            temp[0] = new Unit("Inches", "In", 1.0);
            temp[1] = new Unit("Feet", "Ft", 12.0);
            temp[2] = new Unit("Millimeters", "mm", 0.03937007874015748);
            temp[3] = new Unit("Centimeters", "cm", 0.39370078740157477);
            temp[4] = new Unit("Meters", "m", 39.37007874015748);
            temp[5] = new Unit("Pounds", "Lb", 1.0);
            temp[6] = new Unit("Kips", "K", 1000.0);
            temp[7] = new Unit("Tons", "T", 2000.0);
            temp[8] = new Unit("Kilograms", "kgf", 2.204622);
            temp[9] = new Unit("Newtons", "N", 0.224809);
            temp[10] = new Unit("Kilonewtons", "kN", 224.809);
            temp[11] = new Unit("Metric Tons", "MT", 2204.622);
            temp[12] = new Unit("Radians", "Rad", 1.0);
            temp[13] = new Unit("Degress", "Deg", 0.01745329252);
            temp[14] = new Unit("Fahrenheit", "F", 1);
            temp[15] = new Unit("Celsius", "C", 9.0 / 5.0);
            temp[16] = new Unit("Pounds", "Lb", 1.0);
            temp[17] = new Unit("Kilograms", "kgf", 2.204622);
            temp[18] = new Unit("Miles per Hour", "mph", 5280.0 * 12.0);
            temp[19] = new Unit("Kilometers per Hour", "kph", 39370.07874015748);
            // Rows 20 and 21 carry a trailing space in their abbreviation, and it appears in any
            // label built from ABBRn.
            temp[20] = new Unit("Yards", "Yds ", 12.0 * 3.0 / 1.0);
            temp[21] = new Unit("MegaNewtons", "MN ", 224809.0);
            m_unit = temp;
            // m_com supplies the units array that every ConvN and ABBRn property uses to pick a
            // row of m_unit.
            m_com = new Data();
            // PanelWidth is static, so each new document, including one built by NewInstance,
            // resets it to 0 for all code.
            PanelWidth = 0;
        }

        /// <summary>
        /// Singleton creator
        /// </summary>
        public static SFDocument Instance
        {
            get
            {
                // The document is created lazily on the first read, with no locking. Later reads
                // return the same object until SetInstance, NewInstance or Dispose changes the
                // static field.
                if (m_SFDocumnet == null)
                {
                    m_SFDocumnet = new SFDocument();
                }
                return m_SFDocumnet;
            }
        }

        /// <summary>
        /// Sets a SFDocument as the only instance of the class SFDocument
        /// </summary>
        public static SFDocument SetInstance
        {
            // Later Instance reads return the assigned object. Assigning null makes the next read
            // construct a fresh document.
            set { m_SFDocumnet = value; }
        }

        /// <summary>
        /// Replaces the instance, if any, with a new SFDocument
        /// </summary>
        public static SFDocument NewInstance
        {
            get
            {
                // Every read builds a new document and drops the old one from the static field.
                // Code still holding the old reference keeps working on that old object.
                m_SFDocumnet = new SFDocument();
                return m_SFDocumnet;
            }
        }

        /// <summary>
        /// Disposes all instances of the class
        /// </summary>
        public void Dispose()
        {
            // Clears the static singleton, which need not be the object Dispose was called on;
            // when no singleton exists, nothing is cleared.
            if (m_SFDocumnet != null)
            {
                m_SFDocumnet.m_DesignIncrementStruct = null;
                m_SFDocumnet.m_DesignStruct = null;
                m_SFDocumnet.m_FactorArray = null;
                m_SFDocumnet.m_FDataStruct = null;
                // The job strings are cleared before m_JobStruct itself is dropped, because once
                // it is null they can no longer be reached through it.
                m_SFDocumnet.m_JobStruct.DesignedBy = null;
                m_SFDocumnet.m_JobStruct.Filename = null;
                m_SFDocumnet.m_JobStruct.FilePath = null;
                m_SFDocumnet.m_JobStruct.FootingID = null;
                m_SFDocumnet.m_JobStruct.Job = null;
                m_SFDocumnet.m_JobStruct.ProgramPath = null;
                m_SFDocumnet.m_JobStruct = null;
                m_SFDocumnet.m_LoadsArray = null;
                m_SFDocumnet.m_MaxMinStruct = null;
                m_SFDocumnet.m_MPropStruct = null;
                m_SFDocumnet.m_ProgramDirectory = null;
                m_SFDocumnet.m_ProjectFileName = null;
                m_SFDocumnet.m_ProjectFilePath = null;
                m_SFDocumnet.m_SLoadsStruct = null;
                m_SFDocumnet.m_SoilPStruct = null;
                m_SFDocumnet.m_UnitStruct = null;
                m_SFDocumnet.nameFile = null;
                // Once the static field is null, the next Instance read builds a fresh document.
                m_SFDocumnet = null;
                // This assignment targets the object Dispose was called on, not the singleton
                // cleared above.
                setDefaulClicked = false;
                
            }
        }

        /// <summary>
        /// Static, so it is shared by every document. Main sets it from the licence check before
        /// the application starts: true when the check returns 2.
        /// </summary>
        public static bool m_bExecutingInEvalTimePeriodAndNotAuthorized = false; // Evaluation default

        #endregion

        #region SFDocument members
        /// <summary>
        /// Backing field for Instance, SetInstance and NewInstance; all singleton access goes
        /// through it.
        /// </summary>
        private static SFDocument m_SFDocumnet;

        /// <summary>
        /// readonly fixes the array reference after construction, but the Unit property hands out
        /// the array itself, so callers share it and can replace rows in place.
        /// </summary>
        private readonly Unit[] m_unit;
        private Data m_com;

        /// <summary>
        /// Both tables start null and nothing in this class creates them.
        /// </summary>
        public DataTable DTableLdMgr = null;
        public DataTable DTableLdCmb = null;

        // For WndHostControl
        public static bool WndHostLoaded = false;
        /// <summary>
        /// These statics outlive NewInstance and Dispose; only PanelWidth is reset, by the
        /// constructor.
        /// </summary>
        public static System.Windows.Forms.Panel refMainPanel = null;
        public static double PanelWidth = 0.0;

        #endregion

        #region Properties
        /// <summary>
        /// These are public fields, so any window can read or replace these holders directly.
        /// </summary>
        public DesignCriteriaStruct m_DesignStruct;
        public SoilPStruct m_SoilPStruct;
        public MinMaxDimsStruct m_MaxMinStruct;
        public FootingDataStruct m_FDataStruct;
        public Footing.UnitsStruct m_UnitStruct;
        public MaterialPropertiesStruct m_MPropStruct;
        public Footing.SurchargeLoadsStruct m_SLoadsStruct;
        public System.Collections.Generic.SortedDictionary<int, Footing.ColumnLoadsStruct> m_LoadsArray;
        public Footing.JobInfoStruct m_JobStruct;
        public System.Collections.Generic.List<LoadFactorStruct> m_FactorArray;
        public DesignIncrementStruct m_DesignIncrementStruct;
        public string m_ProgramDirectory;
        public bool m_FileWasModified;
        public string m_ProjectFilePath;      // Path where it is the file
        public string m_ProjectFileName;
        public string nameFile;
        public bool controlLoaded;
        public bool fileTabFlag;
        public bool geometryTabFlag;
        public bool loadTabFlag;
        public bool designTabFlag;
        public bool setDefaulClicked;
        public Unit[] Unit { get { return m_unit; } }
        public Data Com { get { return m_com; } }
        /// <summary>
        /// m_com.units[n] selects a row of m_unit. Example: if units[0] is 1, Conv0 returns 12.0
        /// and ABBR0 returns "Ft". A value outside 0-21 throws IndexOutOfRangeException.
        /// </summary>
        public double Conv0 { get { return m_unit[m_com.units[0]].conv; } }
        public double Conv1 { get { return m_unit[m_com.units[1]].conv; } }
        public double Conv2 { get { return m_unit[m_com.units[2]].conv; } }
        public double Conv3 { get { return m_unit[m_com.units[3]].conv; } }
        public double Conv4 { get { return m_unit[m_com.units[4]].conv; } }
        public double Conv5 { get { return m_unit[m_com.units[5]].conv; } }
        public double Conv6 { get { return m_unit[m_com.units[6]].conv; } }
        public double Conv7 { get { return m_unit[m_com.units[7]].conv; } }
        public double Conv8 { get { return m_unit[m_com.units[8]].conv; } }
        public double Conv9 { get { return m_unit[m_com.units[9]].conv; } }
        public double Conv10 { get { return m_unit[m_com.units[10]].conv; } }
        public double Conv11 { get { return m_unit[m_com.units[11]].conv; } }
        public double Conv12 { get { return m_unit[m_com.units[12]].conv; } }
        public double Conv13 { get { return m_unit[m_com.units[13]].conv; } }
        public double Conv14 { get { return m_unit[m_com.units[14]].conv; } }
        public double Conv15 { get { return m_unit[m_com.units[15]].conv; } }
        public double Conv16 { get { return m_unit[m_com.units[16]].conv; } }
        public double Conv17 { get { return m_unit[m_com.units[17]].conv; } }
        public double Conv18 { get { return m_unit[m_com.units[18]].conv; } }
        public double Conv19 { get { return m_unit[m_com.units[19]].conv; } }
        public double Conv20 { get { return m_unit[m_com.units[20]].conv; } }

        /// <summary>
        /// Uses the same row lookup as ConvN but returns the abbreviation, so ABBRn and ConvN read
        /// at the same moment describe the same unit.
        /// </summary>
        public string ABBR0 { get { return m_unit[m_com.units[0]].abbr; } }
        public string ABBR1 { get { return m_unit[m_com.units[1]].abbr; } }
        public string ABBR2 { get { return m_unit[m_com.units[2]].abbr; } }
        public string ABBR3 { get { return m_unit[m_com.units[3]].abbr; } }
        public string ABBR4 { get { return m_unit[m_com.units[4]].abbr; } }
        public string ABBR5 { get { return m_unit[m_com.units[5]].abbr; } }
        public string ABBR6 { get { return m_unit[m_com.units[6]].abbr; } }
        public string ABBR7 { get { return m_unit[m_com.units[7]].abbr; } }
        public string ABBR8 { get { return m_unit[m_com.units[8]].abbr; } }
        public string ABBR9 { get { return m_unit[m_com.units[9]].abbr; } }
        public string ABBR10 { get { return m_unit[m_com.units[10]].abbr; } }
        public string ABBR11 { get { return m_unit[m_com.units[11]].abbr; } }
        public string ABBR12 { get { return m_unit[m_com.units[12]].abbr; } }
        public string ABBR13 { get { return m_unit[m_com.units[13]].abbr; } }
        public string ABBR14 { get { return m_unit[m_com.units[14]].abbr; } }
        public string ABBR15 { get { return m_unit[m_com.units[15]].abbr; } }
        public string ABBR16 { get { return m_unit[m_com.units[16]].abbr; } }
        public string ABBR17 { get { return m_unit[m_com.units[17]].abbr; } }
        public string ABBR18 { get { return m_unit[m_com.units[18]].abbr; } }
        public string ABBR19 { get { return m_unit[m_com.units[19]].abbr; } }
        public string ABBR20 { get { return m_unit[m_com.units[20]].abbr; } }
       
        #endregion

        #region Methods

        //GetUnitAbbreviationForce : Get the abbreviation
        /// <summary>
        /// Get the abbreviation force
        /// </summary>
        /// <param name="Units">Force</param>
        /// <returns>String</returns>
        public string GetUnitAbbreviationForce(int Units)
        {
            // 0: Lb, 1: K, 2: T, 3: kgf, 4: N, 5: kN, 6: MT 
            string temp = "";

            // Force codes 0-6 line up with unit-table rows 5-11; for example, code 2 gives "T",
            // the abbreviation of row 7. Any other code leaves the result empty.
            switch (Units)
            {
                case 0: { temp = "Lb"; break; }
                case 1: { temp = "K"; break; }
                case 2: { temp = "T"; break; }
                case 3: { temp = "kgf"; break; }
                case 4: { temp = "N"; break; }
                case 5: { temp = "kN"; break; }
                case 6: { temp = "MT"; break; }
            }

            return temp;
        }

        /// <summary>
        /// Get the length abbreviation
        /// </summary>
        /// <param name="Units">Length</param>
        /// <returns>String</returns>
        public string GetUnitAbbreviationLength(int Units)
        {
            // 0: In, 1: Ft, 2: mm, 3: cm, 4: m
            string temp = "";

            // Length codes 0-4 are the same as unit-table rows 0-4, and an unknown code returns an
            // empty string. GetUnitAbbLength returns the same strings for the same codes.
            switch (Units)
            {
                case 0: { temp = "In"; break; }
                case 1: { temp = "Ft"; break; }
                case 2: { temp = "mm"; break; }
                case 3: { temp = "cm"; break; }
                case 4: { temp = "m"; break; }
            }
            return temp;
        }

        //GetUnitAbbreviationAngle : Get the abbreviation
        /// <summary>
        /// Get the angle abbreviation
        /// </summary>
        /// <param name="Units">Angle</param>
        /// <returns>String</returns>
        public string GetUnitAbbreviationAngle(int Units)
        {
            string temp = "";

            // Angle codes 0 and 1 match table rows 12 and 13; any other code returns an empty
            // string.
            switch (Units)
            {
                case 0: { temp = "Rad"; break; }
                case 1: { temp = "Deg"; break; }
            }
            return temp;
        }

        /// <summary>
        /// Sets a to b when b has the larger absolute value
        /// </summary>
        /// <param name="a">Double passed by ref</param>
        /// <param name="b">Double passed by value</param>
        public static void absmax(ref double a, double b)
        {
            // Compares magnitudes but keeps the sign of b. Example: a = 3 and b = -5 leave a = -5.
            // On a tie, a is left unchanged.
            if (Math.Abs(b) > Math.Abs(a)) a = b;
        }

        //SetFilepath
        /// <summary>
        /// Sets the project file path
        /// </summary>
        /// <param name="Path">Complete path of the file</param>
        public void SetFilepath(string Path)
        {
            // LastIndexOf finds the last backslash, and only the text before it is kept. Example:
            // C:\jobs\base.sfd gives C:\jobs. With no backslash, i is -1 and Substring throws
            // ArgumentOutOfRangeException.
            int i = Path.LastIndexOf("\\");
            // The result is written to the static singleton rather than to this object, so a
            // NullReferenceException follows if no singleton exists.
            m_SFDocumnet.m_ProjectFilePath = Path.Substring(0, i); // a project Path
        }

        //SetFilename
        /// <summary>
        /// Sets the project file name
        /// </summary>
        /// <param name="Path">Complete path of the file</param>
        public void SetFilename(string Path)
        {
            int i = Path.LastIndexOf("\\");
            // Keeps the text between the last backslash and the last dot. For C:\jobs\base.sfd, i
            // = 7 and j = 12, so Substring(8, 12 - 7 - 1 = 4) gives "base". A missing dot, or one
            // before the last backslash, makes the length negative and Substring throws.
            int j = Path.LastIndexOf(".");
            m_SFDocumnet.m_ProjectFileName = Path.Substring(i + 1, j - i - 1); // a project name
        }
        
        //GetUnitAbbLength
        /// <summary>
        /// Get the abbreviation based on the integer
        /// </summary>
        /// <param name="Units">Length</param>
        /// <returns>String</returns>
        public string GetUnitAbbLength(int Units)
        {
            //Length: U_IN = 0,U_FT = 1,U_MM = 2,U_CM = 3,U_M = 4
            string temp = "";

            switch (Units)
            {
                case 0: temp = "In"; break;
                case 1: temp = "Ft"; break;
                case 2: temp = "mm"; break;
                case 3: temp = "cm"; break;
                case 4: temp = "m"; break;
            }

            return temp;
        }

        //GetUnitIntergerLength
        /// <summary>
        /// Calculates the interger based on the abbreviation
        /// </summary>
        /// <param name="Units">Length</param>
        /// <returns>Integer</returns>
        public int GetUnitIntegerLength(string Units)
        {
            //Length: U_IN = 0,U_FT = 1,U_MM = 2,U_CM = 3,U_M = 4
            int iTemp = 0;

            // Contains is case-sensitive and matches substrings, so order matters: "mm" and "cm"
            // must be tested before "m", which both contain. Text matching none of them returns 0
            // (inches), and a null argument throws.
            if (Units.Contains("In"))
            {
                iTemp = 0;
            }
            else if (Units.Contains("Ft"))
            {
                iTemp = 1;
            }
            else if (Units.Contains("mm"))
            {
                iTemp = 2;
            }
            else if (Units.Contains("cm"))
            {
                iTemp = 3;
            }
            else if (Units.Contains("m"))
            {
                iTemp = 4;
            }

            return iTemp;
        }

        //GetUnitAbbForce
        /// <summary>
        /// Get the abbreviation based on the integer
        /// </summary>
        /// <param name="Units">Force</param>
        /// <returns>String</returns>
        public string GetUnitAbbForce(int Units)
        {
            //    Force: U_LB = 0,U_K = 1,U_T = 2,U_KGF = 3,U_N = 4,U_KN = 5,U_MT = 6
            string temp = "";

            switch (Units)
            {
                case 0: temp = "Lb"; break;
                case 1: temp = "K"; break;
                case 2: temp = "T"; break;
                case 3: temp = "kgf"; break;
                case 4: temp = "N"; break;
                case 5: temp = "kN"; break;
                case 6: temp = "MT"; break;
            }

            return temp;
        }

        //GetUnitIntegerForce
        /// <summary>
        /// Calculates the interger based on the abbreviation
        /// </summary>
        /// <param name="Units">Force</param>
        /// <returns>Integer</returns>
        public int GetUnitIntegerForce(string Units)
        {
            //U_LB = 0,U_K = 1,U_T = 2,U_KGF = 3,U_N = 4,U_KN = 5,U_MT = 6
            //Force:

            int iTemp = 0;

            // The order avoids substring clashes: "kN" is tested before "N", and "MT" before "T".
            // The uppercase "K" matches neither "kN" nor "kgf". Example: "MT" fails the Lb, kN and
            // K tests and returns 6. Text matching nothing returns 0 (pounds).
            if (Units.Contains("Lb"))
            {
                iTemp = 0;
            }
            else if (Units.Contains("kN"))
            {
                iTemp = 5;
            }
            else if (Units.Contains("K"))
            {
                iTemp = 1;
            }
            else if (Units.Contains("MT"))
            {
                iTemp = 6;
            }
            else if (Units.Contains("T"))
            {
                iTemp = 2;
            }
            else if (Units.Contains("kgf"))
            {
                iTemp = 3;
            }
            else if (Units.Contains("N"))
            {
                iTemp = 4;
            }
            
            return iTemp;
        }

        //GetUnitAbbAngle
        /// <summary>
        /// Get the abbreviation based on the integer
        /// </summary>
        /// <param name="Units">Angle</param>
        /// <returns>String</returns>
        public string GetUnitAbbAngle(int Units)
        {
            //Angle : U_RAD = 0, U_DEG = 1
            string temp = "";

            // Only codes 0 and 1 are recognised; any other code returns an empty string.
            switch (Units)
            {
                case 0: temp = "Rad"; break;
                case 1: temp = "Deg"; break;
            }

            return temp;
        }

        //GetUnitIntegerAngle
        /// <summary>
        /// Calculates the interger based on the abbreviation
        /// </summary>
        /// <param name="Units">Angle</param>
        /// <returns>Integer</returns>
        public int GetUnitIntegerAngle(string Units)
        {
            int iTemp = 0;

            // "Deg" is checked first. Anything without it, whether "Rad" or unrecognised text,
            // yields 0.
            if (Units.Contains("Deg"))
            {
                iTemp = 1;
            }
            else if (Units.Contains("Rad"))
            {
                iTemp = 0;
            }

            return iTemp;
        }

        /// <summary>
        /// Factor of the equation; always returns 0.0
        /// </summary>
        /// <param name="Equation">Equation to verify</param>
        /// <param name="Abbrev">Character of the unit</param>
        /// <returns>Double with the factor</returns>
        public double StripNextFactor(ref string Equation, char Abbrev)
        {
            return 0.0;
        }
        #endregion
    }
}
