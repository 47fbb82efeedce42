/*
 * Holds the shared state of a footing design run: plain data classes for loads, combination
 * factors, default design settings, dimensions, job text and bar tables, all gathered in one
 * ferunData object reached through a static slot. ferunData also owns a fixed table of 22 units
 * and a Data object whose 21 short slots each pick one entry of that table. The CONV and ABBR
 * properties read the factor and the abbreviation of the entry picked for a slot. Callers get the
 * shared object from Instance, replace it with NewInstance or SetInstance, and release it with
 * Dispose, which nulls most references and clears the static slot if it still points at that
 * object.
 */
using System;
using System.Collections.Generic;

namespace Footing
{
    /// <summary>
    /// Marked Serializable like Unit and Data, so it can go through .NET serialization; ferunData
    /// itself carries no such mark.
    /// </summary>
    [Serializable]
    public class bdta
    {
        public int num;
        public string descr;
        public double space;
    }

    /// <summary>
    /// One row of the unit table built in the ferunData constructor; the fields are readonly, so a
    /// row cannot change after construction.
    /// </summary>
    [Serializable]
    public struct Unit
    {
        public readonly string name;
        public readonly string abbr;
        /// <summary>
        /// Multiplier from one of this unit into the base unit of its group, as the table shows:
        /// lengths go to inches (Feet 12, Yards 36), forces to pounds (Kips 1000) and angles to
        /// radians. It is a pure scale with no offset, so Celsius carries only 9/5.
        /// </summary>
        public readonly double conv;

        public Unit(string name, string abbr, double conv)
        {
            this.name = name;
            this.abbr = abbr;
            this.conv = conv;
        }
    }

    /// <summary>
    /// Stores which unit each of the 21 CONV/ABBR slots uses, as an index into the 22-row unit
    /// table of ferunData.
    /// </summary>
    [Serializable]
    public class Data
    {
        public short[] units;

        public Data()
        {
            // Fixed at 21 entries to match slots 0 through 20; a new array is all zeros, so every
            // slot starts on row 0 (Inches, factor 1) until something sets it.
            units = new short[21];
        }
    }

    /// <summary>
    /// Plain integer fields with no behaviour; nothing in this file reads or writes them.
    /// </summary>
    public class UnitsStruct
    {
        public int LoadsLength;
        public int LoadsForce;
        public int YieldStressLength;
        public int YieldStressForce;
        public int DensityLength;
        public int DensityForce;
        public int ThicknessLength;
        public int PhiAngle;
        public int StressesLength;
        public int StressesForce;
    }

    public class ColumnLoadsStruct
    {
        public string LoadDescription;
        public int LoadId;
        public int ldfact;
        public int ACIEqn;
        public string forc;
        public double ldrat;
        public double VertLd;
        public double XDead;
        public double ZDead;
        public double VertLive;
        public double XLive;
        public double ZLive;
        public double VertWind;
        public double XWind;
        public double ZWind;
        public double VertRoof;
        public double XRoof;
        public double ZRoof;
        public double VertSeismic;
        public double XSeismic;
        public double ZSeismic;
        public double XHoriz;
        public double ZHoriz;
    }

    public class SurchargeLoadsStruct
    {
        public short SLoadsPresent;
        public double Quad1;
        public double Quad2;
        public double Quad3;
        public double Quad4;
    }

    /// <summary>
    /// Parallel arrays of 100 load entries: one entry index means the same load in Description,
    /// LoadId, ldorder and every force array, so all of them must be read and written with the same
    /// index.
    /// </summary>
    public class loads
    {
        public short surcharg;
        public string[] Description = new string[100];
        public int[] LoadId = new int[100];
        public short[] ldorder = new short[100];
        public double[] VertLd = new double[100];
        public double[] XDead = new double[100];
        public double[] ZDead = new double[100];
        public double[] VertLive = new double[100];
        public double[] XLive = new double[100];
        public double[] ZLive = new double[100];
        public double[] VertWind = new double[100];
        public double[] XWind = new double[100];
        public double[] ZWind = new double[100];
        public double[] VertRoof = new double[100];
        public double[] XRoof = new double[100];
        public double[] ZRoof = new double[100];
        public double[] VertSeismic = new double[100];
        public double[] XSeismic = new double[100];
        public double[] ZSeismic = new double[100];
        public double[] XHoriz = new double[100];
        public double[] ZHoriz = new double[100];
        /// <summary>
        /// Only five entries, unlike the 100-entry arrays above it, so it is not indexed by load
        /// entry.
        /// </summary>
        public double[] ftgld = new double[5];
    }

    /// <summary>
    /// The factors start at zero, so any factor a caller leaves unset stays zero.
    /// </summary>
    public class CombFactors
    {
        public double Dead = 0;
        public double Live = 0;
        public double Roof = 0;
        public double Seismic = 0;
        public double Wind = 0;
        public string Equation;
    }

    public class defaults
    {
        public double fy;
        public double fc;
        public double colfc;
        public double wt_den;
        public double xmin;
        public double zmin;
        public double xmax;
        public double zmax;
        public double minratx;
        public double minratz;
        public double maxratx;
        public double maxratz;
        public double lenginc;
        public double depthinc;
        public double ldkey;
        public double uplftfos;
        public double overfos;
        public double slidefos;
        public double ftgcovr;
        public double hsoilfr;
        public double sl_den;
        public double sl_frang;
        public double sl_cohn;
        public string barfile;
    }

    /// <summary>
    /// Every numeric field starts at zero; descr stays null until assigned.
    /// </summary>
    public class dimensions
    {
        public string descr;
        public double colx = 0;
        public double colz = 0;
        public double bofstlx = 0;
        public double bofstlz = 0;
        public double tofstlx = 0;
        public double tofstlz = 0;
        public double ftgx = 0;
        public double ftgz = 0;
        public double mindpth = 0;
        public double basx = 0;
        public double basz = 0;
        public double sba = 0;
        public double sbm = 0;
        public double colofx = 0;
        public double colofz = 0;
    }

    public class JobInfoStruct
    {
        public string Job;
        public string FootingID;
        public string DesignedBy;
        public string Filename;
        public string FilePath;
        public string ProgramPath;

        /// <summary>
        /// The strings start as runs of spaces, not null, with widths of 1, 48 and 256 characters,
        /// so reading a member before any assignment gives blanks rather than a null reference.
        /// </summary>
        public JobInfoStruct()
        {
            Job = new string(' ', 1);
            FootingID = new string(' ', 1);
            DesignedBy = new string(' ', 1);
            Filename = new string(' ', 48);
            FilePath = new string(' ', 256);
            ProgramPath = new string(' ', 256);
        }
    }

    /// <summary>
    /// Three parallel arrays of 16 entries: one index gives a bar's desig, dia and xarea together.
    /// </summary>
    public class bar_data
    {
        public short s9;
        public string[] desig = new string[16];
        public double[] dia = new double[16];
        public double[] xarea = new double[16];
    }

    /// <summary>
    /// Central run state shared through a single static slot; the private constructor forces every
    /// new object to come from Instance or NewInstance.
    /// </summary>
    public class ferunData : IDisposable
    {
        /// <summary>
        /// The object that Instance returns; NewInstance and SetInstance overwrite it, and Dispose
        /// clears it only if it still refers to the object being disposed.
        /// </summary>
        private static ferunData m_ferunData;

        public loads lds;
        public defaults dflts;
        /// <summary>
        /// The constructor leaves dim, bars and m_CFnPrint null while it allocates dim1, so those
        /// three must be assigned elsewhere before anything reads them.
        /// </summary>
        public dimensions dim;
        public dimensions dim1;
        public JobInfoStruct JobInfo;
        public List<CombFactors> pLoadFactors;
        public CFnPrint m_CFnPrint;
        public bar_data bars;
        public string gMessageText;
        public string gProjectPath;
        public string gReportPath;
        public int gNumLoadCombos = 0;
        public int ThickControlByRatios = 0;
        public double ftgdepth = 0;

        public double maxall1 = 0;
        public double maxall2 = 0;
        public double ftgarea = 0;
        public double max_press = 0;
        public double totdepth = 0;
        public int c6 = 0;
        public int MaxNumColumns;
        public int chkftg = 0;
        public int sqftg = 0;
        public int cflag = 0;
        /// <summary>
        /// The two-dimensional arrays here are created as 100 by 100 and the one-dimensional ones
        /// hold 100 entries; any index of 100 or more throws IndexOutOfRangeException.
        /// </summary>
        public int[,] gmax;
        public double l = 0;
        public double s1 = 0;
        public double q1 = 0;
        public double q2 = 0;
        public double q3 = 0;
        public double aaa = 0;
        public double[,] t_;
        public double[,] v_;
        public double[,] u_;
        public double[] shrstr1;
        public double[] shrstr2;
        public double[] f_;
        public double[,] w_;
        public double[] desmom;
        public double[,] x_;
        public double[,] y_;
        public double[] hld_x;
        public double[] hld_z;
        public double e8 = 0;
        public double e9 = 0;
        public double d5 = 0;
        public double d6 = 0;
        public double d8 = 0;
        public double e2 = 0;
        public double e3 = 0;
        public double u = 0;
        public double y2 = 0;
        public double u1 = 0;
        public double f = 0;
        public string w;
        public string dowels;
        public int[] GoverningColumn;
        public int[] GoverningCombo;
        public int[] DesignMomentColumn;
        public int[] DesignMomentCombo;
        public string userid;
        public string pr_buf;
        public string net_print;
        public int goflag = 1;
        public int flow_thru = 0;
        public int ascii_mode = 0;
        public int exit_flag = 0;
        public int errors = 0;
        public int uflag = -1;
        public int ibm = 0;
        public int is_net = 0;
        public int term = 0;
        public int jobno = 0;
        public int model = 0;
        public int lmargin = 0;
        public int secure = 1;
        public int language = 0;
        public int width = 80;
        public int prbanner = 0;
        public int prhead = 1;
        public int plines = 60;
        public int margin = 0;
        public int ffoff = 0;
        public int tlog = 0;
        public int batch = 0;
        public int rt_shadow = 0;
        public int bot_shadow = 0;
        public int rt_bot_shadow = 0;
        public int scode = 0;
        public int ccode = 0;
        public int dev_handle = -1;
        public int x_invert = -1;
        public int y_invert = -1;
        public short un_def = 0;
  

        /// <summary>
        /// The unit table has 22 rows (0 to 21), and each value in m_com.units must fall in that
        /// range, or the CONV and ABBR getters throw.
        /// </summary>
        private readonly Unit[] m_unit;
        private Data m_com;

        public Unit[] Unit { get { return m_unit; } }
        public Data Com { get { return m_com; } }

        /// <summary>
        /// Each CONV property reads its slot in m_com.units and looks up that row's factor; for
        /// example, if units[3] is 6, CONV3 gives 1000.0 (Kips) and ABBR3 gives "K ".
        /// </summary>
        public double CONV0 { get { return m_unit[m_com.units[0]].conv; } }
        public double CONV1 { get { return m_unit[m_com.units[1]].conv; } }
        public double CONV2 { get { return m_unit[m_com.units[2]].conv; } }
        public double CONV3 { get { return m_unit[m_com.units[3]].conv; } }
        public double CONV4 { get { return m_unit[m_com.units[4]].conv; } }
        public double CONV5 { get { return m_unit[m_com.units[5]].conv; } }
        public double CONV6 { get { return m_unit[m_com.units[6]].conv; } }
        public double CONV7 { get { return m_unit[m_com.units[7]].conv; } }
        public double CONV8 { get { return m_unit[m_com.units[8]].conv; } }
        public double CONV9 { get { return m_unit[m_com.units[9]].conv; } }
        public double CONV10 { get { return m_unit[m_com.units[10]].conv; } }
        public double CONV11 { get { return m_unit[m_com.units[11]].conv; } }
        public double CONV12 { get { return m_unit[m_com.units[12]].conv; } }
        public double CONV13 { get { return m_unit[m_com.units[13]].conv; } }
        public double CONV14 { get { return m_unit[m_com.units[14]].conv; } }
        public double CONV15 { get { return m_unit[m_com.units[15]].conv; } }
        public double CONV16 { get { return m_unit[m_com.units[16]].conv; } }
        public double CONV17 { get { return m_unit[m_com.units[17]].conv; } }
        public double CONV18 { get { return m_unit[m_com.units[18]].conv; } }
        public double CONV19 { get { return m_unit[m_com.units[19]].conv; } }
        public double CONV20 { get { return m_unit[m_com.units[20]].conv; } }

        /// <summary>
        /// Abbreviations come back as stored, some with a trailing space ("m ", "K ", "Yds "), so
        /// they keep that padding when used in text.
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

        public static ferunData Instance
        {
            get
            {
                // Lazy creation: the first read builds the object, and later reads return the same
                // one until NewInstance, SetInstance or Dispose replaces or clears it.
                if (m_ferunData == null)
                {
                    m_ferunData = new ferunData();
                }
                return m_ferunData;
            }
        }

        /// <summary>
        /// Write-only; it can install any object, including null, in which case the next read of
        /// Instance builds a fresh one.
        /// </summary>
        public static ferunData SetInstance
        {
            set { m_ferunData = value; }
        }

        public static ferunData NewInstance
        {
            get
            {
                // Always builds a fresh object and drops the old reference without disposing it,
                // so any caller still holding the old object keeps its own separate state.
                m_ferunData = new ferunData();
                return m_ferunData;
            }
        }

        private ferunData()
        {
            // Rows 16 and 17 repeat the Pounds and Kilograms rows 5 and 8, and MegaNewtons at row
            // 21 can be reached only by storing 21 in a slot.
            m_unit = new Unit[]
            {
                new Unit("Inches", "In", 1),
                new Unit("Feet", "Ft", 12.0),
                new Unit("Millimeters", "mm", 1.0 / 25.4),
                new Unit("Centimeters", "cm", 1.0 / 2.54),
                new Unit("Meters", "m ", 1.0 / 0.0254),
                new Unit("Pounds", "Lb", 1.0),
                new Unit("Kips", "K ", 1000.0),
                new Unit("Tons", "T ", 2000.0),
                new Unit("Kilograms", "kgf", 2.204622),
                new Unit("Newtons", "N ", 0.224809),
                new Unit("Kilonewtons", "kN", 224.809),
                new Unit("Metric Tons", "MT", 2204.622),
                new Unit("Radians", "Rad", 1.0),
                new Unit("Degress", "Deg", 0.01745329252),
                new Unit("Fahrenheit", "F ", 1.0),
                new Unit("Celsius", "C ", 9.0 / 5.0),
                new Unit("Pounds", "Lb", 1.0),
                new Unit("Kilograms", "kgf", 2.204622),
                new Unit("Miles per Hour", "mph", 5280 * 12.0),
                new Unit("Kilometers per Hour", "kph", 39370.07874015748),
                new Unit("Yards", "Yds ", 36.0),
                new Unit("MegaNewtons", "MN ", 224809.0)
            };

            // Must be created along with m_unit, since every CONV and ABBR getter reads both.
            m_com = new Data();

            lds = new loads();
            pLoadFactors = new List<CombFactors>();
            dflts = new defaults();
            dim1 = new dimensions();
            JobInfo = new JobInfoStruct();

            // Allocate class arrays.
            gmax = new int[100, 100];
            t_ = new double[100, 100];
            v_ = new double[100, 100];
            u_ = new double[100, 100];
            shrstr1 = new double[100];
            shrstr2 = new double[100];
            f_ = new double[100];
            w_ = new double[100, 100];
            desmom = new double[100];
            x_ = new double[100, 100];
            y_ = new double[100, 100];
            hld_x = new double[100];
            hld_z = new double[100];
            w = "";
            dowels = "";
            GoverningColumn = new int[100];
            GoverningCombo = new int[100];
            DesignMomentColumn = new int[100];
            DesignMomentCombo = new int[100];
            pr_buf = "";
            userid = "";
            net_print = "";
        }

        /// <summary>
        /// Replaces a with b only when b is strictly larger in magnitude, and keeps b's sign: a =
        /// -5, b = 3 leaves -5; a = -5, b = -7 gives -7. A tie keeps a, and a NaN in either place
        /// fails the comparison, so a is left unchanged.
        /// </summary>
        public static void absmax(ref double a, double b)
        {
            double at, bt;

            at = Math.Abs(a);
            bt = Math.Abs(b);

            if (bt > at)
            {
                a = b;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Nulls references rather than freeing unmanaged resources. m_unit and m_com are left
        /// alone, so the CONV and ABBR getters still work after disposal, while most other members
        /// become null.
        /// </summary>
        public void Dispose()
        {
            // JobInfo is set to null inside this block, so a second call to Dispose skips
            // everything.
            if (JobInfo != null)
            {
                // bars is the only member checked for null before its own fields are cleared; lds,
                // dflts and dim1 are dereferenced directly below.
                if (bars != null)
                {
                    bars.desig = null;
                    bars.dia = null;
                    bars.xarea = null;
                }
                bars = null;
                DesignMomentColumn = null;
                DesignMomentCombo = null;
                desmom = null;
                dowels = null;
                f_ = null;
                gmax = null;
                gMessageText = null;
                GoverningColumn = null;
                GoverningCombo = null;
                gProjectPath = null;
                gReportPath = null;
                hld_x = null;
                hld_z = null;
                JobInfo.DesignedBy = null;
                JobInfo.Filename = null;
                JobInfo.FilePath = null;
                JobInfo.FootingID = null;
                JobInfo.Job = null;
                JobInfo.ProgramPath = null;
                JobInfo = null;
                lds.Description = null;
                lds.ftgld = null;
                lds.ldorder = null;
                lds.LoadId = null;
                lds.VertLd = null;
                lds.VertLive = null;
                lds.VertRoof = null;
                lds.VertSeismic = null;
                lds.VertWind = null;
                lds.XDead = null;
                lds.XHoriz = null;
                lds.XLive = null;
                lds.XRoof = null;
                lds.XSeismic = null;
                lds.XWind = null;
                lds.ZDead = null;
                lds.ZHoriz = null;
                lds.ZLive = null;
                lds.ZRoof = null;
                lds.ZSeismic = null;
                lds.ZWind = null;
                lds = null;
                net_print = null;
                pLoadFactors = null;
                pr_buf = null;
                shrstr1 = null;
                shrstr2 = null;
                t_ = null;
                u_ = null;
                userid = null;
                v_ = null;
                w = null;
                w_ = null;
                x_ = null;
                y_ = null;
                // Clears the static slot only when it still points at this object, so disposing an
                // object that NewInstance or SetInstance has already replaced does not drop the
                // current one; after that, Instance creates a fresh object.
                if (m_ferunData == this)
                    m_ferunData = null;
                // Runs after the static slot is cleared; lds, dflts and dim1 are dereferenced
                // without a null check, so a null in any of them throws partway through disposal.
                dflts.barfile = null;
                dflts = null;
                dim1.descr = null;
                dim1 = null;
            }
        }

        #endregion
    }
}
