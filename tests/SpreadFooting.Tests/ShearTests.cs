/*
 * Tests FTG3M on shared data prepared by Engine.Size. In design mode it deepens the footing until
 * all four one-way and two-way shear stresses are within their allowables. In check mode it
 * returns -1 with a message and leaves the depth as it was. For a concentric load, the one-way
 * stresses match a hand calculation.
 */
using System;
using Footing;
using Xunit;

namespace SpreadFooting.Tests
{
    /// <summary>
    /// FTG3M: one-way and two-way shear, the thickness for shear, column bearing and dowels
    /// </summary>
    public class ShearTests
    {
        [Fact]
        public void DesignModeDeepensTheFootingUntilShearPasses()
        {
            Engine engine = new Engine();
            engine.Dim.mindpth = 6;
            engine.Dflts.maxratx = engine.Dflts.maxratz = 50;
            engine.Combos.Add("1.2D + 1.6L");
            engine.AddLoad(7, -200, -100);
            Assert.NotEqual(-1, engine.Size());
            // The depth after sizing is kept to show that FTG3M made it deeper.
            double sized = engine.Data.ftgdepth;

            Assert.Equal(1, new FTG3M().ftg3m());

            ferunData data = engine.Data;
            Assert.True(data.ftgdepth > sized);
            for (int k = 1; k <= 4; k++)
            {
                Assert.True(data.shrstr1[k] > 0 && data.shrstr1[k] <= data.maxall1);
                Assert.True(data.shrstr2[k] > 0 && data.shrstr2[k] <= data.maxall2);
            }
            // Column 7 and combination 1 are the only ones given, so they must be the governing
            // pair stored at index 2.
            Assert.Equal(7, data.GoverningColumn[2]);
            Assert.Equal(1, data.GoverningCombo[2]);
            Assert.Equal(0, data.ThickControlByRatios);
            Assert.Null(data.gMessageText);
        }

        [Fact]
        public void CheckModeReportsAThinFooting()
        {
            Engine engine = new Engine();
            engine.Dim.ftgx = engine.Dim.ftgz = 8;
            engine.Dim.mindpth = 8;
            engine.Dim.sba = engine.Dim.sbm = 5;
            engine.Combos.Add("1.2D + 1.6L");
            engine.AddLoad(1, -150, -50);
            Assert.NotEqual(-1, engine.Size());

            // The 8 x 8 ft plan is fixed and cannot grow, so FTG3M fails instead of changing the
            // depth.
            Assert.Equal(-1, new FTG3M().ftg3m());

            Assert.Equal("Footing Size Inadequate Due to Shear.", engine.Data.gMessageText);
            Assert.Equal(8, engine.Data.ftgdepth);
        }

        [Fact]
        public void ConcentricLoadMatchesTheHandCheck()
        {
            Engine engine = new Engine();
            engine.Dim.ftgx = engine.Dim.ftgz = 8;
            engine.Dim.mindpth = 24;
            engine.Dflts.ftgcovr = 0;
            engine.Combos.Add("1.4D");
            engine.AddLoad(1, -100);
            Assert.NotEqual(-1, engine.Size());

            Assert.Equal(1, new FTG3M().ftg3m());

            ferunData data = engine.Data;
            // Pu = 1.4 × 100 kip = 140000 lb, B = 96 in of plan, c = 12 in of column and d = 21
            // in.
            double Pu = 140000, B = 96, c = 12, d = 21;
            // The pressure Pu/B² ≈ 15.19 psi acts on a strip (48 − 6 − 21) = 21 in wide beyond d
            // from the column face, over a section of B·d, so the stress is 15.19 × 21 / 21 ≈
            // 15.19 psi.
            double expected = Pu / (B * B) * (B / 2 - c / 2 - d) / d;
            for (int k = 1; k <= 4; k++)
                Assert.Equal(expected, data.shrstr1[k], expected * 0.001);
            // 0.75 × 2 × √3000 ≈ 82.16 psi.
            Assert.Equal(0.75 * 2 * Math.Sqrt(3000), data.maxall1, 1e-9);
            Assert.Equal(24, data.ftgdepth);
            // Bearing is ample, so the dowels are the minimum 0.005 A1 = 0.72 in^2
            Assert.Equal(string.Format(CD4SCN.scns[288], 0.72, data.ABBR10), data.dowels);
        }
    }
}
