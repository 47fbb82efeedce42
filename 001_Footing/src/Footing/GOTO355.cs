/*
 * Runs one step of the footing check loop for combination g and column h, changing the shared
 * ferunData state and telling the caller where to go next by its return value. With flag 1 it acts
 * as a state machine on b9: values 0 to 2 run the x bearing check, 3 and 4 the z check, and 5 the
 * check of a negative column load against dead weight and soil resistance. Each passing step
 * advances b9. With other flags it either enlarges the footing or, when chkftg is set and flag is
 * not 3, calls FIND_PRESS in failing mode and builds the failure message. An exceeded plan ratio
 * deepens the footing; otherwise x, z or both plan sizes are rounded up to lenginc. Returns 1 to
 * go on, 2 after case 5 or an unmatched b9, 3 for a failing load or a thickness increase, 0 when
 * chkftg is set and flag is 3, and GlobalData.ERR otherwise.
 */
using System;
using System.Linq;

namespace Footing
{
    public class GOTO355
    {
        /// <summary>
        /// Points at the object returned by ferunData.Instance; all inputs and results of goto355
        /// go through it.
        /// </summary>
        private ferunData m_ferunData;

        public GOTO355()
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
        ///this routine takes the bearing capacities and checks the thicknesses of the footings, if the
        ///loads pass through 355 then the worst failing load is carried on to label970
        ///as the max failing load.  the g subscript refers to the group number and the h subscript
        ///is the column number
        ///</summary>
        public int goto355(int flag, ref int b9, int g, int h)
        {
            string[] sc1 = new string[6];
            string[] sc2 = new string[6];
            double q2;
            double q3;
            double d8;
            double qa1;
            double d9;
            double v;
            double uboverd;
            double phi;
            double tanphi;
            double width;
            double depth;
            double KqFACTOR;
            double KyFACTOR;
            // s8 is the soil depth above the footing, clamped at zero; it feeds the soil weight in
            // d8 and the embedment terms of d9.
            double s8 = m_ferunData.totdepth - m_ferunData.ftgdepth;
            s8 = Math.Max(s8, 0.0);
            double slPhiAngleDEG = m_ferunData.dflts.sl_frang / 0.01745329252;  // in degrees for the table below; the trigonometry takes dflts.sl_frang, in radians
            double Cohesion = m_ferunData.dflts.sl_cohn;

            // b9 is updated by ref, so a caller that passes it back runs the x check, then the z
            // check, then case 5.
            if (flag == 1)//calling function refers to 355
            {
                switch (b9)//depending on where kfoot is, w_repx, w_repz, w_qa1, w_qa2, w_qa3 are calculated
                {
                    case 0:
                    case 1:
                    case 2:
                        // b9 is set to 2 before the check, so after a failure it stays at 2 and a
                        // repeat call redoes the x check; success moves it to 3.
                        b9 = 2;
                        // This local d8 is not the field m_ferunData.d8 it includes: soil over the
                        // footing plan plus the fields d8 and s1, all times f; a positive w_[0,h]
                        // adds f times that load.
                        d8 = m_ferunData.f * (s8 * m_ferunData.dflts.sl_den * m_ferunData.dim.ftgx * m_ferunData.dim.ftgz + m_ferunData.d8 + m_ferunData.s1); //deadload calculation
                        if (m_ferunData.w_[0, h] > 0)
                        {
                            d8 += m_ferunData.f * m_ferunData.w_[0, h];
                        }
                        // When q1 falls more than 1 below d8, overfos applies only to the q1 - d8
                        // part: q1 10, d8 20, overfos 1.5 and field q3 2 give |(-15 + 20)·2| = 10;
                        // otherwise all of q1 is factored, so q1 30 gives |2·30|·1.5 = 90.
                        if ((m_ferunData.q1 - d8) < -1.0)
                        {
                            q3 = Math.Abs(((m_ferunData.q1 - d8) * m_ferunData.dflts.overfos + d8) * m_ferunData.q3);
                        }
                        else
                        {
                            q3 = Math.Abs(m_ferunData.q3 * m_ferunData.q1) * m_ferunData.dflts.overfos;
                        }
                        // The capacity side is q1 times half of ftgx; when it is below q3, w gets
                        // scns[303] and 3 is returned.
                        qa1 = m_ferunData.q1 * m_ferunData.dim.ftgx / 2.0;
                        if (qa1 < q3)//x bearing capacity check
                        {
                            m_ferunData.w = CD4SCN.scns[303];
                            return 3;
                        }
                        else
                        {
                            b9 = 3;
                            return 1;
                        }

                    case 3:
                    case 4:
                        // Same sequence as the x case, using field q2 and half of ftgz; b9 moves
                        // from 4 to 5 on success.
                        b9 = 4;
                        d8 = m_ferunData.f * (s8 * m_ferunData.dflts.sl_den * m_ferunData.dim.ftgx * m_ferunData.dim.ftgz + m_ferunData.d8 + m_ferunData.s1);
                        if (m_ferunData.w_[0, h] > 0)
                        {
                            d8 += m_ferunData.f * m_ferunData.w_[0, h];
                        }

                        if ((m_ferunData.q1 - d8) < -1.0)
                        {
                            q2 = Math.Abs(((m_ferunData.q1 - d8) * m_ferunData.dflts.overfos + d8) * m_ferunData.q2);
                        }
                        else
                        {
                            q2 = Math.Abs(m_ferunData.q2 * m_ferunData.q1) * m_ferunData.dflts.overfos;
                        }

                        qa1 = m_ferunData.q1 * m_ferunData.dim.ftgz / 2.0;
                        if (qa1 < q2)//z - bearing capacity check
                        {
                            m_ferunData.w = CD4SCN.scns[303];
                            return 3;       // worst failing load is carried on to label970
                        }
                        else
                        {
                            b9 = 5;
                            return 1;
                        }

                    case 5:
                        // v is the column load for combination g; unless it equals 100 exactly, a
                        // positive w_[0,h] is taken off, scaled by f.
                        v = m_ferunData.w_[g, h];
                        if (v != 100 && m_ferunData.w_[0, h] > 0)
                        {
                            v -= m_ferunData.f * m_ferunData.w_[0, h];
                        }
                        // Only a negative v (or NaN, which !(v >= 0) also admits) is checked; any
                        // other v goes straight to return 2.
                        if (!(v >= 0))
                        {
                            d8 = m_ferunData.f * (s8 * m_ferunData.dflts.sl_den * m_ferunData.dim.ftgx * m_ferunData.dim.ftgz + m_ferunData.d8 + m_ferunData.s1);//dead load calculation
                            // phi is 45° + φ/2 in radians, from sl_frang; KyFACTOR multiplies its
                            // tangent by tan(2φ/3).
                            phi = 0.7853981633974483 + (m_ferunData.dflts.sl_frang / 2.0);
                            tanphi = Math.Tan(phi);
                            KyFACTOR = tanphi * Math.Tan((2.0 * m_ferunData.dflts.sl_frang) / 3.0);
                            // depth is the larger plan size and the field l the smaller; l stays
                            // set on the shared object after this call.
                            depth = Math.Max(m_ferunData.dim.ftgx, m_ferunData.dim.ftgz);
                            m_ferunData.l = Math.Min(m_ferunData.dim.ftgx, m_ferunData.dim.ftgz);
                            // Piecewise linear table in degrees, continuous at each bound: for
                            // 32°, uboverd is 4.0 + 0.2·2 = 4.4 and KqFACTOR is 0.15 + 0.02·2 =
                            // 0.19; above 45° the last line is extended.
                            if (slPhiAngleDEG <= 20)
                            {
                                uboverd = 2.5;
                                KqFACTOR = 0.05;
                            }
                            else if (slPhiAngleDEG > 20 && slPhiAngleDEG <= 25)
                            {
                                uboverd = 2.5 + 0.1 * (slPhiAngleDEG - 20);
                                KqFACTOR = 0.05 + 0.01 * (slPhiAngleDEG - 20);
                            }
                            else if (slPhiAngleDEG > 25 && slPhiAngleDEG <= 30)
                            {
                                uboverd = 3.0 + 0.2 * (slPhiAngleDEG - 25);
                                KqFACTOR = 0.1 + 0.01 * (slPhiAngleDEG - 25);
                            }
                            else if (slPhiAngleDEG > 30 && slPhiAngleDEG <= 35)
                            {
                                uboverd = 4.0 + 0.2 * (slPhiAngleDEG - 30);
                                KqFACTOR = 0.15 + 0.02 * (slPhiAngleDEG - 30);
                            }
                            else if (slPhiAngleDEG > 35 && slPhiAngleDEG <= 40)
                            {
                                uboverd = 5.0 + 0.4 * (slPhiAngleDEG - 35);
                                KqFACTOR = 0.25 + 0.02 * (slPhiAngleDEG - 35);
                            }
                            else if (slPhiAngleDEG > 40 && slPhiAngleDEG <= 45)
                            {
                                uboverd = 7.0 + 0.4 * (slPhiAngleDEG - 40);
                                KqFACTOR = 0.35 + 0.03 * (slPhiAngleDEG - 40);
                            }
                            else
                            {
                                uboverd = 9.0 + 0.66666 * (slPhiAngleDEG - 45);
                                KqFACTOR = 0.5 + 0.03333 * (slPhiAngleDEG - 45);
                            }
                            // uboverd becomes a depth limit once scaled by depth, and width grows
                            // with s8 relative to depth.
                            uboverd *= depth;
                            width = 1.0 + KqFACTOR * s8 / depth;
                            // Within the limit d9 uses s8 throughout; deeper, the cohesion term
                            // uses uboverd, the weight term uses (2·s8 - uboverd)·uboverd, and
                            // width is capped at its value for s8 = uboverd.
                            if (s8 <= uboverd)
                            {
                                d9 = 2 * Cohesion * s8 * (depth + m_ferunData.l) + m_ferunData.dflts.sl_den * s8 * s8 * (2.0 * width * depth + m_ferunData.l - depth) * KyFACTOR * Math.Tan(m_ferunData.dflts.sl_frang);
                            }
                            else
                            {
                                width = Math.Min(width, 1.0 + KqFACTOR * uboverd / depth);
                                d9 = (2 * Cohesion * uboverd * (depth + m_ferunData.l)) + m_ferunData.dflts.sl_den * (2 * s8 - uboverd) * (2 * width * depth + m_ferunData.l - depth) * uboverd * KyFACTOR * Math.Tan(m_ferunData.dflts.sl_frang);
                            }

                            if (m_ferunData.w_[0, h] > 0)
                            {
                                d8 += m_ferunData.f * m_ferunData.w_[0, h];
                            }
                            // The check passes with break and return 2 only when d8 alone covers
                            // -v and, after adding f·d9, still covers -v times uplftfos; when d8
                            // alone does not cover -v, d9 is not added and the load fails.
                            if (-v <= d8)
                            {
                                // With chkftg set this path records scns[304] in w and leaves with
                                // 2, the same outcome as the failing path below.
                                if (Convert.ToBoolean(m_ferunData.chkftg))
                                {
                                    m_ferunData.w = CD4SCN.scns[304];
                                    break;
                                }
                                d8 += m_ferunData.f * d9;
                                if (-v * m_ferunData.dflts.uplftfos <= d8)
                                {
                                    break;
                                }
                            }
                            // With chkftg on, break leads to return 2 with scns[304] still in w.
                            m_ferunData.w = CD4SCN.scns[304];//bearing capacity failed
                            if (Convert.ToBoolean(m_ferunData.chkftg))
                                break;
                            return 3;
                            // If the column and footing thicknesses are not checked, the failing load
                            // is the worst failing load, because no other loadings will satisfy the
                            // design with the current footing thickness.  If the footing thickness is
                            // also being checked, try another loading of the column to see if it will
                            // satisfy the current footing thickness, then, if all loads are worst
                            // failing loads, the footing thickness will be increased.
                        }
                        break;
                }//switch

                // Reached from case 5 and from any b9 outside 0 to 5.
                return 2;//next pass through subroutine
            }//if flag=1
            else
            {
                //if footing and column thicknesses are checked or ratios are checked, return
                if (!Convert.ToBoolean(m_ferunData.chkftg) || flag == 3)
                {  //b9 is nones when flag passed in is one.
                    // b9 is reset to 0 so the next flag-1 pass starts at the x check; with chkftg
                    // set this branch is reached only with flag 3, which returns 0 without
                    // resizing.
                    b9 = 0;
                    if (Convert.ToBoolean(m_ferunData.chkftg))
                    {
                        return 0;
                    }
                    //check ratio violation
                    if (m_ferunData.dim.ftgx > m_ferunData.ftgdepth * m_ferunData.dflts.maxratx ||
                        m_ferunData.dim.ftgz > m_ferunData.dflts.maxratz * m_ferunData.ftgdepth)
                    {
                        // A plan size above its max ratio times ftgdepth deepens the footing by
                        // depthinc; slot 2 of the governing arrays matches GlobalData.THICKNESS.
                        m_ferunData.ftgdepth = m_ferunData.ftgdepth + m_ferunData.dflts.depthinc;
                        m_ferunData.GoverningColumn[2] = m_ferunData.lds.LoadId[h];    // governing loads for max required thickness
                        m_ferunData.GoverningCombo[2] = g + 1;
                        // shrstr1 and shrstr2, entries 1 to 5, are cleared on every size change in
                        // this method.
                        for (int i = 1; i <= 5; i++)
                            m_ferunData.shrstr2[i] = 0;
                        for (int i = 1; i <= 5; i++)
                            m_ferunData.shrstr1[i] = 0;
                        // Marks that the thickness was last raised by the ratio rule.
                        m_ferunData.ThickControlByRatios = 1;
                        return 3;
                    }
                    else
                    {

                        // A non-square footing grows one side per call: x unless c6 is 1, then z.
                        if (!Convert.ToBoolean(m_ferunData.sqftg)) //if not a square footing
                        {
                            if (m_ferunData.c6 != 1) // c6 is 1 if MIN x ratio has changed, 2 if min z has changed.
                            {
                                // The 0.0001 nudge makes a size already on an increment step up:
                                // ftgx 2.0 with lenginc 0.25 gives ceil(8.0004) = 9, so 2.25, and
                                // 2.1 also gives 2.25.
                                m_ferunData.dim.ftgx = Math.Ceiling((m_ferunData.dim.ftgx + 0.0001) / m_ferunData.dflts.lenginc) * m_ferunData.dflts.lenginc; //round to inc
                                // Slot 0 matches GlobalData.XDIM.
                                m_ferunData.GoverningColumn[0] = m_ferunData.lds.LoadId[h];    // governing loads for governing x or z
                                m_ferunData.GoverningCombo[0] = g + 1;
                                for (int i = 1; i <= 5; i++)
                                    m_ferunData.shrstr2[i] = 0;
                                for (int i = 1; i <= 5; i++)
                                    m_ferunData.shrstr1[i] = 0;
                                // Raised to the minimum ratio, rounded up to lenginc: ftgdepth
                                // 0.5, minratx 6 and lenginc 0.25 give 3.0.
                                if (m_ferunData.dim.ftgx < m_ferunData.ftgdepth * m_ferunData.dflts.minratx)
                                {
                                    // c Check for minimum thickness
                                    m_ferunData.dim.ftgx = Math.Ceiling((m_ferunData.ftgdepth) * m_ferunData.dflts.minratx / m_ferunData.dflts.lenginc) * m_ferunData.dflts.lenginc;
                                    m_ferunData.GoverningColumn[0] = m_ferunData.lds.LoadId[h];    // governing loads for governing x or z
                                    m_ferunData.GoverningCombo[0] = g + 1;
                                    for (int i = 1; i <= 5; i++)
                                        m_ferunData.shrstr2[i] = 0;
                                    for (int i = 1; i <= 5; i++)
                                        m_ferunData.shrstr1[i] = 0;
                                    m_ferunData.w = "Min/Max Ratios";
                                }
                                // Returns 1 within xmax; above it, scns[305] goes to gMessageText
                                // and ERR (-1) is returned.
                                if (m_ferunData.dim.ftgx <= m_ferunData.dflts.xmax)
                                {
                                    return 1;
                                }
                                else
                                {
                                    m_ferunData.w = "Min/Max Ratios";
                                    m_ferunData.gMessageText = CD4SCN.scns[305];
                                    return Convert.ToInt32(GlobalData.ERR);
                                }
                            }
                            else
                            {
                                // Same steps as the x side, on ftgz with minratz and zmax; slot 1
                                // matches GlobalData.ZDIM.
                                m_ferunData.dim.ftgz = Math.Ceiling((m_ferunData.dim.ftgz + 0.0001) / m_ferunData.dflts.lenginc) * m_ferunData.dflts.lenginc;
                                m_ferunData.GoverningColumn[1] = m_ferunData.lds.LoadId[h];    // governing loads for governing x or z
                                m_ferunData.GoverningCombo[1] = g + 1;
                                for (int i = 1; i <= 5; i++)
                                    m_ferunData.shrstr2[i] = 0;
                                for (int i = 1; i <= 5; i++)
                                    m_ferunData.shrstr1[i] = 0;
                                if (m_ferunData.dim.ftgz < m_ferunData.ftgdepth * m_ferunData.dflts.minratz)
                                {
                                    // c Check for minimum thickness
                                    m_ferunData.dim.ftgz = Math.Ceiling((m_ferunData.ftgdepth) * m_ferunData.dflts.minratz / m_ferunData.dflts.lenginc) * m_ferunData.dflts.lenginc;
                                    m_ferunData.GoverningColumn[1] = m_ferunData.lds.LoadId[h];    // governing loads for governing x or z
                                    m_ferunData.GoverningCombo[1] = g + 1;
                                    for (int i = 1; i <= 5; i++)
                                        m_ferunData.shrstr2[i] = 0;
                                    for (int i = 1; i <= 5; i++)
                                        m_ferunData.shrstr1[i] = 0;
                                    m_ferunData.w = "Min/Max Ratios";
                                }
                                if (m_ferunData.dim.ftgz <= m_ferunData.dflts.zmax)
                                {
                                    return 1;
                                }
                                else
                                {
                                    m_ferunData.w = "Min/Max Ratios";
                                    m_ferunData.gMessageText = CD4SCN.scns[305];
                                    return Convert.ToInt32(GlobalData.ERR);
                                }
                            }
                        }
                        //if it is a square footing
                        else
                        {
                            // A square footing keeps ftgx equal to ftgz, both rounded from ftgx,
                            // and records the same load in the x and z governing slots.
                            m_ferunData.dim.ftgx = m_ferunData.dim.ftgz = Math.Ceiling((m_ferunData.dim.ftgx + 0.0001) / m_ferunData.dflts.lenginc) * m_ferunData.dflts.lenginc;
                            m_ferunData.GoverningColumn[0] = m_ferunData.lds.LoadId[h];    // governing loads for governing x and z
                            m_ferunData.GoverningColumn[1] = m_ferunData.lds.LoadId[h];
                            m_ferunData.GoverningCombo[0] = g + 1;
                            m_ferunData.GoverningCombo[1] = g + 1;
                            for (int i = 1; i <= 5; i++)
                                m_ferunData.shrstr2[i] = 0;
                            for (int i = 1; i <= 5; i++)
                                m_ferunData.shrstr1[i] = 0;
                            // Both minimum ratios are applied in turn, each setting both sides, so
                            // the z check can raise the size again after the x check.
                            if (m_ferunData.dim.ftgx < m_ferunData.ftgdepth * m_ferunData.dflts.minratx)
                            {       //Check for minimum thickness
                                m_ferunData.dim.ftgx = m_ferunData.dim.ftgz =
                                    Math.Ceiling((m_ferunData.ftgdepth) *
                                    m_ferunData.dflts.minratx / m_ferunData.dflts.lenginc) * m_ferunData.dflts.lenginc;
                                m_ferunData.GoverningColumn[0] = m_ferunData.lds.LoadId[h];    // governing loads for governing x and z
                                m_ferunData.GoverningColumn[1] = m_ferunData.lds.LoadId[h];
                                m_ferunData.GoverningCombo[0] = g + 1;
                                m_ferunData.GoverningCombo[1] = g + 1;
                                for (int i = 1; i <= 5; i++)
                                    m_ferunData.shrstr2[i] = 0;
                                for (int i = 1; i <= 5; i++)
                                    m_ferunData.shrstr1[i] = 0;
                                m_ferunData.w = "Min/Max Ratios";
                            }
                            if (m_ferunData.dim.ftgz < m_ferunData.ftgdepth * m_ferunData.dflts.minratz)
                            {   //Check for minimum depth
                                m_ferunData.dim.ftgz = m_ferunData.dim.ftgx =
                                    Math.Ceiling((m_ferunData.ftgdepth) *
                                    m_ferunData.dflts.minratz / m_ferunData.dflts.lenginc) * m_ferunData.dflts.lenginc;
                                m_ferunData.GoverningColumn[1] = m_ferunData.lds.LoadId[h];    // governing loads for governing x and z
                                m_ferunData.GoverningColumn[0] = m_ferunData.lds.LoadId[h];
                                m_ferunData.GoverningCombo[0] = g + 1;
                                m_ferunData.GoverningCombo[1] = g + 1;
                                for (int i = 1; i <= 5; i++)
                                    m_ferunData.shrstr2[i] = 0;
                                for (int i = 1; i <= 5; i++)
                                    m_ferunData.shrstr1[i] = 0;
                                m_ferunData.w = "Min/Max Ratios";
                            }

                            // Either side over its max gives ERR with scns[305]; otherwise 1.
                            if (m_ferunData.dim.ftgx > m_ferunData.dflts.xmax || m_ferunData.dim.ftgz > m_ferunData.dflts.zmax) // c Check against max
                            {
                                m_ferunData.w = "Min/Max Ratios";
                                m_ferunData.gMessageText = CD4SCN.scns[305];
                                return Convert.ToInt32(GlobalData.ERR);
                            }
                            else
                            {
                                return 1;           // go to 360 for next combination loop
                            }
                        }
                    }//if ratios pass check
                }//if(!chkftg || flag==3)
                else
                {
                    // If Footing and column thickness are checked, calculate max. press for the
                    // excavation and print out max. press for worst failing load.
                    FIND_PRESS find_press_class = new FIND_PRESS();
                    // Failing mode limits find_press to combinations 0 through g and columns 1
                    // through h; it sets max_press and may set w, both used in the message below.
                    find_press_class.find_press(1, g, h);//call find press subroutine. 1 for failing.
                    // Pressure is shown divided by CONV2/CONV0², paired with ABBR2 and ABBR0; plan
                    // sizes use CONV0 and depth CONV10.
                    double conversion_factor4 = m_ferunData.CONV2 / m_ferunData.CONV0 / m_ferunData.CONV0;
                    if (!Convert.ToBoolean(m_ferunData.chkftg))
                    {
                        sc1[0] = CD4SCN.scns[291];
                    }
                    else
                    {
                        sc1[0] = CD4SCN.scns[292];
                    }
                    sc2[0] = sc1[0];
                    string formatted_line;
                    // Entry 1 gets a fixed control prefix before the formatted x size.
                    sc1[1] = "{\\f2\\fs14X";
                    formatted_line = string.Format(CD4SCN.scns[294], m_ferunData.dim.ftgx / m_ferunData.CONV0, m_ferunData.ABBR0);
                    sc1[1] = sc1[1] + formatted_line;
                    sc1[2] = string.Format(CD4SCN.scns[295], m_ferunData.dim.ftgz / m_ferunData.CONV0, m_ferunData.ABBR0);
                    sc1[3] = string.Format(CD4SCN.scns[296], m_ferunData.ftgdepth / m_ferunData.CONV10, m_ferunData.ABBR10);
                    sc1[4] = string.Format(CD4SCN.scns[297], m_ferunData.max_press / conversion_factor4, m_ferunData.ABBR2, m_ferunData.ABBR0);
                    sc1[5] = string.Format(CD4SCN.scns[312], m_ferunData.w);
                    sc2[1] = sc1[1];
                    sc2[2] = sc1[2];
                    sc2[3] = sc1[3];
                    sc2[4] = sc1[4];
                    sc2[5] = sc1[5];

                    // Only the pressure entry and the w entry reach gMessageText, and this branch
                    // returns ERR whatever max_press is.
                    m_ferunData.gMessageText = sc2[4] + " \n" + sc2[5];
                    return Convert.ToInt32(GlobalData.ERR);
                }

            }
        }
    }//class
}//namespace
