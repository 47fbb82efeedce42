/*
 * Round-trips spread-footing projects through the file writer and reader and checks that each
 * group of input written in the first test comes back: units, dimensions, materials, limits,
 * combinations with their parsed factors, column loads, surcharge and job data. Each test gets a
 * fresh document singleton pointed at a private temporary folder. The writer and reader take no
 * arguments and the tests rely on them working on whichever instance is current, so a document
 * must be set up before either is called. The shipped defaults file, angle unit codes and
 * floating-point comparison flags are checked as well.
 */
using System;
using System.IO;
using System.Linq;
using Footing;
using SpreadFooting.SFD;
using Xunit;

namespace SpreadFooting.Tests
{
    /// <summary>
    /// Projects (.sfd) through SFDocument, InputDataWriter and InputDataReader. The program joins the
    /// folder and the name with "\\": under Linux the file is then a name with a backslash in m_Root.
    /// Also the unit codes and the value comparisons that the screens rest on.
    /// </summary>
    public class DocumentTests : IDisposable
    {
        /// <summary>
        /// A new GUID for each test instance keeps runs and leftovers from earlier runs apart;
        /// everything the tests write lands under this root.
        /// </summary>
        private readonly string m_Root = Path.Combine(Path.GetTempPath(), "sf-docs-" + Guid.NewGuid().ToString("N"));
        private readonly string m_Dir;

        public DocumentTests()
        {
            m_Dir = Path.Combine(m_Root, "projects");
            // The folder must exist before the writer runs; files joined to it with a backslash
            // land beside it in m_Root on Linux, which is why Dispose clears the root rather than
            // this folder.
            Directory.CreateDirectory(m_Dir);
        }

        public void Dispose()
        {
            // The recursive delete removes the projects folder and any backslash-named files
            // alike.
            Directory.Delete(m_Root, true);
        }

        private SFDocument NewDocument(string name)
        {
            // The read-back document is built through here too, so the test relies on it not
            // holding values left over from the document that was written.
            SFDocument.Instance.Dispose();          // as File > Open and File > New leave it
            SFDocument doc = SFDocument.NewInstance;
            doc.m_ProjectFilePath = m_Dir;
            doc.m_ProjectFileName = name;
            return doc;
        }

        private static double[] Factors(LoadFactorStruct f)
        {
            // The order matches the expected arrays below: dead, live, wind, seismic, roof.
            return new[] { f.Dead, f.Live, f.Wind, f.Seismic, f.Roof };
        }

        [Fact]
        public void SavedProjectOpensWithItsData()
        {
            SFDocument doc = NewDocument("warehouse");
            UnitsStruct u = doc.m_UnitStruct;
            // Every unit slot gets a code of its own, so a reader that fell back to defaults or
            // swapped two slots would not pass the check below.
            u.LoadsLength = 4; u.LoadsForce = 5; u.YieldStressLength = 2; u.YieldStressForce = 4; u.DensityLength = 4;
            u.DensityForce = 3; u.ThicknessLength = 3; u.PhiAngle = 0; u.StressesLength = 2; u.StressesForce = 6;
            doc.m_FDataStruct.ColDimsX = 40;
            doc.m_FDataStruct.FootingDimZ = 2.5;
            doc.m_MPropStruct.SteelFy = 420;
            doc.m_MaxMinStruct.MaxRatioZ = 9;
            doc.m_DesignIncrementStruct.IncrementT = 2.5;
            doc.m_DesignStruct.FOSSliding = 1.75;
            doc.m_SoilPStruct.PhiAngle = 0.5;
            // The combinations mix plus and minus signs and a bare letter: "W" alone reads as 1
            // and a leading minus carries into the factor, so "1.2D - W - 0.5E" gives wind -1 and
            // seismic -0.5.
            string[] combos = { "1.4D", "1.2D + 1.6L + 0.5R", "1.2D - 0.8W + 1.6R", "1.2D - W - 0.5E" };
            foreach (string combo in combos)
                doc.m_FactorArray.Add(new LoadFactorStruct { ComboString = combo });
            // Keys 1 and 4 leave a gap, so the check below shows load IDs are kept as written
            // rather than renumbered.
            doc.m_LoadsArray.Add(1, new ColumnLoadsStruct { LoadId = 1, LoadDescription = "North column", VertLd = -450, ZLive = 12.5, XHoriz = 30 });
            doc.m_LoadsArray.Add(4, new ColumnLoadsStruct { LoadId = 4, LoadDescription = "Crane", VertWind = 80, XSeismic = -5, ZHoriz = -2 });
            doc.m_SLoadsStruct.SLoadsPresent = 1;
            doc.m_SLoadsStruct.Quad3 = 4.8;
            doc.m_JobStruct.Job = "Warehouse";
            doc.m_JobStruct.FootingID = "F-12";
            doc.m_JobStruct.DesignedBy = "QA";

            Assert.True(new InputDataWriter().WriteFile());
            SFDocument read = NewDocument("warehouse");
            Assert.True(new InputDataReader().ReadFile());

            UnitsStruct r = read.m_UnitStruct;
            Assert.Equal(new[] { 4, 5, 2, 4, 4, 3, 3, 0, 2, 6 }, new[] { r.LoadsLength, r.LoadsForce, r.YieldStressLength, r.YieldStressForce,
                r.DensityLength, r.DensityForce, r.ThicknessLength, r.PhiAngle, r.StressesLength, r.StressesForce });
            // Com.units holds the reader's own unit codes, which differ from the UnitsStruct
            // values above; only the first ten are compared.
            Assert.Equal(new short[] { 4, 10, 2, 9, 4, 8, 2, 11, 3, 12 }, read.Com.units.Take(10));
            // Conv0 is never set before saving, so the reader derives it from the units read back;
            // the shipped defaults give 12.0 instead.
            Assert.Equal(39.37007874015748, read.Conv0, 10);
            Assert.Equal(new[] { 40, 2.5, 420, 9, 2.5, 1.75, 0.5 }, new[] { read.m_FDataStruct.ColDimsX, read.m_FDataStruct.FootingDimZ,
                read.m_MPropStruct.SteelFy, read.m_MaxMinStruct.MaxRatioZ, read.m_DesignIncrementStruct.IncrementT,
                read.m_DesignStruct.FOSSliding, read.m_SoilPStruct.PhiAngle });
            Assert.Equal(combos, read.m_FactorArray.Select(f => f.ComboString));
            Assert.Equal(new[] { 1.4, 0, 0, 0, 0 }, Factors(read.m_FactorArray[0]));
            Assert.Equal(new[] { 1.2, 1.6, 0, 0, 0.5 }, Factors(read.m_FactorArray[1]));
            Assert.Equal(new[] { 1.2, 0, -0.8, 0, 1.6 }, Factors(read.m_FactorArray[2]));
            Assert.Equal(new[] { 1.2, 0, -1, -0.5, 0 }, Factors(read.m_FactorArray[3]));
            Assert.Equal(new[] { 1, 4 }, read.m_LoadsArray.Keys);
            ColumnLoadsStruct north = read.m_LoadsArray[1], crane = read.m_LoadsArray[4];
            Assert.Equal(new[] { "North column", "Crane" }, new[] { north.LoadDescription, crane.LoadDescription });
            // Negative and fractional load values must survive the round trip unchanged.
            Assert.Equal(new[] { -450, 12.5, 30, 80, -5, -2 }, new[] { north.VertLd, north.ZLive, north.XHoriz, crane.VertWind, crane.XSeismic, crane.ZHoriz });
            Assert.Equal(1, read.m_SLoadsStruct.SLoadsPresent);
            Assert.Equal(4.8, read.m_SLoadsStruct.Quad3);
            // Filename was never set before saving; it comes back as the project name the document
            // was opened with.
            Assert.Equal(new[] { "Warehouse", "F-12", "QA", "warehouse" }, new[] { read.m_JobStruct.Job, read.m_JobStruct.FootingID,
                read.m_JobStruct.DesignedBy, read.m_JobStruct.Filename });

            // No file named "missing" exists, so ReadFile must report the failure by returning
            // false.
            NewDocument("missing");
            Assert.False(new InputDataReader().ReadFile());
        }

        [Fact]
        public void ShippedDefaultsGiveTheStartSettings()
        {
            // The path is joined with a backslash the way the program joins it, so the reader
            // finds the copy on Windows and Linux alike.
            File.Copy(Engine.Shipped("Default.sfd"), m_Dir + "\\" + "Default.sfd");
            SFDocument doc = NewDocument("Default");

            Assert.True(new InputDataReader().ReadFile());

            Assert.Equal(12.0, doc.Conv0);
            // Eight combinations, then the four wind and seismic cases from the fourth on and the
            // 0.9D wind case repeated with the lateral term negated: thirteen in all.
            string[] combos = { "1.4D", "1.2D + 1.6L + 0.5R", "1.2D + L + 1.6R", "1.2D + 0.8W + 1.6R", "1.2D + L + 1.6W + 0.5R",
                "1.2D + L + 1.4E + 0.2R", "0.9D + 1.6W", "0.9D + 1.4E", "1.2D - 0.8W + 1.6R", "1.2D + L - 1.6W + 0.5R",
                "1.2D + L - 1.4E + 0.2R", "0.9D - 1.6W", "0.9D - 1.4E" };
            double[][] factors =
            {
                new[] { 1.4, 0, 0, 0, 0 }, new[] { 1.2, 1.6, 0, 0, 0.5 }, new[] { 1.2, 1, 0, 0, 1.6 }, new[] { 1.2, 0, 0.8, 0, 1.6 },
                new[] { 1.2, 1, 1.6, 0, 0.5 }, new[] { 1.2, 1, 0, 1.4, 0.2 }, new[] { 0.9, 0, 1.6, 0, 0 }, new[] { 0.9, 0, 0, 1.4, 0 },
                new[] { 1.2, 0, -0.8, 0, 1.6 }, new[] { 1.2, 1, -1.6, 0, 0.5 }, new[] { 1.2, 1, 0, -1.4, 0.2 }, new[] { 0.9, 0, -1.6, 0, 0 },
                new[] { 0.9, 0, 0, -1.4, 0 },
            };
            // The count is checked first, so the loop cannot pass with extra combinations left
            // unchecked.
            Assert.Equal(combos.Length, doc.m_FactorArray.Count);
            for (int i = 0; i < combos.Length; i++)
            {
                Assert.Equal(combos[i], doc.m_FactorArray[i].ComboString);
                Assert.Equal(factors[i], Factors(doc.m_FactorArray[i]));
            }
            Assert.Equal(new[] { 3.0, 1, 1 }, new[] { doc.m_DesignIncrementStruct.IncrementL, doc.m_DesignIncrementStruct.IncrementT, doc.m_DesignIncrementStruct.IncrementK });
            MinMaxDimsStruct m = doc.m_MaxMinStruct;
            Assert.Equal(new[] { 3.0, 3, 20, 20, 1, 1, 12, 12 }, new[] { m.MinDimX, m.MinDimZ, m.MaxDimX, m.MaxDimZ, m.MinRatioX, m.MinRatioZ, m.MaxRatioX, m.MaxRatioZ });
            // The shipped defaults carry no column loads.
            Assert.Empty(doc.m_LoadsArray);
        }

        [Fact]
        public void AngleUnitCodesReadBackAsWritten()
        {
            SFDocument doc = NewDocument("angles");
            foreach (int code in new[] { 0, 1 })
            {
                // For both angle codes, code to abbreviation and back must give the same code, and
                // the two abbreviation getters must agree.
                Assert.Equal(code, doc.GetUnitIntegerAngle(doc.GetUnitAbbAngle(code)));
                Assert.Equal(doc.GetUnitAbbreviationAngle(code), doc.GetUnitAbbAngle(code));
            }
        }

        [Fact]
        public void FloatingPointComparisonsKeepTheirOwnFlags()
        {
            Assert.False(Validations.FPointCompare(10, 1, Global.EQUAL));
            // 1 + 1E-08 counts as equal to 1, so EQUAL allows a tolerance; with 10 and 1 unequal
            // but 10 >= 1 holding and the reverse failing, each flag is shown to pick its own
            // test.
            Assert.True(Validations.FPointCompare(1 + 1E-08, 1, Global.EQUAL));
            Assert.True(Validations.FPointCompare(10, 1, Global.GREATERTHANOREQUAL));
            Assert.False(Validations.FPointCompare(1, 10, Global.GREATERTHANOREQUAL));
        }
    }
}
