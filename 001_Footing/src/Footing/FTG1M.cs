/*
 * Turns per-column service loads into resultants for every load combination and stores them in the
 * shared ferunData arrays for later footing steps. ftg1m first flags chkftg when both footing
 * dimensions are nonzero, seeds gmax, u_ and w_, then calls SetWorkingFactors to build a sign-only
 * copy of each combination's factors. For each combination a (from 0) and column b (from 1) it
 * forms the negated factored vertical sum u_, the factored X moment sum t_ and the negated Z
 * moment sum v_, then the same three values w_, x_ and y_ using the sign-only factors, and divides
 * each moment by its vertical sum. Any exception is reported through gMessageText with a -1
 * return; success returns 1.
 */
using System;
using System.Windows.Forms;


namespace Footing
{
    public class FTG1M
    {
        private ferunData m_ferunData;

        /// <summary>
        /// One entry per load combination, rebuilt by SetWorkingFactors on each ftg1m call; each
        /// load case holds only -1, 0 or 1.
        /// </summary>
        private CombFactors[] pWorkingFactors;

        #region "Constructors"

        public FTG1M()
        {
            try
            {
                m_ferunData = ferunData.Instance;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion


        /// <summary>
        /// Dead becomes -1 only when its factor is negative and 1 otherwise, a zero factor
        /// included, so dead load always takes part; every other case keeps the sign of its factor,
        /// with zero staying 0. Factors Dead 0, Live 1.6 and Wind -1.0 give 1, 1 and -1.
        /// </summary>
        private void SetWorkingFactors()
        {
            // Needs pLoadFactors to hold at least gNumLoadCombos entries.
            pWorkingFactors = new CombFactors[m_ferunData.gNumLoadCombos];
            for (int i = 0; i < m_ferunData.gNumLoadCombos; i++)
            {
                pWorkingFactors[i] = new CombFactors();

                if (m_ferunData.pLoadFactors[i].Dead == 0)
                    pWorkingFactors[i].Dead = 1;
                else
                {
                    if (m_ferunData.pLoadFactors[i].Dead < 0)
                        pWorkingFactors[i].Dead = -1;
                    else
                        pWorkingFactors[i].Dead = 1;
                }

                if (m_ferunData.pLoadFactors[i].Live == 0)
                    pWorkingFactors[i].Live = 0;
                else
                {
                    if (m_ferunData.pLoadFactors[i].Live < 0)
                        pWorkingFactors[i].Live = -1;
                    else
                        pWorkingFactors[i].Live = 1;
                }

                if (m_ferunData.pLoadFactors[i].Wind == 0)
                    pWorkingFactors[i].Wind = 0;
                else
                {
                    if (m_ferunData.pLoadFactors[i].Wind < 0)
                        pWorkingFactors[i].Wind = -1;
                    else
                        pWorkingFactors[i].Wind = 1;
                }

                if (m_ferunData.pLoadFactors[i].Seismic == 0)
                    pWorkingFactors[i].Seismic = 0;
                else
                {
                    if (m_ferunData.pLoadFactors[i].Seismic < 0)
                        pWorkingFactors[i].Seismic = -1;
                    else
                        pWorkingFactors[i].Seismic = 1;
                }

                if (m_ferunData.pLoadFactors[i].Roof == 0)
                    pWorkingFactors[i].Roof = 0;
                else
                {
                    if (m_ferunData.pLoadFactors[i].Roof < 0)
                        pWorkingFactors[i].Roof = -1;
                    else
                        pWorkingFactors[i].Roof = 1;
                }
            }
        }


        public int ftg1m()
        {
            try
            {
                // Nonzero ftgx and ftgz set chkftg to 1; otherwise chkftg is left as it was.
                if (System.Convert.ToBoolean(m_ferunData.dim.ftgx) && System.Convert.ToBoolean(m_ferunData.dim.ftgz))
                    m_ferunData.chkftg = 1;

                // Seeds gmax to 1 and both divisors to 100 for each combination and for columns 1
                // to MaxNumColumns.
                for (int a = 0; a < m_ferunData.gNumLoadCombos; a++)
                {
                    for (int b = 1; b <= m_ferunData.MaxNumColumns; b++)
                    {
                        m_ferunData.gmax[a, b] = 1;
                        m_ferunData.u_[a, b] = m_ferunData.w_[a, b] = 100;
                    }
                }


                SetWorkingFactors();

                //loop through each column and each load combination, setting the 
                //forces equals sum of forces * factors + eccentricity * forces * factors.
                for (int a = 0; a < m_ferunData.gNumLoadCombos; a++)
                {
                    for (int b = 1; b <= m_ferunData.MaxNumColumns; b++)
                    {
                        // With Dead 1.2, Live 1.6, other factors 0, VertLd 10 and VertLive 5, u_ =
                        // -12 - 8 = -20.
                        m_ferunData.u_[a, b] = -(m_ferunData.pLoadFactors[a].Dead * m_ferunData.lds.VertLd[b])
                                                      - m_ferunData.pLoadFactors[a].Live * m_ferunData.lds.VertLive[b]
                                                      - m_ferunData.pLoadFactors[a].Roof * m_ferunData.lds.VertRoof[b]
                                                      - m_ferunData.pLoadFactors[a].Wind * m_ferunData.lds.VertWind[b]
                                                      - m_ferunData.pLoadFactors[a].Seismic * m_ferunData.lds.VertSeismic[b];

                        // With XDead 4 and XLive 2 and the same factors, t_ = 4.8 + 3.2 = 8.
                        m_ferunData.t_[a, b] = m_ferunData.pLoadFactors[a].Dead * m_ferunData.lds.XDead[b]
                                                     + m_ferunData.pLoadFactors[a].Live * m_ferunData.lds.XLive[b]
                                                     + m_ferunData.pLoadFactors[a].Roof * m_ferunData.lds.XRoof[b]
                                                     + m_ferunData.pLoadFactors[a].Wind * m_ferunData.lds.XWind[b]
                                                     + m_ferunData.pLoadFactors[a].Seismic * m_ferunData.lds.XSeismic[b];
                        m_ferunData.v_[a, b] = -(m_ferunData.pLoadFactors[a].Dead * m_ferunData.lds.ZDead[b])
                                                      - m_ferunData.pLoadFactors[a].Live * m_ferunData.lds.ZLive[b]
                                                      - m_ferunData.pLoadFactors[a].Roof * m_ferunData.lds.ZRoof[b]
                                                      - m_ferunData.pLoadFactors[a].Wind * m_ferunData.lds.ZWind[b]
                                                      - m_ferunData.pLoadFactors[a].Seismic * m_ferunData.lds.ZSeismic[b];
                        // Same sums with the sign-only factors; for the example above w_ = -(10 +
                        // 5) = -15.
                        m_ferunData.w_[a, b] = -(pWorkingFactors[a].Dead * m_ferunData.lds.VertLd[b])
                                                      - pWorkingFactors[a].Live * m_ferunData.lds.VertLive[b]
                                                      - pWorkingFactors[a].Roof * m_ferunData.lds.VertRoof[b]
                                                      - pWorkingFactors[a].Wind * m_ferunData.lds.VertWind[b]
                                                      - pWorkingFactors[a].Seismic * m_ferunData.lds.VertSeismic[b];

                        m_ferunData.x_[a, b] = pWorkingFactors[a].Dead * m_ferunData.lds.XDead[b]
                                                     + pWorkingFactors[a].Live * m_ferunData.lds.XLive[b]
                                                     + pWorkingFactors[a].Roof * m_ferunData.lds.XRoof[b]
                                                     + pWorkingFactors[a].Wind * m_ferunData.lds.XWind[b]
                                                     + pWorkingFactors[a].Seismic * m_ferunData.lds.XSeismic[b];

                        m_ferunData.y_[a, b] = -(pWorkingFactors[a].Dead * m_ferunData.lds.ZDead[b])
                                                     - pWorkingFactors[a].Live * m_ferunData.lds.ZLive[b]
                                                     - pWorkingFactors[a].Roof * m_ferunData.lds.ZRoof[b]
                                                     - pWorkingFactors[a].Wind * m_ferunData.lds.ZWind[b]
                                                     - pWorkingFactors[a].Seismic * m_ferunData.lds.ZSeismic[b];
                        // Clears Equation on the working copy only; the Equation in pLoadFactors
                        // is left unchanged.
                        pWorkingFactors[a].Equation = "";

                        // A vertical sum of exactly zero is replaced by 100 before the divisions
                        // below, so the ratios stay finite and the moment is divided by 100
                        // instead.
                        if (m_ferunData.u_[a, b] == 0)
                            m_ferunData.u_[a, b] = 100;
                        if (m_ferunData.w_[a, b] == 0)
                            m_ferunData.w_[a, b] = 100;

                        // Continuing the example, t_ becomes 8 / -20 = -0.4, and x_ becomes 6 /
                        // -15 = -0.4.
                        m_ferunData.t_[a, b] = m_ferunData.t_[a, b] / m_ferunData.u_[a, b];
                        m_ferunData.v_[a, b] = m_ferunData.v_[a, b] / m_ferunData.u_[a, b];
                        m_ferunData.x_[a, b] = m_ferunData.x_[a, b] / m_ferunData.w_[a, b];
                        m_ferunData.y_[a, b] = m_ferunData.y_[a, b] / m_ferunData.w_[a, b];
                        // Horizontal loads are copied unfactored per column and are rewritten with
                        // the same values for every combination.
                        m_ferunData.hld_x[b] = m_ferunData.lds.XHoriz[b];
                        m_ferunData.hld_z[b] = m_ferunData.lds.ZHoriz[b];
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                // Any exception, including an index out of range when an array is shorter than
                // gNumLoadCombos or MaxNumColumns, becomes a message and a -1 return instead of
                // propagating.
                m_ferunData.gMessageText = ex.Message;
                return -1;
            }
        }
    }
}
