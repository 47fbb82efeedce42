/*
 * Computes the largest net soil pressure under a rectangular footing over a set of load
 * combinations and columns, and records which column and combination produced it. find_press reads
 * footing size, column offsets, densities, surface loads and per-combination column loads from the
 * shared ferunData object, and writes back max_press, the governing ids and sometimes the message
 * in w. For each checked pair it adds footing weight, surface load and soil over the footing to
 * the column load. It then finds the resultant offsets in z and x and evaluates the four corner
 * pressures with the linear 1 ± 6e/L rule. When a corner goes negative under a one-way offset, it
 * switches to a triangular distribution. GOTO355 calls it with IsFailing set to 1.
 */
using System;
using System.Linq;

namespace Footing
{
    public class FIND_PRESS
    {
        /// <summary>
        /// Points at the object returned by ferunData.Instance; find_press both reads its inputs
        /// from it and writes its results into it.
        /// </summary>
        private ferunData m_ferunData;

        public FIND_PRESS()
        {
            // Any exception from ferunData.Instance is rethrown unchanged to the caller.
            try
            {
                m_ferunData = ferunData.Instance;
            }
            catch (Exception)
            {
                throw;
            }
        }

        ///<summary>
        ///This function calculates maximum pressure
        ///</summary>
        public void find_press(int IsFailing, int g, int h)
        {
            int lc;
            int c;
            int d;
            int e;
            int k;
            double t;
            double area;
            double area_x;
            double area_z;
            double excavdepth;
            // Corners are indexed 1 to 4; slot 0 is never used.
            double[] press = new double[5];
            double factor2;
            double factor3;
            double temp;
            double loadingarea = m_ferunData.dim.ftgx * m_ferunData.dim.ftgz;      //pressurearea
            t = loadingarea * m_ferunData.dflts.wt_den * m_ferunData.ftgdepth;    // weight of footing
            // Splits the footing at the column line: for ftgx 4 and colofx 0.5, area_x is 2.5 and
            // ftgx - area_x is 1.5; area_z splits z the same way.
            area_x = m_ferunData.dim.ftgx / 2.0 + m_ferunData.dim.colofx;             // excavation loads
            area_z = m_ferunData.dim.ftgz / 2.0 + m_ferunData.dim.colofz;
            // Sums ftgld[1] to ftgld[4], each times the rectangle made of one z part and one x
            // part of the split; the result is added to the footing weight t as a load.
            area = (((m_ferunData.lds.ftgld[1] * (m_ferunData.dim.ftgz - area_z) + m_ferunData.lds.ftgld[2] * area_z) *
                (m_ferunData.dim.ftgx - area_x)) + ((m_ferunData.lds.ftgld[3] * area_z + m_ferunData.lds.ftgld[4] *
                (m_ferunData.dim.ftgz - area_z)) * area_x));
            excavdepth = m_ferunData.totdepth - m_ferunData.ftgdepth;         // depth of excavation
            // Clamped at zero so a totdepth shallower than ftgdepth adds no soil weight or moment.
            excavdepth = Math.Max(excavdepth, 0.0);
            // Reset before the scan, so early returns leave it at zero.
            m_ferunData.max_press = 0.0;
            // Failing mode scans combinations 0 through g and columns 1 through h; otherwise every
            // combination and every column up to MaxNumColumns.
            if (IsFailing == 1)
            {
                d = g + 1;
                e = h;
            }
            else
            {
                d = m_ferunData.gNumLoadCombos;
                e = m_ferunData.MaxNumColumns;
            }
            for (c = 0; c < d; c++)//loop through all load combinations
            {
                double factor1;
                double e1;
                double e2;
                // factor1 is fixed at 1, so it leaves every term it multiplies unchanged.
                factor1 = 1;
                // e1 is the soil weight over the footing plan; e2 is the soil weight per unit area
                // over the full depth, later subtracted from each corner pressure.
                e1 = factor1 * excavdepth * m_ferunData.dflts.sl_den * loadingarea;
                e2 = factor1 * m_ferunData.totdepth * m_ferunData.dflts.sl_den;
                for (lc = 1; lc <= e; lc++)//loop through all columns
                {
                    // Only pairs flagged nonzero in gmax are evaluated.
                    if (Convert.ToBoolean(m_ferunData.gmax[c, lc]))
                    {
                        temp = m_ferunData.w_[c, lc] + factor1 * (t + area) + e1;
                        // A near-zero total load is replaced by 0.1 so the divisions below stay
                        // finite.
                        if (Math.Abs(temp) < 0.0001)
                        {
                            temp = 0.1;
                        }
                        // Cleared for each pair so a one-way triangular case leaves the other
                        // corners at zero.
                        for (int i = 1; i < 5; ++i)
                        {
                            press[i] = 0.0;
                        }
                        // factor2 and factor3 are the resultant's offsets in z and x: the column
                        // moment, minus footing and soil weight times the column offset, plus the
                        // ftgld strip moments, all divided by temp, plus the column offset.
                        factor2 = (m_ferunData.x_[c, lc] * m_ferunData.w_[c, lc] - factor1 * t * m_ferunData.dim.colofz - e1 * m_ferunData.dim.colofz + (((((m_ferunData.lds.ftgld[1] * (m_ferunData.dim.ftgx - area_x) + m_ferunData.lds.ftgld[4] * area_x) * (m_ferunData.dim.ftgz - area_z)) * (m_ferunData.dim.ftgz - area_z)) - ((m_ferunData.lds.ftgld[2] * (m_ferunData.dim.ftgx - area_x) + m_ferunData.lds.ftgld[3] * area_x) * area_z * area_z)) / 2.0 * factor1)) / temp + m_ferunData.dim.colofz;
                        factor3 = (m_ferunData.y_[c, lc] * m_ferunData.w_[c, lc] - factor1 * t * m_ferunData.dim.colofx - e1 * m_ferunData.dim.colofx + (((((m_ferunData.lds.ftgld[1] * (m_ferunData.dim.ftgz - area_z) + m_ferunData.lds.ftgld[2] * area_z) * (m_ferunData.dim.ftgx - area_x)) * (m_ferunData.dim.ftgx - area_x)) - ((m_ferunData.lds.ftgld[4] * (m_ferunData.dim.ftgz - area_z) + m_ferunData.lds.ftgld[3] * area_z) * area_x * area_x)) / 2.0 * factor1)) / temp + m_ferunData.dim.colofx;
                        // For temp 100 on a 2 by 2 footing with factor2 0.1 and factor3 0, corners
                        // 1 and 4 get 32.5 and corners 2 and 3 get 17.5.
                        press[1] = temp / loadingarea * (1.0 + factor2 * 6.0 / m_ferunData.dim.ftgz + factor3 * 6.0 / m_ferunData.dim.ftgx);
                        press[2] = temp / loadingarea * (1.0 - factor2 * 6.0 / m_ferunData.dim.ftgz + factor3 * 6.0 / m_ferunData.dim.ftgx);
                        press[3] = temp / loadingarea * (1.0 - factor2 * 6.0 / m_ferunData.dim.ftgz - factor3 * 6.0 / m_ferunData.dim.ftgx);
                        press[4] = temp / loadingarea * (1.0 + factor2 * 6.0 / m_ferunData.dim.ftgz - factor3 * 6.0 / m_ferunData.dim.ftgx);
                        // Convert.ToBoolean on a double is true for any nonzero value, so this
                        // runs only when some offset exists.
                        if (Convert.ToBoolean(factor2) || Convert.ToBoolean(factor3))
                        {
                            if (press[1] < 0.0 || press[2] < 0.0 || press[3] < 0.0 || press[4] < 0.0)
                            {
                                for (int i = 1; i < 5; ++i)
                                {
                                    press[i] = 0.0;
                                }
                                // A negative corner means the linear rule no longer holds; only
                                // one-way offsets get a triangular replacement, and an offset past
                                // half the footing ends the run with max_press zero.
                                if (Math.Abs(factor3) < 0.0001)
                                {
                                    if (Math.Abs(factor2) > m_ferunData.dim.ftgz / 2.0)
                                    {
                                        m_ferunData.w = CD4SCN.scns[333];//"PATCH LOAD INEFFECTIVE"
                                        m_ferunData.max_press = 0.0;
                                        return;
                                    }
                                    // Triangular peak 4P/(3B(L - 2e)): with ftgx 2, ftgz 2 and
                                    // factor2 0.5 it is 4·temp/6.
                                    press[1] = 4.0 * temp / (3.0 * m_ferunData.dim.ftgx * (m_ferunData.dim.ftgz - 2.0 * Math.Abs(factor2)));
                                }
                                else if (Math.Abs(factor2) < 0.0001)
                                {
                                    if (Math.Abs(factor3) > m_ferunData.dim.ftgx / 2.0)
                                    {
                                        m_ferunData.w = CD4SCN.scns[333];//"PATCH LOAD INEFFECTIVE"
                                        m_ferunData.max_press = 0.0;
                                        return;
                                    }
                                    // Same rule along x, stored in corner 3.
                                    press[3] = 4.0 * temp / (3.0 * m_ferunData.dim.ftgz * (m_ferunData.dim.ftgx - 2.0 * Math.Abs(factor3)));
                                }
                                else
                                {
                                    // With offsets in both directions and a negative corner, no
                                    // pressure is computed and max_press stays zero.
                                    m_ferunData.max_press = 0.0;
                                    return;
                                }
                            }
                        }
                        for (k = 1; k <= 4; k++)
                        {
                            // Governing ids are written when the same candidate later passed to
                            // absmax beats the current maximum; the combination is stored 1-based.
                            if (press[k] - e2 > m_ferunData.max_press)
                            {
                                m_ferunData.GoverningColumn[GlobalData.MAXPRESS] = m_ferunData.lds.LoadId[lc];
                                m_ferunData.GoverningCombo[GlobalData.MAXPRESS] = c + 1;
                            }
                            ferunData.absmax(ref m_ferunData.max_press, press[k] - e2);//find maximum pressure
                        }
                    }
                }
            }
        }
    }
}
