/*
 * Tests the combination parser, which turns each string into dead, live, wind, seismic and roof
 * factors, and the disposal of the shared ferunData between solves. It also tests plan sizing: a
 * fixed dimension past its maximum is held to that maximum, and a nonzero soil friction angle lets
 * the uplift case size a smaller plan.
 */
using System;
using System.Collections.Generic;
using Footing;
using Xunit;

namespace SpreadFooting.Tests
{
    /// <summary>
    /// FootingDLL's combination parser and disposal, and the plan sizing of FTG3AM and GOTO355
    /// </summary>
    public class SizingTests
    {
        [Fact]
        public void CombinationsGiveTheirFactors()
        {
            // Disposing the shared data first means the factors come only from this list, with
            // f[0] as its first combination.
            ferunData.NewInstance.Dispose();
            FootingDLL dll = new FootingDLL();
            // A bare L gives 1, "-0.8W" and "- E" both give negatives with or without a space,
            // "1.20" reads as 1.2, and a load that is not named gives 0.
            dll.SetCombinations(new List<string> { "1.4D", "1.2D + 1.6L + 0.5R", "1.20D - 0.80W + 1.60R", "1.2D + L - 1.4E + 0.2R", "0.9D -0.8W - E + 0.5R" });

            List<CombFactors> f = ferunData.Instance.pLoadFactors;
            double[][] expected =
            {
                new[] { 1.4, 0, 0, 0, 0 },
                new[] { 1.2, 1.6, 0, 0, 0.5 },
                new[] { 1.2, 0, -0.8, 0, 1.6 },
                new[] { 1.2, 1, 0, -1.4, 0.2 },
                new[] { 0.9, 0, -0.8, -1, 0.5 },
            };
            for (int i = 0; i < expected.Length; i++)
                Assert.Equal(expected[i], new[] { f[i].Dead, f[i].Live, f[i].Wind, f[i].Seismic, f[i].Roof });
        }

        [Fact]
        public void DisposeLeavesNoColumnsForTheNextSolve()
        {
            Engine engine = new Engine();
            engine.AddLoad(1, -100);
            engine.AddLoad(2, -50);
            // Disposing after the loads are built makes each FootingDLL start from empty shared
            // data.
            ferunData.NewInstance.Dispose();
            for (int solve = 0; solve < 2; solve++)
            {
                FootingDLL dll = new FootingDLL();
                dll.SetLoads(engine.Loads, new SurchargeLoadsStruct());
                // Both solves see two columns, so the first solve's columns are not carried into
                // the second after Dispose.
                Assert.Equal(2, ferunData.Instance.MaxNumColumns);
                dll.Dispose();
            }

            // Disposing a solve's data again, once the next solve has its own, leaves the new data alone
            ferunData first = ferunData.Instance;
            first.Dispose();
            // After disposal, Instance yields a new object, which the second Dispose of first must
            // leave in place.
            ferunData next = ferunData.Instance;
            first.Dispose();
            Assert.Same(next, ferunData.Instance);
        }

        [Fact]
        public void AFixedDimensionPastItsMaximumIsHeldToIt()
        {
            double[][] plans = new double[2][];
            for (int zFixed = 0; zFixed < 2; zFixed++)
            {
                Engine engine = new Engine();
                if (zFixed == 1)
                    engine.Dim.ftgz = 25;               // the maximum is 20 ft
                else
                    engine.Dim.ftgx = 25;
                engine.Combos.Add("1.4D");
                engine.AddLoad(1, -300);
                Assert.NotEqual(-1, engine.Size());
                plans[zFixed] = new[] { engine.Data.dim.ftgx, engine.Data.dim.ftgz };
            }
            // The 25 ft X dimension is held to 240 in, the 20 ft maximum.
            Assert.Equal(240, plans[0][0]);
            // Fixing Z instead gives the same plan with X and Z swapped.
            Assert.Equal(new[] { plans[0][1], plans[0][0] }, plans[1]);
        }

        /// <summary>
        /// Sizes a 16 in column under three combinations and a load with a third component of 140,
        /// varying only the friction angle, and returns the X plan dimension in inches.
        /// </summary>
        private static double PlanWithSoilFriction(double phi)
        {
            Engine engine = new Engine();
            engine.Units[9] = "Lb";
            engine.Dim.colx = engine.Dim.colz = 16;
            engine.Dflts.lenginc = 6;
            engine.Dflts.ftgcovr = 10;
            engine.Dflts.sl_frang = phi;
            engine.Combos.AddRange(new[] { "1.0D + 1.0L", "1.2D + 1.6L", "0.9D + 1.6W" });
            engine.AddLoad(1, -100, -50, 140);
            Assert.NotEqual(-1, engine.Size());
            return engine.Data.dim.ftgx;
        }

        [Fact]
        public void SoilFrictionAddsToTheUpliftResistance()
        {
            double withoutFriction = PlanWithSoilFriction(0);
            // 132 in is 22 steps of the 6 in length increment.
            Assert.Equal(132, withoutFriction);
            Assert.True(PlanWithSoilFriction(30) < withoutFriction);
        }
    }
}
