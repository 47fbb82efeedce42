using System;

namespace Footing
{
    /// <summary>
    /// Checks the footing thickness for one-way and two-way shear (ACI 318-08 11.11) and designs the
    /// column bearing dowels (ACI 10.14 and 15.8). In design mode it deepens the footing until shear passes.
    /// </summary>
    public class FTG3M
    {
        private ferunData m_ferunData;
        private FTG4AM m_FTG4AM;            // its FN9 and FN8 give the soil pressure picture

        /// <summary>
        /// Each shear area is cut into this many strips along its length. Each strip is exact
        /// across, so more strips only refine the sum along the length.
        /// </summary>
        private const int STRIPS = 200;     // strips of the numeric integration across a shear area
        /// <summary>
        /// The square root of fc is capped at this value before it enters the allowable shear
        /// stresses.
        /// </summary>
        private const double SQR_FC_LIMIT = 100.0;
        /// <summary>
        /// Shear factor used when the concrete unit weight is at or below the threshold tested in
        /// ftg3m.
        /// </summary>
        private const double WT_SC = 0.75;

        // the pressure picture of the case in hand
        private double m_A, m_fcenx, m_fcenz;
        /// <summary>
        /// FN9 and Pressure depend on this corner order. Swapping two of them mirrors the pressure
        /// plane.
        /// </summary>
        private double m_q1, m_q2, m_R3, m_Fn9;  // corner pressures at (0, 0), (ftgx, 0), (0, ftgz) and (ftgx, ftgz)
        /// <summary>
        /// Slots 1..4 hold the per-area weight of each quadrant about the column centre: 1 is x
        /// &gt; fcenx and z &gt; fcenz, 2 is x &gt; fcenx and z &lt; fcenz, 3 is both below, 4 is x
        /// below and z above. Slot 0 is unused.
        /// </summary>
        private double[] m_Fn = new double[5];

        public FTG3M()
        {
            try
            {
                m_ferunData = ferunData.Instance;
                m_FTG4AM = new FTG4AM();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sets shrstr1[1..4], shrstr2[1..4], maxall1, maxall2 and dowels
        /// </summary>
        /// <returns> 1 : done, -1 : shear fails (check mode), the thickness passes the maximum dimensions, or an error</returns>
        public int ftg3m()
        {
            try
            {
                // Concrete unit weight at or below the threshold takes the reduced factor 0.75.
                // Above it the factor is 1.0.
                double lambda = m_ferunData.dflts.wt_den > 0.06655092592592593 ? 1.0 : WT_SC;
                // For fc 4000 the root is 63.2. For fc 12000 the root is 109.5, which is capped to
                // 100.
                double bfc = Math.Min(Math.Sqrt(m_ferunData.dflts.fc), SQR_FC_LIMIT);
                // Index 0 of either dimension is unused. Sides run 1..4, as in the oneway and
                // twoway arrays.
                int[,] govColumn = new int[3, 5];   // [1, side] one way, [2, side] two way
                // Stores i + 1, so 0 still means that no positive stress was found on that side.
                int[,] govCombo = new int[3, 5];
                // Pu is never reset in the loop. It keeps the largest u_ over every flagged
                // combination and column, including those SetPressure rejects, and it sizes the
                // dowels.
                double Pu = 0.0;

                // Each pass checks the current ftgdepth. Design mode adds depthinc and repeats
                // until no stress ratio exceeds 1.
                while (true)
                {
                    // The effective depth in each direction; their average d sets the perimeter
                    // offset and the two-way stresses.
                    double dx = m_ferunData.ftgdepth - m_ferunData.dim.bofstlx;
                    double dz = m_ferunData.ftgdepth - m_ferunData.dim.bofstlz;
                    double d = (dx + dz) / 2.0;
                    double ftgx = m_ferunData.dim.ftgx;
                    double ftgz = m_ferunData.dim.ftgz;
                    double dpth = Math.Max(m_ferunData.totdepth - m_ferunData.ftgdepth, 0.0);

                    // SetPressure and FN9 read ftgarea from the shared data, so it must be
                    // refreshed before any pressure is set.
                    m_ferunData.ftgarea = ftgx * ftgz;
                    m_fcenx = ftgx / 2 + m_ferunData.dim.colofx;
                    m_fcenz = ftgz / 2 + m_ferunData.dim.colofz;

                    /* column footprint on the footing and the critical perimeter at d/2 from it */
                    double xcor1j = Math.Max(m_fcenx - m_ferunData.d5 / 2, 0.0);
                    double xcor2j = Math.Min(m_fcenx + m_ferunData.d5 / 2, ftgx);
                    double zcor1j = Math.Max(m_fcenz - m_ferunData.d6 / 2, 0.0);
                    double zcor2j = Math.Min(m_fcenz + m_ferunData.d6 / 2, ftgz);
                    // Perimeter sides sit d/2 outside the clipped column faces and are clipped
                    // again to the footing, so an edge column gets a perimeter that stops at the
                    // edge.
                    double px1 = Math.Max(xcor1j - d / 2, 0.0);
                    double px2 = Math.Min(xcor2j + d / 2, ftgx);
                    double pz1 = Math.Max(zcor1j - d / 2, 0.0);
                    double pz2 = Math.Min(zcor2j + d / 2, ftgz);

                    for (int k = 1; k <= 4; k++)
                    {
                        // Only the depth changes between passes, so the per-area weights are
                        // recomputed on every pass.
                        m_Fn[k] = m_ferunData.dflts.wt_den * m_ferunData.ftgdepth + m_ferunData.lds.ftgld[k] + dpth * m_ferunData.dflts.sl_den;
                        // Stresses restart at zero each pass. A side whose net force is never
                        // positive stays at zero.
                        m_ferunData.shrstr1[k] = m_ferunData.shrstr2[k] = 0;
                    }

                    for (int i = 0; i < m_ferunData.gNumLoadCombos; i++)
                    {
                        for (int j = 1; j <= m_ferunData.MaxNumColumns; j++)
                        {
                            if (!Convert.ToBoolean(m_ferunData.gmax[i, j]))
                                continue;
                            Pu = Math.Max(Pu, m_ferunData.u_[i, j]);
                            // Combinations whose resultant is off the footing, or that have a
                            // negative corner, are left out of the shear check but still count
                            // toward Pu.
                            if (!SetPressure(i, j, dpth))
                                continue;

                            /* one way: the area beyond a section at d from each column face (1 = -X, 2 = +Z, 3 = +X, 4 = -Z) */
                            double[] oneway = new double[5];
                            // A section that falls off the footing leaves that side at zero. The
                            // force is spread over the full footing width: 12000 over ftgz 60 and
                            // dx 10 gives 20.
                            if (xcor1j - dx > 0)
                                oneway[1] = NetForce(true, 0, xcor1j - dx, 0, ftgz, 0, ftgz) / (ftgz * dx);
                            if (zcor2j + dz < ftgz)
                                oneway[2] = NetForce(false, zcor2j + dz, ftgz, 0, ftgx, 0, ftgx) / (ftgx * dz);
                            if (xcor2j + dx < ftgx)
                                oneway[3] = NetForce(true, xcor2j + dx, ftgx, 0, ftgz, 0, ftgz) / (ftgz * dx);
                            if (zcor1j - dz > 0)
                                oneway[4] = NetForce(false, 0, zcor1j - dz, 0, ftgx, 0, ftgx) / (ftgx * dz);

                            /* two way: the area beyond each side of the critical perimeter, out to the footing's edge and corners */
                            double[] twoway = new double[5];
                            // Each area runs from the whole footing edge down to one perimeter
                            // side, so the four areas tile the footing outside the perimeter and
                            // split the corners on the diagonals. Each stress is divided by that
                            // side's length times d.
                            if (px1 > 0)
                                twoway[1] = NetForce(true, 0, px1, 0, ftgz, pz1, pz2) / ((pz2 - pz1) * d);
                            if (pz2 < ftgz)
                                twoway[2] = NetForce(false, pz2, ftgz, px1, px2, 0, ftgx) / ((px2 - px1) * d);
                            if (px2 < ftgx)
                                twoway[3] = NetForce(true, px2, ftgx, pz1, pz2, 0, ftgz) / ((pz2 - pz1) * d);
                            if (pz1 > 0)
                                twoway[4] = NetForce(false, 0, pz1, 0, ftgx, px1, px2) / ((px2 - px1) * d);

                            // Keeps the largest stress per side over all combinations and columns,
                            // together with the column and combination that produced it.
                            for (int k = 1; k <= 4; k++)
                            {
                                if (oneway[k] > m_ferunData.shrstr1[k])
                                {
                                    m_ferunData.shrstr1[k] = oneway[k];
                                    govColumn[1, k] = m_ferunData.lds.LoadId[j];
                                    govCombo[1, k] = i + 1;
                                }
                                if (twoway[k] > m_ferunData.shrstr2[k])
                                {
                                    m_ferunData.shrstr2[k] = twoway[k];
                                    govColumn[2, k] = m_ferunData.lds.LoadId[j];
                                    govCombo[2, k] = i + 1;
                                }
                            }
                        }
                    }

                    /* allowable shear stresses, ACI 11.11.2.1 and 11.11.3 */
                    double colx = xcor2j - xcor1j;
                    double colz = zcor2j - zcor1j;
                    // beta uses the column as clipped to the footing. A 12 by 24 column gives beta
                    // 2, and 2 + 4/2 = 4.
                    double beta = Math.Max(colx, colz) / Math.Min(colx, colz);
                    double b0 = 2.0 * ((px2 - px1) + (pz2 - pz1));
                    m_ferunData.maxall1 = 0.75 * 2.0 * lambda * bfc;
                    // With fc 4000 and lambda 1, maxall1 is 94.9. For a 12 by 12 interior column
                    // with d 10, b0 is 88 and the terms are 4, 6 and 6.55, so maxall2 = 0.75 *
                    // 63.2 * 4 = 189.7.
                    m_ferunData.maxall2 = 0.75 * lambda * bfc * Math.Min(4.0, Math.Min(2.0 + 4.0 / beta, 40.0 * d / b0 + 2.0));

                    /* the stress that exceeds its allowable the most */
                    int failWay = 0, failSide = 0;
                    // Starting at 1.0 lets a ratio of exactly 1 pass. The largest ratio picks the
                    // governing column and combination that are reported.
                    double worst = 1.0;
                    for (int k = 1; k <= 4; k++)
                    {
                        if (m_ferunData.shrstr1[k] / m_ferunData.maxall1 > worst)
                        {
                            worst = m_ferunData.shrstr1[k] / m_ferunData.maxall1;
                            failWay = 1;
                            failSide = k;
                        }
                        if (m_ferunData.shrstr2[k] / m_ferunData.maxall2 > worst)
                        {
                            worst = m_ferunData.shrstr2[k] / m_ferunData.maxall2;
                            failWay = 2;
                            failSide = k;
                        }
                    }
                    if (failWay == 0)
                        break;

                    // Check mode never changes the depth; any ratio above 1 ends with -1.
                    if (Convert.ToBoolean(m_ferunData.chkftg))
                    {
                        m_ferunData.gMessageText = string.Format(CD4SCN.scns[312], "Shear");
                        return -1;
                    }

                    // These entries are rewritten on every deepening, so they describe the last
                    // failing pass.
                    m_ferunData.ftgdepth += m_ferunData.dflts.depthinc;
                    m_ferunData.GoverningColumn[2] = govColumn[failWay, failSide];
                    m_ferunData.GoverningCombo[2] = govCombo[failWay, failSide];
                    m_ferunData.ThickControlByRatios = 0;
                    // The depth is limited by the larger of the plan maximums xmax and zmax.
                    if (m_ferunData.ftgdepth > Math.Max(m_ferunData.dflts.xmax, m_ferunData.dflts.zmax))
                    {
                        m_ferunData.gMessageText = CD4SCN.scns[305];
                        return -1;
                    }
                }

                /* column bearing and dowels, ACI 10.14.1 and 15.8 */
                double A1 = m_ferunData.d5 * m_ferunData.d6;
                // A2 is the largest area that is similar to the column, centred on it and inside
                // the footing. A 12 by 12 column centred on a 60 by 60 footing gives scale 30 / 6
                // = 5. A column nearer an edge than half its width gives a scale below 1.
                double scale = Math.Min(Math.Min(m_fcenx, m_ferunData.dim.ftgx - m_fcenx) / (m_ferunData.d5 / 2),
                                        Math.Min(m_fcenz, m_ferunData.dim.ftgz - m_fcenz) / (m_ferunData.d6 / 2));
                double A2 = A1 * scale * scale;
                // The smaller of the column concrete bearing and the footing bearing, with the
                // footing gain sqrt(A2/A1) capped at 2. For colfc = fc = 4000 and A1 144, the
                // result is 318240.
                double strength = Math.Min(0.65 * 0.85 * m_ferunData.dflts.colfc * A1,
                                           0.65 * 0.85 * m_ferunData.dflts.fc * A1 * Math.Min(Math.Sqrt(A2 / A1), 2.0));
                // Minimum dowel area is 0.005 * A1, which is 0.72 for A1 144. Only Pu above the
                // bearing strength adds steel: Pu 400000 with fy 60000 needs 81760 / 39000 = 2.10.
                double area = 0.005 * A1;
                if (Pu > strength)
                    area = Math.Max(area, (Pu - strength) / (0.65 * m_ferunData.dflts.fy));
                m_ferunData.dowels = string.Format(CD4SCN.scns[288], area / m_ferunData.CONV10 / m_ferunData.CONV10, m_ferunData.ABBR10);

                return 1;
            }
            catch (Exception ex)
            {
                m_ferunData.gMessageText = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Sets the factored soil pressure picture of combination i and column j as FTG4AM does
        /// </summary>
        /// <returns>false when the resultant falls outside the footing or a corner pressure is negative</returns>
        private bool SetPressure(int i, int j, double dpth)
        {
            double ftgx = m_ferunData.dim.ftgx;
            double ftgz = m_ferunData.dim.ftgz;
            double[] ftgld = m_ferunData.lds.ftgld;
            m_A = m_ferunData.pLoadFactors[i].Dead;

            // d8 and u1 go to the shared data because FN9 reads u1 from there. They must be set
            // before the corner pressures.
            m_ferunData.d8 = m_ferunData.ftgarea * m_ferunData.dflts.wt_den * m_ferunData.ftgdepth;
            double F1 = m_A * dpth * m_ferunData.dflts.sl_den * m_ferunData.ftgarea;

            m_ferunData.u1 = m_ferunData.u_[i, j] + (m_ferunData.d8 + (ftgld[1] * (ftgz - m_fcenz) + ftgld[2] * m_fcenz) * (ftgx - m_fcenx)
                + (ftgld[3] * m_fcenz + ftgld[4] * (ftgz - m_fcenz)) * m_fcenx) * m_A + F1;
            // Keeps the eccentricity divisions finite when the total load is exactly zero.
            if (m_ferunData.u1 == 0) m_ferunData.u1 = 0.1;

            double depldz = (m_ferunData.t_[i, j] * m_ferunData.u_[i, j] - m_A * m_ferunData.d8 * m_ferunData.dim.colofz - F1 * m_ferunData.dim.colofz +
                ((ftgld[1] * (ftgx - m_fcenx) + ftgld[4] * m_fcenx) * (ftgz - m_fcenz) * (ftgz - m_fcenz) -
                (ftgld[2] * (ftgx - m_fcenx) + ftgld[3] * m_fcenx) * m_fcenz * m_fcenz) / 2 * m_A) / m_ferunData.u1 + m_ferunData.dim.colofz;

            double depldx = (m_ferunData.v_[i, j] * m_ferunData.u_[i, j] - m_A * m_ferunData.d8 * m_ferunData.dim.colofx - F1 * m_ferunData.dim.colofx +
                ((ftgld[1] * (ftgz - m_fcenz) + ftgld[2] * m_fcenz) * (ftgx - m_fcenx) * (ftgx - m_fcenx) -
                (ftgld[4] * (ftgz - m_fcenz) + ftgld[3] * m_fcenz) * m_fcenx * m_fcenx) / 2 * m_A) / m_ferunData.u1 + m_ferunData.dim.colofx;

            // Eccentricities are measured from the footing centre, so half a dimension is the
            // edge.
            if (Math.Abs(depldx) > ftgx / 2 || Math.Abs(depldz) > ftgz / 2)
                return false;

            m_Fn9 = m_FTG4AM.FN9(depldz, depldx);
            m_q1 = m_FTG4AM.FN9(-depldz, -depldx);
            m_R3 = m_FTG4AM.FN9(depldz, -depldx);
            m_q2 = m_FTG4AM.FN9(-depldz, depldx);
            // Any negative corner rejects the whole case. Uplift is not redistributed here.
            return m_q1 >= 0 && m_q2 >= 0 && m_R3 >= 0 && m_Fn9 >= 0;
        }

        /// <summary>
        /// Soil pressure at (x, z), interpolated between the corner pressures
        /// </summary>
        private double Pressure(double x, double z)
        {
            // The pressure field is planar, so interpolating between the corners reproduces it
            // exactly.
            double atz0 = m_FTG4AM.FN8(x, m_q1, m_q2, m_ferunData.dim.ftgx);
            double atzmax = m_FTG4AM.FN8(x, m_R3, m_Fn9, m_ferunData.dim.ftgx);
            return m_FTG4AM.FN8(z, atz0, atzmax, m_ferunData.dim.ftgz);
        }

        /// <summary>
        /// Net upward force (soil pressure less the factored weight of footing, soil and surcharge) on the area
        /// between a = a1 and a = a2, a being x when alongX and z otherwise, whose extent across runs linearly
        /// from lo1..hi1 at a1 to lo2..hi2 at a2. Each strip is integrated exactly across.
        /// </summary>
        private double NetForce(bool alongX, double a1, double a2, double lo1, double hi1, double lo2, double hi2)
        {
            double force = 0.0;
            double da = (a2 - a1) / STRIPS;
            for (int k = 0; k < STRIPS; k++)
            {
                // Midpoint of each strip. Along a length of 2 each strip is 0.01 wide, and the
                // first is centred at 0.005.
                double t = (k + 0.5) / STRIPS;
                double a = a1 + (a2 - a1) * t;
                double lo = lo1 + (lo2 - lo1) * t;
                double hi = hi1 + (hi2 - hi1) * t;
                double cen = alongX ? m_fcenz : m_fcenx;
                // below and above split the strip's extent at the column centre line, so each part
                // takes its own quadrant weight. A strip wholly on one side gets zero for the
                // other part.
                double below = Math.Max(Math.Min(hi, cen) - lo, 0.0);
                double above = Math.Max(hi - Math.Max(lo, cen), 0.0);
                double press, weight;
                if (alongX)
                {
                    press = Pressure(a, (lo + hi) / 2);
                    weight = a > m_fcenx ? m_Fn[2] * below + m_Fn[1] * above : m_Fn[3] * below + m_Fn[4] * above;
                }
                else
                {
                    press = Pressure((lo + hi) / 2, a);
                    weight = a > m_fcenz ? m_Fn[4] * below + m_Fn[1] * above : m_Fn[3] * below + m_Fn[2] * above;
                }
                // The pressure already carries the factored loads. The weight is taken off with
                // the dead load factor m_A, as in u1.
                force += (press * (hi - lo) - m_A * weight) * da;
            }
            return force;
        }
    }
}
