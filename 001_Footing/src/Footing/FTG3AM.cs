/*
 * Sizes a footing in plan and checks soil bearing for each flagged load combination and column,
 * reading and writing the shared ferunData state throughout. ftg3am first handles the back mode,
 * which sets the message text in w and may call goto355 once. It then raises dim.ftgx and dim.ftgz
 * to minimums taken from e8/e9 and from the depth ratios, recording which column and combination
 * governed. Next it loops over combinations and columns, computing the total vertical load, its
 * offsets q2/q3 and four corner pressures, and hands goto355 a flag of 0 when a limit is exceeded
 * and 1 otherwise. Whenever a pass over the combinations ends with a different size or depth, the
 * pass restarts from the first combination.
 */
using System;
using System.Windows.Forms;

namespace Footing
{
    /// <summary>
    /// Keeps no state of its own besides the two references set in the constructor, so repeated
    /// ftg3am calls work on whatever ferunData holds at the time.
    /// </summary>
    public class FTG3AM
    {
        /// <summary>
        /// Shared data object holding inputs (loads, dimensions, defaults) and outputs (sizes,
        /// pressures, governing column, message text w).
        /// </summary>
        ferunData m_ferunData;
        /// <summary>
        /// Called with a flag and the counter b by reference; its return value drives the retry
        /// loops below, and -1 from it aborts the run.
        /// </summary>
        GOTO355 m_GOTO355;
        public FTG3AM()
        {
            // Any exception from ferunData.Instance or the GOTO355 constructor reaches the caller
            // unchanged, so no half-built FTG3AM is returned.
            try
            {
                m_ferunData = ferunData.Instance;
                m_GOTO355 = new GOTO355();
            }
            catch (Exception )
            {
                throw;
            }
        }
        /// <summary>
        /// Returns the last flag from goto355, or -1 on an abort or an exception. The incoming g
        /// and h are used only by the back and minimum-size steps, for the goto355 calls and the
        /// governing records (stored as g + 1, so combinations are one-based there). After that
        /// both are reused as loop counters, and their passed values are lost.
        /// </summary>
        public int ftg3am(int back, int g, int h)
        {
            int flag, b, c;
            double x1, y1, q4, q5, q6, prevx, prevz, prevdepth;
            // Only indices 1 to 4 are used, one per footing corner; index 0 stays zero.
            double[] stress = new double[5];

            int i, j, k, l, m, n, o, p, q, r, s, t, u, v, w, x;
            int result;
            try
            {
                flag = 0;

                b = 0;

                // Clears the results of any earlier call so a failed or partial run does not leave
                // old load and offset values behind.
                m_ferunData.s1 = m_ferunData.q1 = m_ferunData.q2 = m_ferunData.q3 = m_ferunData.l = 0.0;

                stress[1] = stress[2] = stress[3] = stress[4] = m_ferunData.aaa = 0.0;

                // Any nonzero back, including a negative one, enters this block. Afterwards back
                // is left as 1 or 2 for positive inputs, and the sizing below skips its minimum
                // checks when back is 2.
                if (Convert.ToBoolean(back))
                {
                    if (back == 2 || back == 4)
                    {
                        if (back == 2)
                            m_ferunData.w = "Biaxial Negative Pressure (Ult)";
                        else
                            m_ferunData.w = "Net Uplift (Ult)";
                        if (!Convert.ToBoolean(m_ferunData.chkftg))
                        {
                            // The code 3 call runs only when the footing is being designed (chkftg
                            // zero). Its -1 result ends the whole method at once.
                            if (m_GOTO355.goto355(3, ref b, g, h) == -1)
                            {
                                return -1;
                            }
                        }

                    }
                    // Worked case: back = 4 gives w = "Net Uplift (Ult) and " followed by
                    // scns[306]. An empty w gets nothing appended.
                    if (string.Compare(m_ferunData.w, "", true) != 0)
                    {
                        m_ferunData.w = m_ferunData.w + " and ";
                        m_ferunData.w = m_ferunData.w + CD4SCN.scns[306];
                    }

                    // In check mode the result of one goto355(0) call is the method's result; no
                    // sizing or bearing loop runs.
                    if (Convert.ToBoolean(m_ferunData.chkftg))
                    {
                        return m_GOTO355.goto355(0, ref b, g, h);
                    }

                    if (back == 3)
                    {
                        // Mode 3 overwrites any text appended above with scns[306] alone, then
                        // takes the same path as mode 2.
                        m_ferunData.w = CD4SCN.scns[306];
                        if (m_GOTO355.goto355(3, ref b, g, h) == -1)
                        {
                            return -1;
                        }
                        back = 2;
                    }

                    // Collapses modes 2, 3 and 4 to 2 so the sizing branches below only need to
                    // test back != 2.
                    if (back > 1)
                        back = 2;
                }

                // Minimum sizes are enforced only in design mode; in check mode the given
                // dimensions are checked as they stand.
                if (!Convert.ToBoolean(m_ferunData.chkftg))
                {

                    // Equal entries in dim1 mark the footing square. sqftg is only set here, never
                    // cleared, so a value left from earlier state also selects the square branch.
                    if (m_ferunData.dim1.ftgx == m_ferunData.dim1.ftgz)
                        m_ferunData.sqftg = 1;
                    if (m_ferunData.sqftg != 0)
                    {
                        // A square footing must satisfy both eccentricity minimums, so both take
                        // the larger. Example: e8 = 3, e9 = 4 gives e8 = e9 = 4 and a side of 8.
                        m_ferunData.e8 = m_ferunData.e9 = Math.Max(m_ferunData.e8, m_ferunData.e9);
                        if (back != 2)
                        {
                            // The side is reset to twice the eccentricity before the ratio checks,
                            // so a square footing never keeps a larger size from before this call.
                            m_ferunData.dim.ftgx = m_ferunData.dim.ftgz = m_ferunData.e8 * 2;

                            // Check for the minimum dimension - X Dimension
                            if (m_ferunData.dim.ftgx < m_ferunData.ftgdepth * m_ferunData.dflts.minratx)
                            {
                                // Records the load id of column h and the one-based combination as
                                // governing the X size.
                                m_ferunData.GoverningColumn[0] = m_ferunData.lds.LoadId[h];
                                m_ferunData.GoverningCombo[0] = g + 1;
                                m_ferunData.dim.ftgx = m_ferunData.ftgdepth * m_ferunData.dflts.minratx;

                                // Clears entries 1 to 5 of both shear arrays because the size they
                                // were computed for has changed; entry 0 is left alone.
                                for (i = 1; i <= 5; i++)
                                {
                                    m_ferunData.shrstr2[i] = 0;
                                }
                                for (j = 1; j <= 5; j++)
                                {
                                    m_ferunData.shrstr1[j] = 0;
                                }
                            }

                            // Check for the minimum dimension - Z Dimension
                            if (m_ferunData.dim.ftgz < m_ferunData.ftgdepth * m_ferunData.dflts.minratz)
                            {
                                m_ferunData.GoverningColumn[1] = m_ferunData.lds.LoadId[h];
                                m_ferunData.GoverningCombo[1] = g + 1;
                                m_ferunData.dim.ftgz = m_ferunData.ftgdepth * m_ferunData.dflts.minratz;
                                for (k = 1; k <= 5; k++)
                                {
                                    m_ferunData.shrstr2[k] = 0;
                                }
                                for (l = 1; l <= 5; l++)
                                {
                                    m_ferunData.shrstr1[l] = 0;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Rectangular footing: X must be at least 2·e9 and Z at least 2·e8, so
                        // each eccentricity governs the other direction's size.
                        if (back != 2)
                        {
                            // min dim
                            if (m_ferunData.dim.ftgx < m_ferunData.e9 * 2)
                            {
                                m_ferunData.dim.ftgx = m_ferunData.e9 * 2;
                                m_ferunData.GoverningColumn[0] = m_ferunData.lds.LoadId[h];
                                m_ferunData.GoverningCombo[0] = g + 1;
                                for (m = 1; m <= 5; m++)
                                {
                                    m_ferunData.shrstr2[m] = 0;
                                }
                                for (n = 1; n <= 5; n++)
                                {
                                    m_ferunData.shrstr1[n] = 0;
                                }
                            }
                            // min dim
                            if (m_ferunData.dim.ftgz < m_ferunData.e8 * 2)
                            {
                                m_ferunData.dim.ftgz = m_ferunData.e8 * 2;
                                m_ferunData.GoverningColumn[1] = m_ferunData.lds.LoadId[h];
                                m_ferunData.GoverningCombo[1] = g + 1;
                                for (o = 1; o <= 5; o++)
                                {
                                    m_ferunData.shrstr2[o] = 0;
                                }
                                for (p = 1; p <= 5; p++)
                                {
                                    m_ferunData.shrstr1[p] = 0;
                                }
                            }
                            // dim1.ftgx nonzero with dim1.ftgz zero sets c6 = 1 and caps X at
                            // xmax, so X can end below 2·e9. Only Z then gets the depth-ratio
                            // minimum.
                            if (Convert.ToBoolean(m_ferunData.dim1.ftgx) && !Convert.ToBoolean(m_ferunData.dim1.ftgz))
                            {

                                m_ferunData.c6 = 1;
                                m_ferunData.dim.ftgx = Math.Min(m_ferunData.dim.ftgx, m_ferunData.dflts.xmax);

                                // Check for the minimum dimension - Z Dimension
                                if (m_ferunData.dim.ftgz < m_ferunData.ftgdepth * m_ferunData.dflts.minratz)
                                {
                                    m_ferunData.dim.ftgz = m_ferunData.ftgdepth * m_ferunData.dflts.minratz;
                                    m_ferunData.GoverningColumn[1] = m_ferunData.lds.LoadId[h];
                                    m_ferunData.GoverningCombo[1] = g + 1;
                                    for (q = 1; q <= 5; q++)
                                    {
                                        m_ferunData.shrstr2[q] = 0;
                                    }
                                    for (r = 1; r <= 5; r++)
                                    {
                                        m_ferunData.shrstr1[r] = 0;
                                    }
                                }

                            }
                            else if (Convert.ToBoolean(m_ferunData.dim1.ftgz) && !Convert.ToBoolean(m_ferunData.dim1.ftgx))
                            {
                                m_ferunData.c6 = 2;
                                m_ferunData.dim.ftgz = Math.Min(m_ferunData.dim.ftgz, m_ferunData.dflts.zmax);

                                // Check for the minimum dimension - X Dimension
                                if (m_ferunData.dim.ftgx < m_ferunData.ftgdepth * m_ferunData.dflts.minratx)
                                {
                                    m_ferunData.dim.ftgx = m_ferunData.ftgdepth * m_ferunData.dflts.minratx;
                                    m_ferunData.GoverningColumn[0] = m_ferunData.lds.LoadId[h];
                                    m_ferunData.GoverningCombo[0] = g + 1;
                                    for (s = 1; s <= 5; s++)
                                    {
                                        m_ferunData.shrstr2[s] = 0;
                                    }
                                    for (t = 1; t <= 5; t++)
                                    {
                                        m_ferunData.shrstr1[t] = 0;
                                    }
                                }
                            }
                            else
                            {
                                // Check for the minimum dimension - X Dimension
                                if (m_ferunData.dim.ftgx < m_ferunData.ftgdepth * m_ferunData.dflts.minratx)
                                {
                                    m_ferunData.dim.ftgx = m_ferunData.ftgdepth * m_ferunData.dflts.minratx;
                                    m_ferunData.GoverningColumn[0] = m_ferunData.lds.LoadId[h];
                                    m_ferunData.GoverningCombo[0] = g + 1;
                                    for (u = 1; u <= 5; u++)
                                    {
                                        m_ferunData.shrstr2[u] = 0;
                                    }
                                    for (v = 1; v <= 5; v++)
                                    {
                                        m_ferunData.shrstr1[v] = 0;
                                    }
                                }


                                // Check for the minimum dimension - Z Dimension
                                if (m_ferunData.dim.ftgz < m_ferunData.ftgdepth * m_ferunData.dflts.minratz)
                                {
                                    m_ferunData.dim.ftgz = m_ferunData.ftgdepth * m_ferunData.dflts.minratz;
                                    m_ferunData.GoverningColumn[1] = m_ferunData.lds.LoadId[h];
                                    m_ferunData.GoverningCombo[1] = g + 1;
                                    for (w = 1; w <= 5; w++)
                                    {
                                        m_ferunData.shrstr2[w] = 0;
                                    }
                                    for (x = 1; x <= 5; x++)
                                    {
                                        m_ferunData.shrstr1[x] = 0;
                                    }
                                }
                            }
                        }
                    }
                }
                flag = 0;
                // The loop also stops as soon as any goto355 call returns -1; that -1 becomes the
                // result.
                for (g = 0; g < m_ferunData.gNumLoadCombos && flag != -1; g++)
                {
                    // Snapshot of the size at the start of this combination, compared after all
                    // columns to decide whether to restart.
                    prevx = m_ferunData.dim.ftgx;
                    prevz = m_ferunData.dim.ftgz;
                    prevdepth = m_ferunData.ftgdepth;

                    // Columns are numbered from 1 to MaxNumColumns inclusive, and only pairs with
                    // a nonzero gmax entry are checked.
                    for (h = 1; h <= m_ferunData.MaxNumColumns && flag != -1; h++)
                    {
                        if (Convert.ToBoolean(m_ferunData.gmax[g, h]))
                        {
                            // b is reset for each combination and column pair, then shared by
                            // reference with every goto355 call for that pair.
                            b = 0;
                            do
                            {
                                // Area and footing weight are recomputed on each retry, since dim
                                // and ftgdepth can differ between attempts.
                                m_ferunData.ftgarea = m_ferunData.dim.ftgx * m_ferunData.dim.ftgz;
                                m_ferunData.d8 = m_ferunData.ftgarea * m_ferunData.dflts.wt_den * m_ferunData.ftgdepth;
                                {
                                    // x1 and y1 split each side at the column offset. Example:
                                    // ftgx = 10, colofx = 1 gives x1 = 6 and ftgx - x1 = 4.
                                    x1 = m_ferunData.dim.ftgx / 2 + m_ferunData.dim.colofx;
                                    y1 = m_ferunData.dim.ftgz / 2 + m_ferunData.dim.colofz;
                                    // f is fixed at 1 here, so the f factors below leave values
                                    // unchanged.
                                    m_ferunData.f = 1;
                                    // Depth of soil above the footing, clamped at zero so a
                                    // footing deeper than totdepth adds no soil weight. q5 is that
                                    // soil's weight over the whole area.
                                    q4 = m_ferunData.totdepth - m_ferunData.ftgdepth;
                                    q4 = Math.Max(q4, 0.0);
                                    q5 = m_ferunData.f * q4 * m_ferunData.dflts.sl_den * m_ferunData.ftgarea;
                                    // Soil pressure at totdepth. It is added to both allowable
                                    // bearing values below, so pressures including footing and
                                    // soil weight are compared against a raised limit.
                                    q6 = m_ferunData.f * m_ferunData.totdepth * m_ferunData.dflts.sl_den;
                                    // Combines the four ftgld values, each weighted by the side
                                    // lengths next to the point (x1, y1), into one load term that
                                    // is added to the total.
                                    m_ferunData.s1 = (m_ferunData.lds.ftgld[1] * (m_ferunData.dim.ftgz - y1) + m_ferunData.lds.ftgld[2] * y1) * (m_ferunData.dim.ftgx - x1) +
                                                     (m_ferunData.lds.ftgld[3] * y1 + m_ferunData.lds.ftgld[4] * (m_ferunData.dim.ftgz - y1)) * x1;

                                    m_ferunData.q1 = m_ferunData.w_[g, h] + m_ferunData.f * (m_ferunData.d8 + m_ferunData.s1) + q5;

                                    // Keeps q1 from being zero, because q2 and q3 divide by it. A
                                    // near-zero total becomes 0.1.
                                    if (Math.Abs(m_ferunData.q1) < 0.0001)
                                    {
                                        m_ferunData.q1 = 0.1;
                                    }

                                    // Offset of the resultant along Z: the moments of the column
                                    // load, footing weight, soil and ftgld terms, divided by q1
                                    // and shifted by colofz. q3 is the same along X using y_ and
                                    // colofx.
                                    m_ferunData.q2 = ((m_ferunData.x_[g, h]) * m_ferunData.w_[g, h] - m_ferunData.f * m_ferunData.d8 * m_ferunData.dim.colofz - q5 * m_ferunData.dim.colofz +
                                                     ((m_ferunData.lds.ftgld[1] * (m_ferunData.dim.ftgx - x1) + m_ferunData.lds.ftgld[4] * x1) * (m_ferunData.dim.ftgz - y1) * (m_ferunData.dim.ftgz - y1) -
                                                     (m_ferunData.lds.ftgld[2] * (m_ferunData.dim.ftgx - x1) + m_ferunData.lds.ftgld[3] * x1) * y1 * y1) / 2 * m_ferunData.f) / m_ferunData.q1 + m_ferunData.dim.colofz;

                                    m_ferunData.q3 = ((m_ferunData.y_[g, h]) * m_ferunData.w_[g, h] - m_ferunData.f * m_ferunData.d8 * m_ferunData.dim.colofx - q5 * m_ferunData.dim.colofx +
                                                    ((m_ferunData.lds.ftgld[1] * (m_ferunData.dim.ftgz - y1) + m_ferunData.lds.ftgld[2] * y1) * (m_ferunData.dim.ftgx - x1) * (m_ferunData.dim.ftgx - x1) -
                                                    (m_ferunData.lds.ftgld[4] * (m_ferunData.dim.ftgz - y1) + m_ferunData.lds.ftgld[3] * y1) * x1 * x1) / 2 * m_ferunData.f) / m_ferunData.q1 + m_ferunData.dim.colofx;

                                    // Linear corner pressures P/A·(1 ± 6·q2/ftgz ± 6·q3/ftgx), one
                                    // sign pair per corner. Example: P/A = 2, 6·q2/ftgz = 0.3,
                                    // 6·q3/ftgx = 0.9 gives corner pressures of 4.4, 3.2, -0.4 and
                                    // 0.8.
                                    stress[1] = m_ferunData.q1 / m_ferunData.ftgarea * (1 + m_ferunData.q2 * 6 / m_ferunData.dim.ftgz + m_ferunData.q3 * 6 / m_ferunData.dim.ftgx);
                                    stress[2] = m_ferunData.q1 / m_ferunData.ftgarea * (1 - m_ferunData.q2 * 6 / m_ferunData.dim.ftgz + m_ferunData.q3 * 6 / m_ferunData.dim.ftgx);
                                    stress[3] = m_ferunData.q1 / m_ferunData.ftgarea * (1 - m_ferunData.q2 * 6 / m_ferunData.dim.ftgz - m_ferunData.q3 * 6 / m_ferunData.dim.ftgx);
                                    stress[4] = m_ferunData.q1 / m_ferunData.ftgarea * (1 + m_ferunData.q2 * 6 / m_ferunData.dim.ftgz - m_ferunData.q3 * 6 / m_ferunData.dim.ftgx);

                                    if (Math.Abs(m_ferunData.q2) > 0.0001 || Math.Abs(m_ferunData.q3) > 0.0001)
                                    {
                                        if (stress[1] < 0 || stress[2] < 0 || stress[3] < 0 || stress[4] < 0)
                                        {
                                            // One-way offset along X with a negative corner: only
                                            // part of the base is in contact, and the pressure is
                                            // taken as triangular.
                                            if (Math.Abs(m_ferunData.q2) < 0.0001)
                                            {
                                                if (m_ferunData.q3 >= 0)
                                                {
                                                    // An offset of half the length or more means the
                                                    // resultant lies at or beyond the edge, so the case
                                                    // fails outright. It also keeps the denominator 3 -
                                                    // 6e/L away from zero.
                                                    if ((m_ferunData.q3 / m_ferunData.dim.ftgx) >= (0.5))
                                                        flag = 0;
                                                    else if (Math.Abs((m_ferunData.q1 / m_ferunData.ftgarea) * (4 / (3 - 6 * m_ferunData.q3 / m_ferunData.dim.ftgx))) > (m_ferunData.dim.sbm + q6))
                                                    {
                                                        flag = 0;
                                                        m_ferunData.w = CD4SCN.scns[302];
                                                    }
                                                    else flag = 1;
                                                    // goto355 is called again while it returns 0 or 3;
                                                    // any other value leaves this loop.
                                                    do
                                                    {
                                                        flag = m_GOTO355.goto355(flag, ref b, g, h);
                                                    }
                                                    while (!Convert.ToBoolean(flag) || flag == 3);
                                                    // In a do-while, continue jumps to the condition at
                                                    // the bottom, so the pressures are recomputed unless
                                                    // the flag is 2 or -1.
                                                    continue;
                                                }
                                                else
                                                {
                                                    // Negative X offset: the same test with the sign
                                                    // reversed, so the edge limit is -0.5 and the
                                                    // denominator is 3 + 6e/L.
                                                    if ((m_ferunData.q3 / m_ferunData.dim.ftgx) <= (-0.5))
                                                        flag = 0;
                                                    else if (Math.Abs((m_ferunData.q1 / m_ferunData.ftgarea) * (4 / (3 + 6 * m_ferunData.q3 / m_ferunData.dim.ftgx))) > (m_ferunData.dim.sbm + q6))
                                                    {
                                                        flag = 0;
                                                        m_ferunData.w = CD4SCN.scns[302];
                                                    }
                                                    else flag = 1;
                                                    do
                                                    {
                                                        flag = m_GOTO355.goto355(flag, ref b, g, h);
                                                    }
                                                    while (!Convert.ToBoolean(flag) || flag == 3);
                                                    continue;
                                                }
                                            }
                                            else if (Math.Abs(m_ferunData.q3) < 0.0001)
                                            {
                                                // One-way offset along Z, handled like X above but
                                                // using q2 and ftgz, with the negative case tested
                                                // first.
                                                if (m_ferunData.q2 < 0)
                                                {
                                                    if ((m_ferunData.q2 / m_ferunData.dim.ftgz) <= (-0.5))
                                                        flag = 0;
                                                    else if (Math.Abs((m_ferunData.q1 / m_ferunData.ftgarea) * (4 / (3 + 6 * m_ferunData.q2 / m_ferunData.dim.ftgz))) > (m_ferunData.dim.sbm + q6))
                                                    {
                                                        flag = 0;
                                                        m_ferunData.w = CD4SCN.scns[302];
                                                    }
                                                    else flag = 1;
                                                    do
                                                    {
                                                        flag = m_GOTO355.goto355(flag, ref b, g, h);
                                                    }
                                                    while (!Convert.ToBoolean(flag) || flag == 3);
                                                    continue;
                                                }
                                                else
                                                {
                                                    if ((m_ferunData.q2 / m_ferunData.dim.ftgz) >= (0.5))
                                                        flag = 0;
                                                    else if (Math.Abs((m_ferunData.q1 / m_ferunData.ftgarea) * (4 / (3 - 6 * m_ferunData.q2 / m_ferunData.dim.ftgz))) > (m_ferunData.dim.sbm + q6))
                                                    {
                                                        flag = 0;
                                                        m_ferunData.w = CD4SCN.scns[302];
                                                    }
                                                    else flag = 1;
                                                    do
                                                    {
                                                        flag = m_GOTO355.goto355(flag, ref b, g, h);
                                                    }
                                                    while (!Convert.ToBoolean(flag) || flag == 3);
                                                    continue;
                                                }
                                            }
                                            else
                                            {
                                                // Offsets in both directions with a negative corner
                                                // always fail, without a partial-contact check. w is
                                                // replaced only in check mode.
                                                flag = 0;
                                                if (Convert.ToBoolean(m_ferunData.chkftg)) m_ferunData.w = "Biaxial Negative Pressure";
                                                do
                                                {
                                                    flag = m_GOTO355.goto355(flag, ref b, g, h);
                                                }
                                                while (!Convert.ToBoolean(flag) || flag == 3);
                                                continue;
                                            }
                                        }
                                    }
                                    // The footing fails when the average corner pressure exceeds
                                    // sba + q6, any corner exceeds sbm + q6, or any corner is
                                    // negative.
                                    if ((stress[1] + stress[2] + stress[3] + stress[4]) / 4 > (m_ferunData.dim.sba + q6) ||
                                        stress[1] > m_ferunData.dim.sbm + q6 ||
                                        stress[2] > m_ferunData.dim.sbm + q6 ||
                                        stress[3] > m_ferunData.dim.sbm + q6 ||
                                        stress[4] > m_ferunData.dim.sbm + q6 ||
                                        stress[1] < 0 || stress[2] < 0 || stress[3] < 0 || stress[4] < 0)
                                    {
                                        flag = 0;
                                        // The message names negative pressure ahead of overstress
                                        // when both happen.
                                        if (stress[1] < 0 || stress[2] < 0 || stress[3] < 0 || stress[4] < 0)
                                        {
                                            m_ferunData.w = "Negative Corner Pressure";
                                        }
                                        else
                                        {
                                            m_ferunData.w = CD4SCN.scns[302];
                                        }

                                        do
                                        {
                                            flag = m_GOTO355.goto355(flag, ref b, g, h);
                                        }
                                        while (!Convert.ToBoolean(flag) || flag == 3);
                                    }
                                    else
                                    {
                                        // All limits met: flag 1 is passed to goto355, and the
                                        // outer loop keeps recomputing until goto355 returns 2 or
                                        // -1.
                                        flag = 1;
                                        do
                                        {
                                            flag = m_GOTO355.goto355(flag, ref b, g, h);
                                        }
                                        while (!Convert.ToBoolean(flag) || flag == 3);
                                    }
                                }
                            }
                            while (flag != 2 && flag != -1);
                        }
                    }

                    // c marks that this combination changed the size or depth, so combinations
                    // already accepted must be checked again.
                    c = 0;

                    // A change larger than 0.0001 in X, Z or depth triggers the restart. This
                    // tolerance stops tiny floating-point differences from looping forever.
                    if (flag != -1 && Math.Abs(m_ferunData.dim.ftgx - prevx) > 0.0001 || Math.Abs(m_ferunData.dim.ftgz - prevz) > 0.0001 || Math.Abs(prevdepth - m_ferunData.ftgdepth) > 0.0001)
                        c = 1;

                    prevx = m_ferunData.dim.ftgx;
                    prevz = m_ferunData.dim.ftgz;
                    prevdepth = m_ferunData.ftgdepth;

                    if (Convert.ToBoolean(c))
                    {
                        // Setting g to -1 makes the loop's g++ start again at combination 0. h is
                        // reset by the inner for anyway.
                        g = -1;
                        h = 0;
                    }
                }
                // Ends as the last flag seen; a normal finish returns the value that ended the
                // final pair's loop, and -1 marks an abort.
                result = flag;
            }
            catch (Exception ex)
            {
                // Exceptions are not passed on; callers must check for -1 and read gMessageText.
                m_ferunData.gMessageText = ex.Message;
                return -1;
            }

            return result;
        }
    }
}
