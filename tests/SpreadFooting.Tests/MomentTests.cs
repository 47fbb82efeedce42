using System;
using Footing;
using Xunit;

namespace SpreadFooting.Tests
{
    /// <summary>
    /// FTG4AM: the design moments of the overhangs from the soil pressure picture
    /// </summary>
    public class MomentTests
    {
        [Fact]
        public void OverhangPastTheContactCarriesOnlyItsWeight()
        {
            Engine engine = new Engine();
            engine.Dim.ftgx = engine.Dim.ftgz = 8;
            engine.Dim.colx = engine.Dim.colz = 24;
            engine.Dim.sbm = 10;
            engine.Dflts.overfos = 1.2;
            engine.Combos.Add("1.4D");
            engine.AddLoad(1, -100);
            engine.Loads[1].XDead = -330;           // z eccentricity about -32 in: contact 48 in from z = 0, short of the column face at 60 in
            Assert.NotEqual(-1, engine.Size());
            ferunData data = engine.Data;
            // Size leaves no printer, and ftg4am is called here without Solve, so one is supplied.
            data.m_CFnPrint = new CFnPrint();

            Assert.Equal(1, new FTG4AM().ftg4am());

            double Fn4 = data.dflts.wt_den * data.ftgdepth + data.dflts.sl_den * (data.totdepth - data.ftgdepth);
            // Plan sizes are in inches: an 8 ft footing with a 24 in column leaves (96 - 24) / 2 =
            // 36 in on each side.
            double len = (data.dim.ftgz - data.dim.colz) / 2;
            // the two strips of the z = ftgz overhang, each -1.4 Fn4 len^2 / 2, over the half width ftgx / 2
            Assert.Equal(-Fn4 * 1.4 * len * len * data.dim.ftgx / 2, data.desmom[8], 6);
            Assert.Equal(0, data.desmom[4]);
        }
    }
}
