/*
 * Finds a starting footing size that carries the largest sign-factored vertical load, and rejects
 * the run when that size passes the allowed maximum. ftg2m first derives column-plus-base-plate
 * widths d5 and d6, seeds the area and the half-widths e8 and e9 from the minimum dimensions, then
 * enlarges them from the w_ values written by FTG1M.ftg1m, which must run first. A half-width over
 * a maximum sets gMessageText to scns[286] and returns -1; success returns 1.
 */
using System;
using System.Windows.Forms;


namespace Footing
{
    public class FTG2M
    {
        private ferunData m_ferunData;

        #region "Constructors"

        public FTG2M()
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



        public int ftg2m()
        {
            try
            {
            #region "Initial Sizing"


                // With both base plate sizes nonzero, d5 and d6 average the column and plate
                // widths; a zero colz uses colx scaled by 0.8862 in both directions.
                if (System.Convert.ToBoolean(m_ferunData.dim.basx) && System.Convert.ToBoolean(m_ferunData.dim.basz))
                {
                    if (!System.Convert.ToBoolean(m_ferunData.dim.colz))
                    {
                        m_ferunData.d5 = ((0.8862 * m_ferunData.dim.colx) + m_ferunData.dim.basx) / 2.0;
                        m_ferunData.d6 = ((0.8862 * m_ferunData.dim.colx) + m_ferunData.dim.basz) / 2.0;
                    }
                    else
                    {
                        m_ferunData.d5 = (m_ferunData.dim.colx + m_ferunData.dim.basx) / 2.0;
                        m_ferunData.d6 = (m_ferunData.dim.colz + m_ferunData.dim.basz) / 2.0;

                    }
                }
                else
                {
                    // Without a base plate the column size alone is used, again scaling colx by
                    // 0.8862 when colz is zero.
                    if (m_ferunData.dim.colz == 0)
                        m_ferunData.d5 = m_ferunData.d6 = 0.8862 * m_ferunData.dim.colx;
                    else
                    {
                        m_ferunData.d5 = m_ferunData.dim.colx;
                        m_ferunData.d6 = m_ferunData.dim.colz;
                    }
                }

                m_ferunData.ftgdepth = m_ferunData.dim.mindpth;
                m_ferunData.totdepth = m_ferunData.dflts.ftgcovr;
               
                m_ferunData.ftgarea = m_ferunData.dflts.xmin * m_ferunData.dflts.zmin;

                m_ferunData.e8 = m_ferunData.dflts.zmin / 2;
                m_ferunData.e9 = m_ferunData.dflts.xmin / 2;
            #endregion

            #region "Resizing"

                // Area grows to the largest |w_| / sba; w_ = -300 with sba = 3 gives 100, which
                // replaces a smaller xmin * zmin such as 36.
                for (int a = 0; a < m_ferunData.gNumLoadCombos; a++)
                    for (int b = 1; b <= m_ferunData.MaxNumColumns; b++)
                        m_ferunData.ftgarea = Math.Max(m_ferunData.ftgarea, Math.Abs(m_ferunData.w_[a, b]) / m_ferunData.dim.sba);


                // Half-width e8 must cover the column offset plus half of d6, and the area spread
                // over xmax.
                m_ferunData.e8 = Math.Max(Math.Abs(m_ferunData.dim.colofz) + m_ferunData.d6 / 2.0, m_ferunData.e8);
                m_ferunData.e8 = Math.Max(m_ferunData.e8, m_ferunData.ftgarea / m_ferunData.dflts.xmax / 2.0);
            
                // Dividing by 1.999 lets a half-width exceed half the maximum slightly: zmax 10
                // gives a limit of about 5.0025; each of e8 and e9 is checked against both maxima.
                if (m_ferunData.e8 > m_ferunData.dflts.zmax / (2.0 - .001))
                {
                    m_ferunData.gMessageText = CD4SCN.scns[286];
                    return -1;
                }

                if (m_ferunData.e8 > m_ferunData.dflts.xmax / (2.0 - .001))
                {
                    m_ferunData.gMessageText = CD4SCN.scns[286];
                    return -1;
                }

            
                m_ferunData.e9 = Math.Max(Math.Abs(m_ferunData.dim.colofx) + m_ferunData.d5 / 2.0, m_ferunData.e9);
                m_ferunData.e9 = Math.Max(m_ferunData.e9, m_ferunData.ftgarea / m_ferunData.dflts.zmax / 2.0);


                if (m_ferunData.e9 > m_ferunData.dflts.xmax / (2.0 - .001))
                {
                    m_ferunData.gMessageText = CD4SCN.scns[286];
                    return -1;
                }

                if (m_ferunData.e9 > m_ferunData.dflts.zmax / (2.0 - .001))
                {
                    m_ferunData.gMessageText = CD4SCN.scns[286];
                    return -1;
                }

            #endregion

                return 1;
            }
            catch (Exception ex)
            {
                m_ferunData.gMessageText = ex.Message;
                return -1;
            }
        }
    }
}
