/*
 * Tests the report a solve writes as an RTF file at the project path, read back as text.
 * GroupsLeftOpen tracks brace depth, so each test can check that unbalanced fragments, escaped
 * user text and repeated design passes still close the root group on the very last character.
 * Other facts check that a fixed dimension reports the other one at its minimum, and that each
 * design stage returns -1 with a message once sizing has failed. Each test works in its own
 * temporary folder, which the constructor creates and Dispose deletes with its files.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Footing;
using Xunit;

namespace SpreadFooting.Tests
{
    /// <summary>
    /// The Solve job's design report, written through CFnPrint
    /// </summary>
    public class ReportTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each fact, so every test writes to a fresh, uniquely
        /// named folder and cannot read a report left by another test.
        /// </summary>
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "sf-report-" + Guid.NewGuid().ToString("N"));

        public ReportTests()
        {
            Directory.CreateDirectory(m_Dir);
        }

        public void Dispose()
        {
            Directory.Delete(m_Dir, true);
        }

        /// <summary>
        /// Depth of the groups along the text, with escaped braces and backslashes skipped; -1 where the
        /// root group closes before the end, else the depth at the end.
        /// </summary>
        private static int GroupsLeftOpen(string rtf)
        {
            int depth = 0;
            // Trailing whitespace is trimmed so that a final line break after the root's closing
            // brace does not count as text past the end.
            string text = rtf.TrimEnd();
            for (int i = 0; i < text.Length; i++)
            {
                // A backslash skips the character after it, so \{, \} and \\ never change the
                // depth.
                if (text[i] == '\\')
                    i++;
                else if (text[i] == '{')
                    depth++;
                else if (text[i] == '}' && --depth == 0 && i != text.Length - 1)
                    return -1;
            }
            return depth;
        }

        [Fact]
        public void SolveWritesOneCompleteReport()
        {
            Engine engine = new Engine();
            engine.Combos.AddRange(new[] { "1.2D + 1.6L", "0.9D + 1.6W" });
            engine.AddLoad(1, -100, -50, 20, 40);
            engine.Loads[1].ZWind = 100;            // top steel and a rectangular plan: fragments that close one group too many
            engine.Dim.ftgz = 10;
            // Non-ASCII letters and a stray brace in the designer field, plus a backslash and a
            // brace in the load description, show whether user text is escaped instead of being
            // read as RTF control text.
            engine.Job.DesignedBy = "J. \u00d8deg\u00e5rd {QA";
            engine.Loads[1].LoadDescription = "Pier \\A}";
            string project = Path.Combine(m_Dir, "proj");

            // Solve returns 1 on success and writes project + ".rtf".
            Assert.Equal(1, engine.Solve(project));

            string rtf = File.ReadAllText(project + ".rtf");
            // The raw bytes are read because ReadAllText would drop a byte order mark, and the
            // file has to begin with the RTF header itself.
            Assert.Equal("{\\rtf1", Encoding.ASCII.GetString(File.ReadAllBytes(project + ".rtf"), 0, 6));
            // 0 means the root group closes on the last character and no brace before it closes
            // the root early.
            Assert.Equal(0, GroupsLeftOpen(rtf));
            // The entries at these indexes of CD4SCN.scns, trimmed of their padding, must each
            // appear in the report.
            foreach (int heading in new[] { 266, 343, 346, 347 })
                Assert.Contains(CD4SCN.scns[heading].Trim(), rtf);
            Assert.Contains("FOOTING ID : F-1", rtf);
            Assert.Contains("DESIGNED BY : J. \\u216?deg\\u229?rd \\{QA\\par", rtf);
            Assert.Contains("Pier \\\\A\\}", rtf);
            // The data dimensions are in inches and are printed in feet to three decimals,
            // right-aligned in 12 characters. For example, 120 in prints as "10.000" after six
            // spaces.
            Assert.Contains("X Dimension = " + (engine.Data.dim.ftgx / 12).ToString("f3").PadLeft(12) + "  Ft", rtf);
            Assert.Contains("Z Dimension = " + (engine.Data.dim.ftgz / 12).ToString("f3").PadLeft(12) + "  Ft", rtf);
            Assert.Contains("SHEAR STRESSES (ONE WAY)", rtf);
            Assert.Contains("BOTTOM STEEL DESIGN", rtf);
            Assert.Contains("TOP STEEL DESIGN", rtf);
            Assert.Contains("HORIZONTAL KEY DESIGN", rtf);

            // Every pass of the design loop starts the report afresh
            new FTG4AM().ftg4am();
            new FTG4M().ftg4m();
            // The report is closed by hand because these stages ran outside Solve.
            engine.Data.m_CFnPrint.EndRTF();
            engine.Data.m_CFnPrint.fclose();
            rtf = File.ReadAllText(project + ".rtf");
            // A single footing ID line means the rerun replaced the earlier report instead of
            // adding to it.
            Assert.Single(Regex.Matches(rtf, "FOOTING ID"));
            Assert.Equal(0, GroupsLeftOpen(rtf));
        }

        [Fact]
        public void TopSteelRowsCloseTheirGroupsWhicheverSideNeedsNone()
        {
            int[] depth = new int[2];
            for (int side = 0; side < 2; side++)
            {
                Engine engine = new Engine();
                engine.Combos.AddRange(new[] { "1.2D + 1.6L", "0.9D + 1.6W" });
                engine.AddLoad(1, -100, -50, 20, 40);
                if (side == 0)
                    engine.Loads[1].ZWind = 100;    // top steel parallel to X only
                else
                    engine.Loads[1].XWind = 100;    // top steel parallel to Z only
                string project = Path.Combine(m_Dir, "top" + side);

                Assert.Equal(1, engine.Solve(project));

                string rtf = File.ReadAllText(project + ".rtf");
                // Cutting the text before "QUANTITIES" measures the depth after the top steel
                // rows, while the root group is still open.
                depth[side] = GroupsLeftOpen(rtf.Substring(0, rtf.IndexOf("QUANTITIES")));
            }
            // Two groups stay open at that point in both runs, so the rows for the side that needs
            // no top steel close every group they open.
            Assert.Equal(2, depth[0]);
            Assert.Equal(depth[0], depth[1]);
        }

        [Fact]
        public void AFixedDimensionLeavesTheOtherAtItsUserMinimum()
        {
            foreach (bool zFixed in new[] { true, false })
            {
                Engine engine = new Engine();
                engine.Dim.colx = engine.Dim.colz = 36;     // as wide as the 3 ft minimum footing
                if (zFixed)
                    engine.Dim.ftgz = 8;
                else
                    engine.Dim.ftgx = 8;
                engine.Combos.Add("1.4D");
                engine.AddLoad(1, -10);
                string project = Path.Combine(m_Dir, "fixed");

                Assert.Equal(1, engine.Solve(project));

                string rtf = File.ReadAllText(project + ".rtf");
                // With Z fixed the report carries the entry at index 351, and with X fixed the
                // entry at index 352. Neither case prints a column size line.
                Assert.Contains(CD4SCN.scns[zFixed ? 351 : 352], rtf);
                Assert.DoesNotContain("Column Size", rtf);
            }
        }

        [Fact]
        public void AFailingStageReturnsTheErrorWithItsMessage()
        {
            Engine engine = new Engine();
            for (int i = 0; i < 101; i++)           // one more combination than the engine's tables hold
                engine.Combos.Add("1.4D");
            engine.AddLoad(1, -100, 0, 0, 40);

            // Sizing fails on the oversized list of combinations, and each later stage is then
            // called directly on the same data.
            Assert.Equal(-1, engine.Size());
            ferunData data = engine.Data;
            Func<int>[] stages = { () => new FTG1M().ftg1m(), () => new FTG2M().ftg2m(), () => new FTG3AM().ftg3am(0, 1, 1), () => new FTG3M().ftg3m(),
                () => new FTG4AM().ftg4am(), () => new FTG4M().ftg4m() };
            foreach (Func<int> stage in stages)
            {
                // The message is cleared before each stage so that one left by an earlier stage
                // cannot satisfy the check.
                data.gMessageText = null;
                Assert.Equal(-1, stage());
                Assert.NotNull(data.gMessageText);
            }
            data.gMessageText = null;
            // Only FTG5M's message is checked, not its return value.
            new FTG5M().ftg5m();
            Assert.NotNull(data.gMessageText);
        }

        [Fact]
        public void UnbalancedFragmentsLeaveTheRootGroupOpenUntilTheEnd()
        {
            // NewInstance gives fresh shared data whose project path names the report, so the file
            // becomes frag.rtf in the test folder.
            ferunData.NewInstance.gProjectPath = Path.Combine(m_Dir, "frag");
            CFnPrint print = new CFnPrint();
            print.WriteRTF();
            // The first fragment carries three stray closing braces along with an escaped brace
            // pair and a backslash. The second fragment opens two groups and closes none.
            print.fnprint("\\par }}} \\{literal\\} \\\\");
            print.fnprint("{\\b still {open");
            print.EndRTF();
            print.fclose();

            string rtf = File.ReadAllText(Path.Combine(m_Dir, "frag.rtf"));
            // If the stray braces had reached the file, the root group would close early and this
            // would return -1.
            Assert.Equal(0, GroupsLeftOpen(rtf));
            Assert.Contains("\\{literal\\} \\\\", rtf);
            // EndRTF closes the two groups the second fragment left open and then the root, which
            // gives the three closing braces at the end.
            Assert.EndsWith("still {open\r\n}}}", rtf);
        }
    }
}
