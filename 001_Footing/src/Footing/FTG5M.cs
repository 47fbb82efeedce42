/*
 * Checks a footing against sliding for each load combination and column flagged in gmax, and
 * writes an RTF report through the shared print object. The constructor binds to the ferunData
 * singleton, which supplies every input and receives the governing column ids, the text buffer and
 * any error message. ftg5m builds net quadrant plan areas and a friction resistance. Where the
 * factored horizontal load exceeds friction, it steps extra depth separately for the x and z load
 * components until passive soil resistance plus that direction's share of friction covers the
 * load. The largest depth found for each direction is then printed.
 */
using System;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Windows;

namespace Footing
{
    public class FTG5M
    {
        /// <summary>
        /// Shared singleton. ftg5m reads all inputs from it and writes GoverningColumn, pr_buf and
        /// gMessageText back to it.
        /// </summary>
        ferunData m_ferunData;

        public FTG5M()
        {
            try
            {
                m_ferunData = ferunData.Instance;
            }

            catch (Exception)
            {
                // Rethrows unchanged, so a failure getting the singleton reaches the caller.
                throw;
            }
        }
        public void ftg5m()
        {
            try
            {
                // setup
                int a;
                int i;
                double slddepth, area1, area2, area3, area4, ftgload_inmid;
                double rpos, mpos, theta, sqrtpos;
                // Height of soil above the footing. It feeds the soil weight term and the
                // mid-depth of the passive face.
                slddepth = m_ferunData.totdepth - m_ferunData.ftgdepth;
                ftgload_inmid = m_ferunData.d5 * m_ferunData.d6 / 4.0;
                // Plan areas of the four quadrants around the column, which sits colofx and colofz
                // off the footing centre. For example, ftgx=10 and colofx=1 give x-widths of 4 and
                // 6, and the four areas still sum to ftgx*ftgz.
                area1 = (m_ferunData.dim.ftgx / 2.0 - m_ferunData.dim.colofx) * (m_ferunData.dim.ftgz / 2.0 - m_ferunData.dim.colofz);
                area2 = (m_ferunData.dim.ftgx / 2.0 - m_ferunData.dim.colofx) * (m_ferunData.dim.ftgz / 2.0 + m_ferunData.dim.colofz);
                area3 = (m_ferunData.dim.ftgx / 2.0 + m_ferunData.dim.colofx) * (m_ferunData.dim.ftgz / 2.0 + m_ferunData.dim.colofz);
                area4 = (m_ferunData.dim.ftgx / 2.0 + m_ferunData.dim.colofx) * (m_ferunData.dim.ftgz / 2.0 - m_ferunData.dim.colofz);
                // A quarter of d5*d6 comes off each quadrant, so the four net areas together lose
                // d5*d6 once.
                area1 -= ftgload_inmid;
                area2 -= ftgload_inmid;
                area3 -= ftgload_inmid;
                area4 -= ftgload_inmid;

                double frang, sfregn, wts;
                double csmfc_;
                // Largest extra depths found so far: csrfc_ for x loads, csmfc_ for z loads. Zero
                // means no pair needed any.
                double csrfc_ = csmfc_ = 0.0;
                // Columns run from 1 to MaxNumColumns inclusive. Only pairs whose gmax entry
                // converts to true are checked.
                for (i = 0; i < m_ferunData.gNumLoadCombos; i++)
                    for (a = 1; a <= m_ferunData.MaxNumColumns; a++)
                        if (Convert.ToBoolean(m_ferunData.gmax[i, a]))
                        {
                            // Resultant horizontal load of column a. For example, hld_x=3 and
                            // hld_z=4 give 5.
                            sqrtpos = Math.Sqrt(m_ferunData.hld_x[a] * m_ferunData.hld_x[a]  + m_ferunData.hld_z[a] * m_ferunData.hld_z[a]);
                            // Friction resistance is hsoilfr times the total vertical weight: the
                            // combination load, d8, the per-quadrant ftgld loads and the soil over
                            // all four net areas.
                            wts = m_ferunData.dflts.hsoilfr  * (m_ferunData.w_[i, a] + m_ferunData.d8 + m_ferunData.lds.ftgld[1] * area1 + m_ferunData.lds.ftgld[2] * area2 + m_ferunData.lds.ftgld[3] * area3 + m_ferunData.lds.ftgld[4] * area4 + m_ferunData.dflts.sl_den * slddepth *(area1 + area2 + area3 + area4));
                            // Extra depth is searched only when slidefos times the resultant
                            // exceeds friction. Otherwise this pair contributes nothing.
                            if (m_ferunData.dflts.slidefos * sqrtpos > wts)
                            {
                                rpos = 0.0;
                                // frang is the square of tan(PI/4 + sl_frang/2), so sl_frang is
                                // taken in radians.
                                frang = Math.Tan(Math.PI / 4.0 + (m_ferunData.dflts.sl_frang  /2.0));
                                frang *= frang;
                                theta = Math.Abs(m_ferunData.hld_x[a]);
                                // Steps rpos by ldkey until two terms together reach slidefos
                                // times the x load. The first is passive resistance on a face ftgz
                                // wide and ftgdepth+rpos high, using the pressure at that face's
                                // mid-depth. The second is the x share of friction,
                                // wts*(hld_x/sqrtpos)^2, which is 9/25 of wts for loads 3 and 4.
                                while (true)
                                {
                                    sfregn = (m_ferunData.dflts.sl_den * frang * (slddepth + (m_ferunData.ftgdepth + rpos) / 2.0) + 2.0 * m_ferunData.dflts.sl_cohn) * (m_ferunData.ftgdepth + rpos) *  m_ferunData.dim.ftgz;
                                    // A zero x load exits at once, leaving rpos at zero.
                                    if ((theta == 0.0) || (sfregn + wts * theta * theta / sqrtpos / sqrtpos >= m_ferunData.dflts.slidefos * theta))
                                        break;
                                    rpos += m_ferunData.dflts.ldkey ;
                                }
                                mpos = 0.0;
                                theta = Math.Abs(m_ferunData.hld_z[a]);
                                // Same search for the z load, on a face ftgx wide.
                                while (true)
                                {
                                    sfregn = (m_ferunData.dflts.sl_den * frang * (slddepth + (m_ferunData.ftgdepth  + mpos) / 2.0) + 2.0 * m_ferunData.dflts.sl_cohn) * (m_ferunData.ftgdepth + mpos) * m_ferunData.dim.ftgx;
                                    if ((theta == 0.0) || (sfregn + wts * theta * theta / sqrtpos / sqrtpos >= m_ferunData.dflts.slidefos * theta))
                                        break;
                                    mpos += m_ferunData.dflts.ldkey  ;
                                }
                                // Keeps the maximum over all pairs and records that column's
                                // lds.LoadId in GoverningColumn[8] for x or [7] for z. The strict
                                // comparison keeps the first pair on ties.
                                if (csrfc_ < rpos)
                                {
                                    csrfc_ = rpos;
                                    m_ferunData.GoverningColumn[8] = m_ferunData.lds.LoadId[a];
                                }
                                if (csmfc_ < mpos)
                                {
                                    csmfc_ = mpos;
                                    m_ferunData.GoverningColumn[7] = m_ferunData.lds.LoadId[a];
                                }
                            }
                        }
                m_ferunData.m_CFnPrint.fnprint(CD4SCN.scns[325]);
                // Convert.ToBoolean on a double is true for any non-zero value, so this branch
                // runs only when no pair needed extra depth.
                if (!Convert.ToBoolean(csmfc_) && !Convert.ToBoolean(csrfc_))
                {
                    m_ferunData.pr_buf = CD4SCN.scns[326];
                    m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
                }
                else
                {
                    // Two report columns are printed, z result first, then x. RTF groups select
                    // font 2 at fs14 (7 points), and tabs align the second column, with extra
                    // spaces when the first column is absent.
                    if (Convert.ToBoolean(csmfc_))
                    {
                        m_ferunData.m_CFnPrint.fnprint("{\\f2\\fs14");
                        m_ferunData.pr_buf = String.Format(CD4SCN.scns[338], m_ferunData.GoverningColumn[7]);
                        m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
                        m_ferunData.m_CFnPrint.fnprint("}");
                        if (Convert.ToBoolean(csrfc_))
                            m_ferunData.m_CFnPrint.fnprint(" ");
                    }
                    else
                    {
                        m_ferunData.pr_buf = CD4SCN.scns[339];
                        m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
                    }
                    if (Convert.ToBoolean(csrfc_))
                    {
                        if (Convert.ToBoolean(csmfc_))
                            m_ferunData.m_CFnPrint.fnprint("{\\f2\\fs14\t");
                        else
                            m_ferunData.m_CFnPrint.fnprint("{\\f2\\fs14   \t\t\t");
                        m_ferunData.pr_buf = String.Format(CD4SCN.scns[338], m_ferunData.GoverningColumn[8]);
                        m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
                        m_ferunData.m_CFnPrint.fnprint("}");
                    }
                    // The second row prints the depths themselves, divided by CONV0 and labelled
                    // with ABBR0.
                    m_ferunData.m_CFnPrint.fnprint("\\par");
                    if (Convert.ToBoolean(csmfc_))
                    {
                        m_ferunData.m_CFnPrint.fnprint("{\\f2\\fs14");
                        m_ferunData.pr_buf = String.Format(CD4SCN.scns[327], csmfc_ / m_ferunData.CONV0, m_ferunData.ABBR0);
                        m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
                        m_ferunData.m_CFnPrint.fnprint("}");
                    }
                    else
                    {
                        m_ferunData.pr_buf = String.Format("{0,-64}", CD4SCN.scns[328]);
                        m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
                        m_ferunData.pr_buf = String.Format("{0}", "            ");
                    }
                    if (Convert.ToBoolean(csrfc_))
                    {
                        if (Convert.ToBoolean(csmfc_))
                            m_ferunData.m_CFnPrint.fnprint("{\\f2\\fs14\t");
                        else
                            m_ferunData.m_CFnPrint.fnprint("{\\f2\\fs14      \t\t\t");
                        m_ferunData.pr_buf = String.Format(CD4SCN.scns[327], csrfc_ / m_ferunData.CONV0, m_ferunData.ABBR0);
                        m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
                        m_ferunData.m_CFnPrint.fnprint("}");
                        m_ferunData.m_CFnPrint.fnprint("\\par");
                    }
                    else
                    {
                        m_ferunData.pr_buf = String.Format("{0}", CD4SCN.scns[328]);
                        m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
                    }
                    m_ferunData.m_CFnPrint.fnprint("\\par\\par");
                }
            }
            catch (Exception ex)
            {
                // Errors are not rethrown. The message is left in gMessageText, and any report
                // text already printed stays.
                m_ferunData.gMessageText = ex.Message;
            }
        }

    }
}
