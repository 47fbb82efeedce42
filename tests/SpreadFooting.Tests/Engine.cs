/*
 * Drives the footing engine without a window: public fields hold a default column, design
 * criteria, combinations and loads that tests change before calling Size or Solve. Size installs a
 * fresh engine data singleton, feeds the setters and runs the sizing stages; Solve continues with
 * the shear check and a report loop that deepens the footing and repeats until the moment stages
 * accept it, then writes the RTF report. Data exposes the singleton for assertions after either
 * call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Footing;

namespace SpreadFooting.Tests
{
    /// <summary>
    /// Feeds FootingDLL's setters as Button_Solve_Click does, then runs the engine's stages in prf_dsgn's
    /// order (prf_dsgn itself names System.Windows.MessageBox, which Mono can't load).
    /// </summary>
    internal class Engine
    {
        /// <summary>
        /// Ten unit strings, one for each slot the unit setter reads.
        /// </summary>
        public string[] Units = { "Ft", "K", "In", "K", "Ft", "Lb", "In", "Deg", "In", "K" };
        public dimensions Dim = new dimensions { colx = 12, colz = 12, bofstlx = 3, bofstlz = 3, tofstlx = 3, tofstlz = 3, sba = 3, sbm = 3, mindpth = 12 };
        public defaults Dflts = new defaults
        {
            fy = 60, fc = 3, wt_den = 150, colfc = 4, xmin = 3, zmin = 3, xmax = 20, zmax = 20,
            minratx = 1, minratz = 1, maxratx = 12, maxratz = 12, lenginc = 3, depthinc = 1, ldkey = 1,
            uplftfos = 1.5, overfos = 1.5, slidefos = 1.5, hsoilfr = 0.4, sl_den = 110, sl_cohn = 0, ftgcovr = 3, sl_frang = 30
        };
        public List<string> Combos = new List<string>();
        public SortedDictionary<int, ColumnLoadsStruct> Loads = new SortedDictionary<int, ColumnLoadsStruct>();
        public JobInfoStruct Job = new JobInfoStruct { Job = "Test job", FootingID = "F-1", DesignedBy = "QA", Filename = "proj" };
        public ferunData Data;

        public static string Shipped(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
        }

        public void AddLoad(int id, double dead, double live = 0, double wind = 0, double xHoriz = 0)
        {
            Loads.Add(id, new ColumnLoadsStruct { LoadId = id, LoadDescription = "Column " + id, VertLd = dead, VertLive = live, VertWind = wind, XHoriz = xHoriz });
        }

        /// <summary>
        /// The setters, bars.dat and the sizing stages up to FTG3AM(0, 1, 1)
        /// </summary>
        public int Size()
        {
            Data = ferunData.NewInstance;
            FootingDLL dll = new FootingDLL();
            dll.SetUnits(Units);
            dll.SetFootingData(Dim);
            dll.SetDesignCriteria(Dflts);
            dll.SetCombinations(Combos);
            dll.SetLoads(Loads, new SurchargeLoadsStruct());
            dll.SetJobInfoGroup(Job);
            // ReadBarfile is private, so it is called through reflection with the bars.dat copied
            // next to the test assembly.
            typeof(FootingDLL).GetMethod("ReadBarfile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dll, new object[] { Shipped("bars.dat") });

            // 132 matches the column layout that CFnPrint's fixed-pitch report is built for.
            Data.width = 132;
            Data.gNumLoadCombos = Combos.Count;
            // MemberwiseClone is protected on object, hence the reflection; the stages then work
            // on a shallow copy of dim1.
            Data.dim = (dimensions)typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Data.dim1, null);
            // A zero chkftg puts FTG3M in design mode, where it deepens the footing until shear
            // passes instead of returning -1.
            Data.chkftg = Data.sqftg = 0;
            if (new FTG1M().ftg1m() == -1 || new FTG2M().ftg2m() == -1)
                return -1;
            return new FTG3AM().ftg3am(0, 1, 1);
        }

        /// <summary>
        /// The whole run: sizing, FTG3M, the report loop, FTG5M, EndRTF and fclose
        /// </summary>
        public int Solve(string projectPath)
        {
            int rc = Size();
            FTG3M ftg3m = new FTG3M();
            // The || short-circuits, so FTG3M runs only when sizing succeeded.
            if (rc == -1 || ftg3m.ftg3m() == -1)
                return -1;
            Data.gProjectPath = projectPath;
            // The printer must exist before the report stages print, and fclose writes to
            // gProjectPath plus ".rtf".
            Data.m_CFnPrint = new CFnPrint();
            FTG4AM ftg4am = new FTG4AM();
            FTG4M ftg4m = new FTG4M();
            int num_ft = 0;
            while (true)
            {
                rc = ftg4am.ftg4am();
                if (rc == 1)
                    rc = ftg4m.ftg4m();
                // A result of 0 from either stage asks for another pass; any value other than 0 or
                // -1 ends the loop.
                if (rc == -1)
                    return -1;
                if (rc != 0)
                    break;
                // Only in design mode does the depth change: mindpth plus one increment per pass,
                // so with mindpth 12 and depthinc 1 the passes try 13, 14 and so on.
                if (Data.chkftg == 0)
                    Data.ftgdepth = Data.dim.mindpth + Data.dflts.depthinc * (num_ft += 1);
                if (new FTG3AM().ftg3am(3, 1, 1) == -1 || ftg3m.ftg3m() == -1)
                    return -1;
            }
            // FTG5M runs once, and only when some column carries a horizontal load in X or Z.
            for (int b = 1; b <= Data.MaxNumColumns; b++)
            {
                if (Data.lds.XHoriz[b] != 0 || Data.lds.ZHoriz[b] != 0)
                {
                    new FTG5M().ftg5m();
                    break;
                }
            }
            // EndRTF closes the groups still open before the text is written out.
            Data.m_CFnPrint.EndRTF();
            Data.m_CFnPrint.fclose();
            return 1;
        }
    }
}
