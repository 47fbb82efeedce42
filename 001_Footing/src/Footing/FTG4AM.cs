using System;
using System.Windows.Forms;

namespace Footing
{
    /// <summary>
    /// Finds the soil pressure picture for each combination and column, keeps the largest and
    /// smallest overhang moments on each side of the column, and writes the design report. FTG3M
    /// uses its FN9 and FN8 for its own pressure picture.
    /// </summary>
    public class FTG4AM
    {
        private ferunData m_ferunData;
        private FIND_PRESS m_find_press;

        //Constructor
        public FTG4AM()
        {
            try
            {
                this.m_ferunData = ferunData.Instance;
                this.m_find_press = new FIND_PRESS();
            }
            catch (Exception)
            { 
                throw;
            }
        }

        /// <summary>
        /// Corner pressure from the shared u1 and ftgarea, with Q the z and R the x eccentricity
        /// from the footing centre. For u1 100 on a 10 by 10 footing with R 1, the corners are 1.6
        /// and 0.4. A corner goes negative once the 6e/L terms pass 1.
        /// </summary>
        public double FN9(double Q, double R)
        {
            double mFn9 = (this.m_ferunData.u1 / this.m_ferunData.ftgarea) * (1 + (Q * 6) / this.m_ferunData.dim.ftgz + (R * 6) / this.m_ferunData.dim.ftgx);//FormulaNumber9
            return mFn9;
        }

        /// <summary>
        /// Linear value at distance Q along a span y running from u at 0 to r at y. For example,
        /// FN8(2, 3, 0, 9) is 2.33.
        /// </summary>
        public double FN8(double Q, double u, double r, double y)
        {
            double mFn8 = u + ((r - u) * Q) / y;
            return mFn8;
        }

        /// <summary>
        /// Returns 1 when the report is written and -1 on an exception. It returns 0, before any
        /// report output, when a resultant leaves the footing or a corner pressure stays negative.
        /// </summary>
        public int ftg4am()
        {
            try
            {
                string[] sd = new string[6];
                string[] fd = new string[6];
                for (int i = 0; i < 6; i++)    // zero strings
                {
                    sd[i] = new string('\0', 162);
                }
                for (int i = 0; i < 6; i++)    // initialize strings
                {
                    fd[i] = new string('\0', 162);
                }

                // Slots 1..8 restart at zero, so the maximum slots only take positive moments and
                // the minimum slots only take negative ones.
                for (int i = 1; i <= 8; i++)
                {
                    m_ferunData.desmom[i] = 0;
                }
                /* finding dpth not in contact with native mat'l */
                double dpth = m_ferunData.totdepth - m_ferunData.ftgdepth;
                //The next statement assures no negative value for dpth
                if (dpth < 0)
                    dpth = 0;

                m_ferunData.ftgarea = m_ferunData.dim.ftgx * m_ferunData.dim.ftgz;       /* calculate the footing area */

                /* find x and z coordinates of the lower left hand corner of column */

                double xcor1j = m_ferunData.dim.ftgx / 2 + m_ferunData.dim.colofx - m_ferunData.d5 / 2;       /* d5 & d6  column x & z dimensions*/

                /* find x and z coordinates of the upper right hand corner of column */

                double xcor2j = m_ferunData.dim.ftgx / 2 + m_ferunData.dim.colofx + m_ferunData.d5 / 2;
                double zcor1j = m_ferunData.dim.ftgz / 2 + m_ferunData.dim.colofz - m_ferunData.d6 / 2;
                double zcor2j = m_ferunData.dim.ftgz / 2 + m_ferunData.dim.colofz + m_ferunData.d6 / 2;

                /* if any of the coordinates are off the footing, set them equal to the corresponding footing     */
                /* coordinate. That is, make the column be represented by the area of footing it is sitting  */
                /* upon.                                            */
                xcor1j = Math.Max(xcor1j, 0.0);
                xcor2j = Math.Min(xcor2j, m_ferunData.dim.ftgx);
                zcor1j = Math.Max(zcor1j, 0.0);
                zcor2j = Math.Min(zcor2j, m_ferunData.dim.ftgz);

                /* calculate the distance from the left and back edge of the footing to the center of the column */
                double fcenx = m_ferunData.dim.ftgx / 2 + m_ferunData.dim.colofx;    /* fcenx = footing center in x direction */
                double fcenz = m_ferunData.dim.ftgz / 2 + m_ferunData.dim.colofz;    /* fcenz = footing center in z direction */

                /* for each load combination and for each column in the footing, find depldz, depldx, R, Q, Fn9 for that combination and column */

                /* calculate foot wt + soil on toes */
                double Fn1 = m_ferunData.dflts.wt_den * m_ferunData.ftgdepth + m_ferunData.lds.ftgld[1] + dpth * m_ferunData.dflts.sl_den;
                // Per-area weight of each quadrant about the column centre: 1 is +X +Z, 2 is +X
                // -Z, 3 is -X -Z, 4 is -X +Z. The same mapping is used in u1, the eccentricities
                // and the moments.
                double Fn2 = m_ferunData.dflts.wt_den * m_ferunData.ftgdepth + m_ferunData.lds.ftgld[2] + dpth * m_ferunData.dflts.sl_den;
                double Fn3 = m_ferunData.dflts.wt_den * m_ferunData.ftgdepth + m_ferunData.lds.ftgld[3] + dpth * m_ferunData.dflts.sl_den;
                double Fn4 = m_ferunData.dflts.wt_den * m_ferunData.ftgdepth + m_ferunData.lds.ftgld[4] + dpth * m_ferunData.dflts.sl_den;
                for (int i = 0; i < m_ferunData.gNumLoadCombos; i++)  /* go thru all the load combinations */
                {
                    for (int j = 1; j <= m_ferunData.MaxNumColumns; j++)  /* for all the columns in the footing */
                    {
                        if (Convert.ToBoolean(m_ferunData.gmax[i, j]))
                        {
                            double A = m_ferunData.pLoadFactors[i].Dead;   /* get the dead load factor */

                            // d8 and u1 are written to the shared data because FN9 reads u1 from
                            // there.
                            m_ferunData.d8 = m_ferunData.ftgarea * m_ferunData.dflts.wt_den * m_ferunData.ftgdepth;
                            double F1 = A * dpth * m_ferunData.dflts.sl_den * m_ferunData.ftgarea;   /* soil weight in the middle of the footing */

                            /***************  find axial load  *****************/
                            /* axial load = s_[][] + footing(d8) + corners + dead*dpth*SoilDen*footArea*/
                            m_ferunData.u1 = m_ferunData.u_[i, j] + (m_ferunData.d8 + (m_ferunData.lds.ftgld[1] * (m_ferunData.dim.ftgz - fcenz) + m_ferunData.lds.ftgld[2] * fcenz) * (m_ferunData.dim.ftgx - fcenx)
                                + (m_ferunData.lds.ftgld[3] * fcenz + m_ferunData.lds.ftgld[4] * (m_ferunData.dim.ftgz - fcenz)) * fcenx) * A + F1;
                            /***************  find axial load  *****************/


                            if (m_ferunData.u1 == 0) m_ferunData.u1 = 0.1;      // Added 8_12_04 to prevent possible divide by 0


                            /*************** find z eccentricity *******************/
                            double depldz = (m_ferunData.t_[i, j] * m_ferunData.u_[i, j] -

                             A * m_ferunData.d8 * m_ferunData.dim.colofz - F1 * m_ferunData.dim.colofz +

                             ((m_ferunData.lds.ftgld[1] * (m_ferunData.dim.ftgx - fcenx) +
                             m_ferunData.lds.ftgld[4] * fcenx) * (m_ferunData.dim.ftgz - fcenz) * (m_ferunData.dim.ftgz - fcenz) -
                             (m_ferunData.lds.ftgld[2] * (m_ferunData.dim.ftgx - fcenx) + m_ferunData.lds.ftgld[3] * fcenx) * fcenz * fcenz) / 2 * A) / m_ferunData.u1 +

                             m_ferunData.dim.colofz;
                            /*************** find z eccentricity *******************/


                            /*************** find x eccentricity *******************/
                            double depldx = (m_ferunData.v_[i, j] * m_ferunData.u_[i, j] -

                             A * m_ferunData.d8 * m_ferunData.dim.colofx - F1 * m_ferunData.dim.colofx +

                             ((m_ferunData.lds.ftgld[1] * (m_ferunData.dim.ftgz - fcenz) +
                             m_ferunData.lds.ftgld[2] * fcenz) * (m_ferunData.dim.ftgx - fcenx) * (m_ferunData.dim.ftgx - fcenx) -
                             (m_ferunData.lds.ftgld[4] * (m_ferunData.dim.ftgz - fcenz) + m_ferunData.lds.ftgld[3] * fcenz) * fcenx * fcenx) / 2 * A) / m_ferunData.u1 +

                             m_ferunData.dim.colofx;
                            /*************** find x eccentricity *******************/

                            /* check to see if the line of action of the axial load falls outside the footing. */
                            /* if so then stop the calculation and return 0. */

                            /* the coordinate system used for the footing formulae is to consider the footing on */
                            /* an x,y coordinate system. the lower left corner of the footing is called 0,0. the  */
                            /* top left corner is called 0,footing width, etc.   */

                            /* use the abs function since the depld is measured from the center of the footing */
                            /* not the corner.                                                                    */

                            if (Math.Abs(depldx) > (m_ferunData.dim.ftgx / 2))
                                return 0;

                            // An early return leaves desmom holding only the combinations already
                            // seen, and skips find_press and the report.
                            if (Math.Abs(depldz) > (m_ferunData.dim.ftgz / 2))
                                return 0;

                            // The ordinary corner pressures, used as they stand unless the uplift
                            // branch below replaces them.
                            double Fn9 = FN9(depldz, depldx);            /* corner at x = ftgx, z = ftgz */

                            /* * find the pressures of the corners under this column and this load combination */
                            double q1 = FN9(0 - depldz, 0 - depldx);    /* corner at x = 0, z = 0 */
                            double R3 = FN9(depldz, 0 - depldx);          /* corner at x = 0, z = ftgz */
                            double q2 = FN9(0 - depldz, depldx);        /* corner at x = ftgx, z = 0 */

                            /* pressures along the footing edges at the column faces */
                            double press_zmax_x1, press_zmax_x2, press_z0_x1, press_z0_x2;
                            double press_x0_z1, press_x0_z2, press_xmax_z1, press_xmax_z2;
                            /* moments of the overhangs on each side of the column */
                            double e5, e6, e7, e8, c1, c2, c3, c4;
                            // X is the contact length and is only set in the uplift branch. The
                            // other branch uses span and the press values alone.
                            double X, len, len2, press_start, press_end, span;

                            /* if pressure on any of the corners is negative then this footing is uplifting for this combination */
                            /* the check that depldz and depldx are not both zero excludes the column exactly in the middle */
                            /* of the footing, which generates 4 pressures of FN9 */
                            if ((Math.Abs(depldz) > .0001 || Math.Abs(depldx) > .0001) && ((R3 < 0) || (Fn9 < 0) || (q1 < 0) || (q2 < 0)))
                            {
                                /* pressures of the corners and edges and the moments are initialized */
                                press_xmax_z2 = press_xmax_z1 = press_x0_z2 = press_x0_z1 = 0;
                                // Everything starts at zero, so any corner, edge or moment that
                                // the branch taken does not set stays at zero. This also leaves no
                                // negative corner for the check below.
                                press_z0_x2 = press_zmax_x2 = press_z0_x1 = press_zmax_x1 = 0;
                                R3 = q1 = q2 = Fn9 = 0;
                                e7 = e5 = c3 = c4 = c2 = c1 = e8 = e6 = 0;

                                /* X is the length of the footing in contact with the soil, measured from the */
                                /* corner with the largest pressure */
                                if (Math.Abs(depldz) < .0001)
                                {
                                    /* line of action only off in the x direction */
                                    if (depldx >= 0)
                                    {
                                        // The contact is a triangle of length three times the
                                        // distance from the resultant to the loaded edge. ftgx 10
                                        // with depldx 2 gives X 9.
                                        X = 3.0 * (m_ferunData.dim.ftgx / 2 - depldx);
                                        // The peak makes the triangle's resultant equal u1. With
                                        // u1/ftgarea 1 the peak is 4 / 1.8 = 2.22, and 2.22 * 9 /
                                        // 2 over width 10 is 100.
                                        Fn9 = m_ferunData.u1 / m_ferunData.ftgarea * (4.0 / (3.0 - 6.0 * depldx / m_ferunData.dim.ftgx));
                                        press_xmax_z2 = press_xmax_z1 = q2 = Fn9;
                                        press_z0_x2 = press_zmax_x2 = press_z0_x1 = press_zmax_x1 = R3 = q1 = 0;

                                        press_start = Fn9;
                                        press_end = 0;
                                        span = X;
                                        len = m_ferunData.dim.ftgx - xcor2j;
                                        len2 = len * len;
                                        // The overhang weight always acts over the whole overhang;
                                        // the soil part is added below.
                                        e5 = -Fn2 * A * len2 / 2;
                                        if (X >= len)
                                        {
                                            press_zmax_x2 = press_z0_x2 = FN8(len, press_start, press_end, span);
                                            // Contact covers the whole overhang, so the soil is a
                                            // trapezoid, taken as a rectangle plus a triangle.
                                            e5 += q2 * len2 / 2 + (press_z0_x2 - q2) * len2 / 6;
                                        }
                                        else
                                        {
                                            // Contact stops inside the overhang. The triangle's
                                            // resultant q2 * X / 2 acts X/3 from the edge, so its
                                            // lever about the face is len - X/3.
                                            e5 += q2 * X / 2 * (len - X / 3);
                                        }
                                        len2 = xcor1j * xcor1j;
                                        e7 = -Fn3 * A * len2 / 2;
                                        len = m_ferunData.dim.ftgx - xcor1j;
                                        if (X >= len)
                                        {
                                            press_zmax_x1 = press_z0_x1 = FN8(len, press_start, press_end, span);
                                            // The contact reaches past the far column face only
                                            // when X exceeds ftgx - xcor1j. The leftover triangle
                                            // gives press * (X - len)^2 / 6.
                                            e7 += press_z0_x1 * (X - len) * (X - len) / 6;
                                        }
                                        // With no z eccentricity, the pressure is the same along
                                        // both z edges.
                                        e6 = e5;
                                        e8 = e7;
                                        len = m_ferunData.dim.ftgz - zcor2j;
                                        // Peak * X / 2 is the soil resultant per unit width.
                                        // Dividing by ftgx turns it into an average across x,
                                        // matched by the width-weighted average of the two
                                        // quadrant loads.
                                        c3 = (Fn9 * X / 2 - (Fn1 * (m_ferunData.dim.ftgx - fcenx) + Fn4 * fcenx) * A) * len * len / 2 / m_ferunData.dim.ftgx;
                                        c4 = c3;
                                        c1 = (q2 * X / 2 - (Fn2 * (m_ferunData.dim.ftgx - fcenx) + Fn3 * fcenx) * A) * zcor1j * zcor1j / 2 / m_ferunData.dim.ftgx;
                                        c2 = c1;
                                    }
                                    else
                                    {
                                        // Mirror of the branch above, with the peak on the x = 0
                                        // edge, so distances are taken from x = 0.
                                        X = 3.0 * (m_ferunData.dim.ftgx / 2 + depldx);
                                        R3 = m_ferunData.u1 / m_ferunData.ftgarea * (4.0 / (3.0 + 6.0 * depldx / m_ferunData.dim.ftgx));
                                        press_x0_z2 = press_x0_z1 = q1 = R3;
                                        press_z0_x2 = press_zmax_x2 = press_z0_x1 = press_zmax_x1 = q2 = Fn9 = 0;

                                        press_start = R3;
                                        press_end = 0;
                                        span = X;
                                        len2 = xcor1j * xcor1j;
                                        e8 = -Fn4 * A * len2 / 2;
                                        // xcor1j is both the overhang length and its distance from
                                        // the loaded edge.
                                        if (X >= xcor1j)
                                        {
                                            press_zmax_x1 = press_z0_x1 = FN8(xcor1j, press_start, press_end, span);
                                            e8 += R3 * len2 / 2 + (press_zmax_x1 - R3) * len2 / 6;
                                        }
                                        else
                                        {
                                            e8 += R3 * X / 2 * (xcor1j - X / 3);
                                        }
                                        len = m_ferunData.dim.ftgx - xcor2j;
                                        len2 = len * len;
                                        e6 = -Fn1 * A * len2 / 2;
                                        // The contact reaches the far face at x = xcor2j only when
                                        // X exceeds xcor2j.
                                        if (X >= xcor2j)
                                        {
                                            press_zmax_x2 = press_z0_x2 = FN8(xcor2j, press_start, press_end, span);
                                            e6 += press_zmax_x2 * (X - xcor2j) * (X - xcor2j) / 6;
                                        }
                                        e7 = e8;
                                        e5 = e6;
                                        len = m_ferunData.dim.ftgz - zcor2j;
                                        c3 = (R3 * X / 2 - (Fn1 * (m_ferunData.dim.ftgx - fcenx) + Fn4 * fcenx) * A) * len * len / 2 / m_ferunData.dim.ftgx;
                                        c4 = c3;
                                        c1 = (q1 * X / 2 - (Fn2 * (m_ferunData.dim.ftgx - fcenx) + Fn3 * fcenx) * A) * zcor1j * zcor1j / 2 / m_ferunData.dim.ftgx;
                                        c2 = c1;
                                    }
                                }
                                else
                                {
                                    /* line of action off in the z direction */
                                    if (depldz >= 0)
                                    {
                                        // Same scheme along z, with the peak on the z = ftgz edge.
                                        X = 3.0 * (m_ferunData.dim.ftgz / 2 - depldz);
                                        R3 = m_ferunData.u1 / m_ferunData.ftgarea * (4.0 / (3.0 - 6.0 * depldz / m_ferunData.dim.ftgz));
                                        press_zmax_x2 = press_zmax_x1 = Fn9 = R3;
                                        press_x0_z2 = press_x0_z1 = press_xmax_z2 = press_xmax_z1 = q2 = q1 = 0;

                                        press_start = R3;
                                        press_end = 0;
                                        span = X;
                                        len = m_ferunData.dim.ftgz - zcor2j;
                                        len2 = len * len;
                                        c4 = -Fn4 * A * len2 / 2;
                                        if (X >= len)
                                        {
                                            press_x0_z2 = press_xmax_z2 = FN8(len, press_start, press_end, span);
                                            c4 += R3 * len2 / 2 + (press_x0_z2 - R3) * len2 / 6;
                                        }
                                        else
                                        {
                                            c4 += R3 * X / 2 * (len - X / 3);
                                        }
                                        len = m_ferunData.dim.ftgz - zcor1j;
                                        len2 = zcor1j * zcor1j;
                                        c2 = -Fn3 * A * len2 / 2;
                                        if (X >= len)
                                        {
                                            press_x0_z1 = press_xmax_z1 = FN8(len, press_start, press_end, span);
                                            c2 += press_x0_z1 * (X - len) * (X - len) / 6;
                                        }
                                        c3 = c4;
                                        c1 = c2;
                                        len = m_ferunData.dim.ftgx - xcor2j;
                                        e5 = (Fn9 * X / 2 - (Fn1 * (m_ferunData.dim.ftgz - fcenz) + Fn2 * fcenz) * A) * len * len / 2 / m_ferunData.dim.ftgz;
                                        e6 = e5;
                                        e7 = (R3 * X / 2 - (Fn3 * fcenz + Fn4 * (m_ferunData.dim.ftgz - fcenz)) * A) * xcor1j * xcor1j / 2 / m_ferunData.dim.ftgz;
                                        e8 = e7;
                                    }
                                    else
                                    {
                                        // Mirror along z, with the peak on the z = 0 edge.
                                        X = 3.0 * (m_ferunData.dim.ftgz / 2 + depldz);
                                        q1 = m_ferunData.u1 / m_ferunData.ftgarea * (4.0 / (3.0 + 6.0 * depldz / m_ferunData.dim.ftgz));
                                        press_z0_x2 = press_z0_x1 = q2 = q1;
                                        press_x0_z2 = press_x0_z1 = press_xmax_z2 = press_xmax_z1 = Fn9 = R3 = 0;

                                        press_start = q1;
                                        press_end = 0;
                                        span = X;
                                        len2 = zcor1j * zcor1j;
                                        c2 = -Fn3 * A * len2 / 2;
                                        if (X >= zcor1j)
                                        {
                                            press_x0_z1 = press_xmax_z1 = FN8(zcor1j, press_start, press_end, span);
                                            c2 += q1 * len2 / 2 + (press_x0_z1 - q1) * len2 / 6;
                                        }
                                        else
                                        {
                                            c2 += q1 * X / 2 * (zcor1j - X / 3);
                                        }
                                        len = m_ferunData.dim.ftgz - zcor2j;
                                        len2 = len * len;
                                        c4 = -Fn4 * A * len2 / 2;
                                        if (X >= zcor2j)
                                        {
                                            press_x0_z2 = press_xmax_z2 = FN8(zcor2j, press_start, press_end, span);
                                            c4 += press_x0_z2 * (X - zcor2j) * (X - zcor2j) / 6;
                                        }
                                        c3 = c4;
                                        c1 = c2;
                                        len = m_ferunData.dim.ftgx - xcor2j;
                                        e5 = (q2 * X / 2 - (Fn1 * (m_ferunData.dim.ftgz - fcenz) + Fn2 * fcenz) * A) * len * len / 2 / m_ferunData.dim.ftgz;
                                        e6 = e5;
                                        e7 = (q1 * X / 2 - (Fn3 * fcenz + Fn4 * (m_ferunData.dim.ftgz - fcenz)) * A) * xcor1j * xcor1j / 2 / m_ferunData.dim.ftgz;
                                        e8 = e7;
                                    }
                                }
                            }
                            else
                            {
                                /* positive pressure at all corners. calculate normally */
                                /* interpolate the pressures along the edges at the column faces */
                                span = m_ferunData.dim.ftgx;
                                // Pressures at the column faces along each footing edge,
                                // interpolated between that edge's corners.
                                press_start = R3;
                                press_end = Fn9;
                                press_zmax_x1 = FN8(xcor1j, press_start, press_end, span);
                                press_zmax_x2 = FN8(xcor2j, press_start, press_end, span);
                                press_start = q1;
                                press_end = q2;
                                press_z0_x1 = FN8(xcor1j, press_start, press_end, span);
                                press_z0_x2 = FN8(xcor2j, press_start, press_end, span);
                                span = m_ferunData.dim.ftgz;
                                press_start = q1;
                                press_end = R3;
                                press_x0_z1 = FN8(zcor1j, press_start, press_end, span);
                                press_x0_z2 = FN8(zcor2j, press_start, press_end, span);
                                press_start = q2;
                                press_end = Fn9;
                                press_xmax_z1 = FN8(zcor1j, press_start, press_end, span);
                                press_xmax_z2 = FN8(zcor2j, press_start, press_end, span);

                                /* calculate the volumes corresponding to the pressure picture. */
                                /* trapezoids calculated as rectangles and triangles */
                                len2 = (m_ferunData.dim.ftgx - xcor2j) * (m_ferunData.dim.ftgx - xcor2j);
                                // Moment about the face of the soil under an overhang of length L,
                                // less its weight. With L 2, q2 3, face pressure 2 and Fn2 * A
                                // 0.5, it is 2.5 * 4 / 2 - 4 / 6 = 4.33.
                                e5 = (q2 - Fn2 * A) * len2 / 2 + (press_z0_x2 - q2) * len2 / 6;
                                e6 = (Fn9 - Fn1 * A) * len2 / 2 + (press_zmax_x2 - Fn9) * len2 / 6;
                                len2 = xcor1j * xcor1j;
                                e8 = (R3 - Fn4 * A) * len2 / 2 + (press_zmax_x1 - R3) * len2 / 6;
                                e7 = (q1 - Fn3 * A) * len2 / 2 + (press_z0_x1 - q1) * len2 / 6;
                                len2 = (m_ferunData.dim.ftgz - zcor2j) * (m_ferunData.dim.ftgz - zcor2j);
                                c3 = (Fn9 - Fn1 * A) * len2 / 2 + (press_xmax_z2 - Fn9) * len2 / 6;
                                c4 = (R3 - Fn4 * A) * len2 / 2 + (press_x0_z2 - R3) * len2 / 6;
                                len2 = zcor1j * zcor1j;
                                c1 = (q2 - Fn2 * A) * len2 / 2 + (press_xmax_z1 - q2) * len2 / 6;
                                c2 = (q1 - Fn3 * A) * len2 / 2 + (press_x0_z1 - q1) * len2 / 6;
                            }

                            /* the following test checks to see if any corner pressure is negative */
                            if (q1 < 0 || Fn9 < 0 || q2 < 0 || R3 < 0)
                            {
                                // Only the ordinary branch can reach this with a negative corner:
                                // both eccentricities under 0.0001 with a negative u1.
                                return 0;
                            }

                            /* find governing load combination and column for each of the 8 possible moments (orthogonal and diagonal in 8 directions) */
                            if (m_ferunData.desmom[1] < (e5 + e6) * m_ferunData.dim.ftgz / 2)
                            {
                                // The average of the two edge strip moments times the footing
                                // width. With e5 4, e6 6 and ftgz 10 this is 50. Slots 1 to 4 are
                                // +X, -Z, -X and +Z; slots 5 to 8 keep the most negative value for
                                // the same sides.
                                m_ferunData.desmom[1] = (e5 + e6) * m_ferunData.dim.ftgz / 2;
                                m_ferunData.DesignMomentColumn[1] = m_ferunData.lds.LoadId[j];
                                // Stores the 0-based combination index i.
                                m_ferunData.DesignMomentCombo[1] = i;
                            }
                            if (m_ferunData.desmom[5] > (e5 + e6) * m_ferunData.dim.ftgz / 2)
                            {
                                m_ferunData.desmom[5] = (e5 + e6) * m_ferunData.dim.ftgz / 2;
                                m_ferunData.DesignMomentColumn[5] = m_ferunData.lds.LoadId[j];
                                m_ferunData.DesignMomentCombo[5] = i;
                            }

                            if (m_ferunData.desmom[3] < (e8 + e7) * m_ferunData.dim.ftgz / 2)
                            {
                                m_ferunData.desmom[3] = (e8 + e7) * m_ferunData.dim.ftgz / 2;
                                m_ferunData.DesignMomentColumn[3] = m_ferunData.lds.LoadId[j];
                                m_ferunData.DesignMomentCombo[3] = i;
                            }
                            if (m_ferunData.desmom[7] > (e8 + e7) * m_ferunData.dim.ftgz / 2)
                            {
                                m_ferunData.desmom[7] = (e8 + e7) * m_ferunData.dim.ftgz / 2;
                                m_ferunData.DesignMomentColumn[7] = m_ferunData.lds.LoadId[j];
                                m_ferunData.DesignMomentCombo[7] = i;
                            }

                            if (m_ferunData.desmom[2] < (c2 + c1) * m_ferunData.dim.ftgx / 2)
                            {
                                m_ferunData.desmom[2] = (c2 + c1) * m_ferunData.dim.ftgx / 2;
                                m_ferunData.DesignMomentColumn[2] = m_ferunData.lds.LoadId[j];
                                m_ferunData.DesignMomentCombo[2] = i;
                            }
                            if (m_ferunData.desmom[6] > (c2 + c1) * m_ferunData.dim.ftgx / 2)
                            {
                                m_ferunData.desmom[6] = (c2 + c1) * m_ferunData.dim.ftgx / 2;
                                m_ferunData.DesignMomentColumn[6] = m_ferunData.lds.LoadId[j];
                                m_ferunData.DesignMomentCombo[6] = i;
                            }

                            if (m_ferunData.desmom[4] < (c4 + c3) * m_ferunData.dim.ftgx / 2)
                            {
                                m_ferunData.desmom[4] = (c4 + c3) * m_ferunData.dim.ftgx / 2;
                                m_ferunData.DesignMomentColumn[4] = m_ferunData.lds.LoadId[j];
                                m_ferunData.DesignMomentCombo[4] = i;
                            }
                            if (m_ferunData.desmom[8] > (c4 + c3) * m_ferunData.dim.ftgx / 2)
                            {
                                m_ferunData.desmom[8] = (c4 + c3) * m_ferunData.dim.ftgx / 2;
                                m_ferunData.DesignMomentColumn[8] = m_ferunData.lds.LoadId[j];
                                m_ferunData.DesignMomentCombo[8] = i;
                            }

                        }      /* if the load combination passes through the column */
                    }       /* for the loop thru each column */
                }      /* for the loop thru the load combinations */
                // Runs after all moments are found and before the report lines that print
                // max_press.
                m_find_press.find_press(0, 0, 0);
                /* Let's convert the Max Pressure when displaying it */
                double ConvertPress = m_ferunData.CONV2 / m_ferunData.CONV0 / m_ferunData.CONV0;
                // Converts the shear stresses for display, as ConvertPress does for the soil
                // pressure.
                double ConvertLen = m_ferunData.CONV15 / m_ferunData.CONV16 / m_ferunData.CONV16;

                if (!Convert.ToBoolean(m_ferunData.chkftg))
                {
                    sd[0] = CD4SCN.scns[291];
                }
                else
                {
                    sd[0] = CD4SCN.scns[292];
                }

                fd[0] = sd[0];

                string s1;

                // fnprint and these strings carry RTF, and each "{\f2\fs14" opens a group.
                sd[1] = "{\\f2\\fs14X";
                s1 = string.Format(CD4SCN.scns[294], (m_ferunData.dim.ftgx / m_ferunData.CONV0), m_ferunData.ABBR0);
                sd[1] = sd[1] + s1;

                sd[2] = string.Format(CD4SCN.scns[295], (m_ferunData.dim.ftgz / m_ferunData.CONV0), m_ferunData.ABBR0);
                sd[3] = string.Format(CD4SCN.scns[296], (m_ferunData.ftgdepth / m_ferunData.CONV10), m_ferunData.ABBR10);
                sd[4] = string.Format(CD4SCN.scns[297], (m_ferunData.max_press / ConvertPress), m_ferunData.ABBR2, m_ferunData.ABBR0);
                if (!Convert.ToBoolean(m_ferunData.chkftg))
                {
                    s1 = "";
                    sd[5] = "{\\f2\\fs14";
                    s1 = string.Format(CD4SCN.scns[298], m_ferunData.w);

                    sd[5] = sd[5] + s1;
                }
                else
                {
                    sd[5] = "Footing is Adequate";
                }

                fd[1] = sd[1];
                fd[2] = sd[2];
                fd[3] = sd[3];
                fd[4] = sd[4];
                fd[5] = sd[5];

                /* NOW THAT ALL THE GOVERNING COLUMN/COMBINATIONS ARE FOUND AND THE */
                /* DIMENSIONS AREA ALREADY PRIMARILY VERIFIED, PRINT THE REPORT */
                m_ferunData.m_CFnPrint.WriteRTF();

                /* START THE FOOTING DESIGN INFORMATION BY CALLING eco_inpt SUBROUTINE */

                ECO_INPT eInput = new ECO_INPT();
                eInput.eco_inpt();


                m_ferunData.m_CFnPrint.StartToPrintHeader();
                m_ferunData.m_CFnPrint.fnprint("{\\f2\\fs14\\par}");
                m_ferunData.m_CFnPrint.PrintSubHeaders(346);   // 'enough of the intruduction. the second subheader begins here

                /* INDICATE THE USER INPUT DIMENSIONS, ETC, FROM THE DATABASE */
                if (Convert.ToBoolean(m_ferunData.chkftg))
                {
                    m_ferunData.m_CFnPrint.fnprint(CD4SCN.scns[279]);
                }
                else
                {
                    m_ferunData.m_CFnPrint.fnprint(CD4SCN.scns[278]);
                }

                // This group is closed by the "}" after the five table lines.
                m_ferunData.m_CFnPrint.fnprint("{\\f2\\fs14");
                // Each table line pairs one dimension with one side: ftgx with side 3, ftgz with
                // side 1, depth with side 2, and pressure with side 4.
                m_ferunData.pr_buf = string.Format(CD4SCN.scns[280], m_ferunData.dim.ftgx / m_ferunData.CONV0, m_ferunData.ABBR0, m_ferunData.shrstr1[3] / ConvertLen, m_ferunData.ABBR15, m_ferunData.ABBR16, m_ferunData.shrstr2[3] / ConvertLen, m_ferunData.ABBR15, m_ferunData.ABBR16);
                m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);

                m_ferunData.pr_buf = string.Format(CD4SCN.scns[281], m_ferunData.dim.ftgz / m_ferunData.CONV0, m_ferunData.ABBR0, m_ferunData.shrstr1[1] / ConvertLen, m_ferunData.ABBR15, m_ferunData.ABBR16, m_ferunData.shrstr2[1] / ConvertLen, m_ferunData.ABBR15, m_ferunData.ABBR16);
                m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);

                m_ferunData.pr_buf = string.Format(CD4SCN.scns[282], m_ferunData.ftgdepth / m_ferunData.CONV10, m_ferunData.ABBR10, m_ferunData.shrstr1[2] / ConvertLen, m_ferunData.ABBR15, m_ferunData.ABBR16, m_ferunData.shrstr2[2] / ConvertLen, m_ferunData.ABBR15, m_ferunData.ABBR16);
                m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);

                m_ferunData.pr_buf = string.Format(CD4SCN.scns[283], m_ferunData.max_press / ConvertPress, m_ferunData.ABBR2, m_ferunData.ABBR0, m_ferunData.shrstr1[4] / ConvertLen, m_ferunData.ABBR15, m_ferunData.ABBR16, m_ferunData.shrstr2[4] / ConvertLen, m_ferunData.ABBR15, m_ferunData.ABBR16);
                m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);

                // dowels and the allowables come from ftg3m, so their values are those of its last
                // run.
                m_ferunData.pr_buf = string.Format(CD4SCN.scns[284], m_ferunData.dowels, m_ferunData.maxall1 / ConvertLen, m_ferunData.ABBR15, m_ferunData.ABBR16, m_ferunData.maxall2 / ConvertLen, m_ferunData.ABBR15, m_ferunData.ABBR16);
                m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);

                m_ferunData.m_CFnPrint.fnprint("}");
                /* FIRST GENERAL OUTPUT */
                /* USER INPUTS */


                /* THE FIRST FEW STATEMENTS CHECK TO SEE IF THE UPPER BOUND HAS BEEN CONTROLLED BY THE */
                /* USER INPUTS OR BY THE PROGRAM. THE BOUNDARIES USED WERE F.XMIN, F.XMAX, MINDPTH AND THE */
                /* COLUMN DIMENSIONS. IF THE DIMENSION WAS EQUAL TO ONE OR MORE OF THESE VALUES WE HAVE A */
                /* FLAG. IF THE DIMENSION QUALIFIED AS A REASON FOR THE FOOTING TO BE THIS HIGH THEN THE */
                /* TWO DIMENSIONS FLAGS ARE SET. THIS CODE CHECKS TO SEE WHAT PARAMETER CONTROLLED THE */
                /* X DIMENSIOIN. WHICHEVER ONE IS TRUE IS THE ONE THAT WAS A CONTROL MECHANISM FOR THIS */
                /* DIMENSION. */

                if (!Convert.ToBoolean(m_ferunData.dim1.ftgx))            /* if the x dimension of the footing does not result from a lower limit */
                {
                    /* then this footing was controlled by a minimum value. it is possible to have more */
                    /* than one boundary control the required dimension in which case all the values are checked for */
                    /* is it controlled by the minimum dimension of a footing */
                    if (!Convert.ToBoolean(m_ferunData.dim1.ftgz) && m_ferunData.dim.ftgx == m_ferunData.dflts.zmin)
                    {
                        m_ferunData.pr_buf = CD4SCN.scns[351];
                        m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
                    }
                    else
                    {
                        /* is it controlled by the minimum dimension of a kind of column(its limiting dimensions) */
                        if (!Convert.ToBoolean(m_ferunData.dim1.ftgz) && (m_ferunData.dim.ftgx == m_ferunData.dim1.colx || m_ferunData.dim.ftgx == m_ferunData.dim1.colz))
                        {
                            m_ferunData.pr_buf = CD4SCN.scns[357];
                            m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
                        }
                        else
                        {
                            /* is it controlled by the minimum footing dimension */
                            if (m_ferunData.dim.ftgx == m_ferunData.dflts.xmin)
                            {
                                m_ferunData.pr_buf = CD4SCN.scns[351];
                                m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
                            }
                            else
                            {
                                /* is it controlled by the minimum footing size in reference to the thickness */
                                if (m_ferunData.dim.ftgx == m_ferunData.dim1.mindpth * m_ferunData.dflts.minratx)
                                {
                                    m_ferunData.pr_buf = CD4SCN.scns[359];
                                    m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
                                }
                                else
                                {
                                    /* if none of the above print the default message */
                                    m_ferunData.m_CFnPrint.fnprint("{\\f2\\fs14");
                                    m_ferunData.pr_buf = string.Format(CD4SCN.scns[340], m_ferunData.GoverningColumn[0], m_ferunData.GoverningCombo[0]);
                                    m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
                                    m_ferunData.m_CFnPrint.fnprint("}");
                                }
                            }
                        }
                    }
                }    /* the test for adjustments controlled */
                     /* the following sets of statements are all the same, except for the case of the z dimensions */
                if (!Convert.ToBoolean(m_ferunData.dim1.ftgz))
                {
                    if (!Convert.ToBoolean(m_ferunData.dim1.ftgx) && m_ferunData.dim.ftgz == m_ferunData.dflts.xmin)
                    {
                        m_ferunData.pr_buf = CD4SCN.scns[352];
                        m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
                    }
                    else
                    {
                        if (!Convert.ToBoolean(m_ferunData.dim1.ftgx) && (m_ferunData.dim.ftgz == m_ferunData.dim1.colz || m_ferunData.dim.ftgz == m_ferunData.dim1.colx))
                        {
                            m_ferunData.pr_buf = CD4SCN.scns[358];
                            m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
                        }
                        else
                        {
                            if (m_ferunData.dim.ftgz == m_ferunData.dflts.zmin)
                            {
                                m_ferunData.pr_buf = CD4SCN.scns[352];
                                m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
                            }
                            else
                            {
                                if (m_ferunData.dim.ftgz == m_ferunData.dim1.mindpth * m_ferunData.dflts.minratz)
                                {
                                    m_ferunData.pr_buf = CD4SCN.scns[360];
                                    m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
                                }
                                else
                                {
                                    m_ferunData.m_CFnPrint.fnprint("{\\f2\\fs14");
                                    m_ferunData.pr_buf = string.Format(CD4SCN.scns[341], m_ferunData.GoverningColumn[1], m_ferunData.GoverningCombo[1]);
                                    m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
                                    m_ferunData.m_CFnPrint.fnprint("}");
                                }
                            }
                        }
                    }
                }
                if (!Convert.ToBoolean(m_ferunData.dim1.ftgx) || !Convert.ToBoolean(m_ferunData.dim1.ftgz))
                {
                    // The checks run in order, so the first match decides which reason is printed
                    // for the thickness.
                    if (m_ferunData.ftgdepth == m_ferunData.dim1.mindpth)
                    {
                        m_ferunData.pr_buf = CD4SCN.scns[353];
                        m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
                    }
                    else
                    {
                        // ftg3m clears ThickControlByRatios whenever shear deepens the footing.
                        // The shear-governed line then names GoverningColumn[2] and
                        // GoverningCombo[2].
                        if (m_ferunData.ThickControlByRatios == 1)
                        {
                            m_ferunData.pr_buf = CD4SCN.scns[361];
                            m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
                        }
                        else
                        {
                            m_ferunData.m_CFnPrint.fnprint("{\\f2\\fs14");
                            m_ferunData.pr_buf = string.Format(CD4SCN.scns[342], m_ferunData.GoverningColumn[2], m_ferunData.GoverningCombo[2]);
                            m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
                            m_ferunData.m_CFnPrint.fnprint("}");
                        }
                    }
                }

                /* THESE PARAMETERS CONTROL BECAUSE THE PRESSURE CANNOT EXCEED THE ALLOWABLE PRESSURE CAUSED B */
                /* THE COMBINATION OF LOADS ON THE FOOTING. THIS PARAMETER CANNOT BE CONTROLLED BY WHICH COLUMN */
                /* IS GOVERNING. */
                m_ferunData.m_CFnPrint.fnprint("{\\f2\\fs14");
                m_ferunData.pr_buf = string.Format(CD4SCN.scns[350], m_ferunData.GoverningColumn[9], m_ferunData.GoverningCombo[9]);
                m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
                m_ferunData.m_CFnPrint.fnprint("}");

                /* END OF ADJUST CODE PRINTOUT */
                /* ---------------------------------------------------------- */

                /* SEE IF THE FOOTING IS ADEQUATE. */
                if (!Convert.ToBoolean(m_ferunData.chkftg))
                {
                    // An empty w is shown as "Minimum Values".
                    if (string.Compare(m_ferunData.w, "", true) == 0)
                    {
                        m_ferunData.w = "Minimum Values";
                    }
                    // Both branches open a group that the "}" after them closes.
                    m_ferunData.m_CFnPrint.fnprint("{\\f2\\fs14");
                    m_ferunData.pr_buf = string.Format(CD4SCN.scns[285], m_ferunData.w);
                    m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
                }
                else
                {
                    m_ferunData.pr_buf = "{\\f2\\fs14   Footing is Adequate\\par\\par";
                    m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
                }    /* report footing if pressure adequate */

                m_ferunData.m_CFnPrint.fnprint("}");
                return 1;
            }
            catch (Exception ex5)
            {
                m_ferunData.gMessageText = ex5.Message;
                return -1;
            }
        }
    }
}
