/*
 * Designs the footing's flexural steel in two directions and writes the results as an RTF report
 * through the shared ferunData printer. It takes dimensions, material strengths, the bar table and
 * design moments from the ferunData singleton. For each direction it finds the minimum steel and
 * the steel the governing moment needs, then walks the bar table to list bar count and spacing
 * choices, flagging a choice as "(Anchor)" when the available embedment is shorter than the
 * development length. Bottom steel is designed and printed first; top steel is designed only when
 * negative moments exist, reuses the same candidate arrays, and is printed second. It also records
 * the governing column and combination in ferunData and ends with steel weight and concrete volume
 * quantities.
 */
using System;

namespace Footing
{
    /// <summary>
    /// Does design of bottom and top reinforcing in both directions of the footing.
    /// </summary>
    public class FTG4M 
    {
        /// <summary>
        /// Shared run data. It supplies every input and also receives results:
        /// GoverningColumn/GoverningCombo, the unit divisor u1, the print buffer pr_buf and
        /// gMessageText on failure.
        /// </summary>
        private ferunData m_ferunData;

		/// <summary>
		/// Binds to the ferunData singleton. An exception from obtaining it is rethrown unchanged
		/// to the caller.
		/// </summary>
		public FTG4M()
		{
            try
            {
                m_ferunData = ferunData.Instance;
            }
            catch (Exception) { throw; }
		}
		/// <summary>
		/// Does design of bottom and top reinforcing in both directions of the footing.
		/// </summary>
		/// <returns> 0 : if  results not OK
		///           1 : if  results OK
		///          -1 : if  the design or its report fails</returns>
		public int ftg4m()
		{
			// Runs the whole design and report in one pass. It returns 0 as soon as a moment needs
			// more steel than the section can develop (strength_limit <= 0), returns 1 after the
			// quantities line even if ratio limits were exceeded, and returns -1 on any exception.
			int i;

			// Caps sqrt(fc) at 100 in the development-length formula, so fc above 10000 is treated
			// as 10000.
			const double SQR_FC_LIMIT	= 100.0;
			// Development-length divisor used when dflts.wt_den is at or below the threshold.
			// Dividing by 0.75 lengthens every development length by a factor of 1.333.
			const double WT_SC			= 0.75;

			string bdesc;
			string memd;
			string od;
			string ody;
			double area_of_steel_x, area_of_steel_y;
			double cos_node_angle, max_space_allowed;
			double top_coverx, top_covery;
			double col_strip_widthz, col_strip_widthx;
			double end_col_strip_widthz, end_col_strip_widthx;
			double bfc, depth;
			double moment_coeff, dnec_phi_fc, max_rho_allowed;
			double strength_limit;
			double max_distx, max_distz, wt_den_factor, dev_length;
			double minreq;
			double loc_factor, coat_factor, size_factor, ktr;
			int length;
			int top_xl_y_bad, num_bars_x, num_bars_y;
			int bt_xl_x_bad, bt_xl_y_bad, top_xl_x_bad;
			int bt_rho_x_bad, bt_rho_y_bad;
			int jj, index_falx, index_flay, tmp_flag;

			double xdim, ydim, coverx;
		
			// Per-candidate anchor flags: f4mtx/f4mty for bottom X/Y and trfalx/trfaly for top
			// X/Y. Each is indexed by the candidate's position in its list, not by its bar-table
			// index.
			int[]	f4mtx = new int[20];
			int[]	f4mty = new int[20];
			int[]	trfalx = new int[20];
			int[]	trfaly = new int[20];

			// Candidate bar lists, one slot per bar-table entry. The top design overwrites the
			// bottom entries after the bottom rows have already been printed.
			bdta[] tradds_x;
			bdta[] tradds_y;

			try
			{
				// od and ody carry the X and Y column text into each formatted report line.
				od = new String('\0',35);
				ody = new String('\0',35);
				// 1.0 above the density threshold, otherwise WT_SC. The value divides in the
				// development-length formula.
				wt_den_factor = m_ferunData.dflts.wt_den > 0.06655092592592593 ? 1.0 : WT_SC;

				tradds_x = new bdta[m_ferunData.bars.s9];
				for (jj=0 ; jj < m_ferunData.bars.s9 ; jj++)
				{
					tradds_x[jj] = new bdta();
					tradds_x[jj].descr = new String('\0', 3);
				}
				tradds_y = new bdta[m_ferunData.bars.s9];
				for (jj=0 ; jj < m_ferunData.bars.s9 ; jj++)
				{
					tradds_y[jj] = new bdta();
				}
		
				// end_col_strip_widthx/z hold the top steel areas. They stay zero unless negative
				// moments exist, and a zero value skips the whole top design and its report
				// section.
				index_falx = index_flay = bt_rho_x_bad = bt_rho_y_bad = 0;
				top_xl_x_bad = top_xl_y_bad = 0;
				bt_xl_x_bad = bt_xl_y_bad = 0;
				end_col_strip_widthx = end_col_strip_widthz = 0.0;

				// Left and right edges along X of a band d5 wide, centred at ftgx/2 + colofx. For
				// example, ftgx 96, colofx 0 and d5 12 give 42 and 54. These edges serve as
				// embedment distances for bottom and top X bars.
				col_strip_widthz = (m_ferunData.dim.ftgx/2.0 + m_ferunData.dim.colofx) - m_ferunData.d5/2.0;
				col_strip_widthx = (m_ferunData.dim.ftgx/2.0 + m_ferunData.dim.colofx) + m_ferunData.d5/2.0;
				// The same pair of edges along Z, using ftgz, colofz and d6, for the Y bars.
				top_coverx = m_ferunData.dim.ftgz/2.0 + m_ferunData.dim.colofz - m_ferunData.d6/2.0;
				top_covery = m_ferunData.dim.ftgz/2.0 + m_ferunData.dim.colofz + m_ferunData.d6/2.0;

				// Clamps the edges to the footing so that an offset band never yields a negative
				// distance or one past the footing width.
				col_strip_widthz = Math.Max(col_strip_widthz, 0.0);
				col_strip_widthx = Math.Min(col_strip_widthx, m_ferunData.dim.ftgx);
				top_coverx = Math.Max(top_coverx,0.0);
				top_covery = Math.Min(top_covery, m_ferunData.dim.ftgz);

				// Square root of fc, used only in the development length.
				bfc = Math.Sqrt(m_ferunData.dflts.fc);
				bfc = Math.Min(bfc, SQR_FC_LIMIT);

				/* Minimum design area of steel */
				if (m_ferunData.dflts.fy < 56000)
				{
					// Minimum steel ratio is 0.0020 when fy is below 56000.
					area_of_steel_x = 0.0020;
				}
				else
				{
					// From 56000 upward the ratio is 108/fy, floored at 0.0014. With fy 60000 this
					// gives 0.0018; with fy 80000, 0.00135 rounds up to 0.0014.
					area_of_steel_x = Math.Max(108.0/m_ferunData.dflts.fy, 0.0014);
				}
				// Both directions start from the same minimum ratio.
				area_of_steel_y = area_of_steel_x;

				// When either negative moment in a direction is present, the minimum ratio is
				// split half to the top (end_col_strip_widthx/z) and half to the bottom. For
				// example, 0.0018 becomes 0.0009 each. This split is also what switches the top
				// design on.
				if (m_ferunData.desmom[5] < 0 || m_ferunData.desmom[7] < 0)
				{
					end_col_strip_widthx = 0.50 * area_of_steel_x;
					area_of_steel_x = 0.50 * area_of_steel_x;
				}
				if (m_ferunData.desmom[6] < 0 || m_ferunData.desmom[8] < 0)
				{
					end_col_strip_widthz = 0.50 * area_of_steel_y;
					area_of_steel_y = 0.50 * area_of_steel_y;
				}

				// Converts ratios to areas as ratio × ftgdepth × width. X bars span ftgz, so with
				// 0.0018, depth 24 and ftgz 120 the area is 5.184.
				area_of_steel_x = area_of_steel_x*m_ferunData.ftgdepth*m_ferunData.dim.ftgz;
				area_of_steel_y = area_of_steel_y*m_ferunData.ftgdepth*m_ferunData.dim.ftgx;
				end_col_strip_widthx = end_col_strip_widthx*m_ferunData.ftgdepth*m_ferunData.dim.ftgz;
				end_col_strip_widthz = end_col_strip_widthz*m_ferunData.ftgdepth*m_ferunData.dim.ftgx;


				/*Strength for singly reinforced concrete in bending*/
				cos_node_angle = m_ferunData.dflts.fc <= 4000.0 ? 0.85 : 0.85 - 0.05*(m_ferunData.dflts.fc - 4000.0)/1000.0;
				// The strength factor is 0.85 up to fc 4000 and drops 0.05 per 1000 above that,
				// floored at 0.65. So fc 5000 gives 0.80 and fc 8000 gives 0.65. With fc 4000 and
				// fy 60000, max_rho_allowed = 0.85·0.85·4000·3/(8·60000) ≈ 0.0181.
				cos_node_angle = Math.Max(cos_node_angle , 0.65);

				/* Maximum reinforcement ratio allowed */
				max_rho_allowed = 0.85*cos_node_angle*m_ferunData.dflts.fc*3.0/(8.0*m_ferunData.dflts.fy);

				// Effective depths for the bottom bars: ftgdepth minus the bottom offsets. The top
				// design later replaces them using the top offsets.
				max_distx = m_ferunData.ftgdepth - m_ferunData.dim.bofstlx;
				max_distz = m_ferunData.ftgdepth - m_ferunData.dim.bofstlz;			
			
				// The ratio fy/(0.85·fc), used in the reinforcement-ratio formula below; fc 4000
				// with fy 60000 gives 17.65.
				dnec_phi_fc = m_ferunData.dflts.fy/0.85/m_ferunData.dflts.fc;
	
				/* Design of X-Footing's bottom reinforcements */

				ydim = m_ferunData.desmom[1];
				// The governing bottom X moment is the larger of desmom[1] and desmom[3]. Its
				// column and combination, stored as DesignMomentCombo+1, go to slot 3 for the
				// report.
				if (m_ferunData.desmom[3] > ydim)
				{
					ydim = m_ferunData.desmom[3];
					m_ferunData.GoverningColumn[3] = m_ferunData.DesignMomentColumn[3];
					m_ferunData.GoverningCombo[3] = m_ferunData.DesignMomentCombo[3]+1;
				}
				else	
				{
					m_ferunData.GoverningColumn[3] = m_ferunData.DesignMomentColumn[1];
					m_ferunData.GoverningCombo[3] = m_ferunData.DesignMomentCombo[1]+1;
				}	
				// Only a positive moment designs the bottom X steel; zero or negative leaves the
				// minimum area.
				if (ydim > 0.0)
				{
					// Computes the required ratio as (1/m)(1 − sqrt(1 − 2·m·Rn/fy)), where Rn =
					// M/(b·d²·0.9). For example, M 1000000, b 120, d 20 and m 17.65 give Rn 23.15,
					// a ratio of about 0.000387 and an area of about 0.93.
					moment_coeff = ydim/m_ferunData.dim.ftgz/max_distx/max_distx/0.90;
					strength_limit= 1.0-2.0*dnec_phi_fc*moment_coeff/m_ferunData.dflts.fy;
					// The section cannot carry the moment at any ratio. The method returns 0
					// before anything has been printed.
					if (strength_limit <= 0.0)
					{
						return(0);
					}
					depth = (1.0/dnec_phi_fc)*(1.0 -Math.Sqrt(strength_limit));
					// Exceeding the ratio limit only sets a flag for the report label; the design
					// continues.
					if (depth > max_rho_allowed)
					{
						bt_rho_x_bad = 1;
					}
					// A moment-driven area above the minimum, with a 0.0001 tolerance, replaces it
					// and sets bt_xl_x_bad. This flag means the moment, not the minimum, governs.
					if (depth*m_ferunData.dim.ftgz*max_distx > area_of_steel_x + 0.0001)
					{
						bt_xl_x_bad = 1;
						area_of_steel_x = depth*m_ferunData.dim.ftgz*max_distx;
					}
				}

				/* Design of Z-Footing's bottom reinforcements */
				ydim = m_ferunData.desmom[2];
				// Bottom Z follows the same steps with width ftgx, max_distz and slot 4, taking
				// the larger of desmom[2] and desmom[4].
				if (m_ferunData.desmom[4] > ydim)
				{
					ydim = m_ferunData.desmom[4];
					m_ferunData.GoverningColumn[4] = m_ferunData.DesignMomentColumn[4];
					m_ferunData.GoverningCombo[4] = m_ferunData.DesignMomentCombo[4]+1;
				}
				else
				{
					m_ferunData.GoverningColumn[4] = m_ferunData.DesignMomentColumn[2];
					m_ferunData.GoverningCombo[4] = m_ferunData.DesignMomentCombo[2]+1;
				}
				if (ydim > 0.0)
				{
					moment_coeff = ydim/m_ferunData.dim.ftgx/max_distz/max_distz/0.90;
					strength_limit = 1.0 - 2.0*dnec_phi_fc*moment_coeff/m_ferunData.dflts.fy;
					if (strength_limit <= 0.0)
					{
						return(0);
					}
					depth = (1.0/dnec_phi_fc)*(1.0 -Math.Sqrt(strength_limit));
					if (depth > max_rho_allowed)
					{
						bt_rho_y_bad = 1;
					}
					if (depth*m_ferunData.dim.ftgx*max_distz > area_of_steel_y + 0.0001)
					{
						bt_xl_y_bad = 1;
						area_of_steel_y = depth*m_ferunData.dim.ftgx*max_distz;
					}
				}

				/* Calculation of bar to be used for bottom reinforcements */
				num_bars_x = 0;
				// Walks the bar table in order. Each bar that fits adds one candidate (count,
				// designation, spacing), and the walk stops once a larger bar gives the same count
				// as the previous candidate.
				for (jj = 0 ; jj < m_ferunData.bars.s9 ; jj++)
				{
					// Resets the flag at the slot the next candidate would take, so a skipped bar
					// leaves no stale flag behind.
					f4mtx[num_bars_x] = 0;
					// Skips any bar whose single area already exceeds the required steel.
					if ((area_of_steel_x - m_ferunData.bars.xarea[jj]) < 0.0)
					{
						continue;
					}
					// The count is ceil(area/bar area), at least 2, spread over ftgz − 6. For
					// example, area 1.0 with bar area 0.44 gives 3 bars at (120−6)/2 = 57. The bar
					// is skipped if the spacing falls below max(2·dia, 1+dia).
					length = (int)Math.Ceiling(area_of_steel_x/m_ferunData.bars.xarea[jj]);
					max_space_allowed = Math.Max(2.0*m_ferunData.bars.dia[jj],1.0+1.0*m_ferunData.bars.dia[jj]);
					length = Math.Max(2, length);
					minreq = (m_ferunData.dim.ftgz - 6.0)/(length - 1);
					if ((minreq - max_space_allowed) < 0.0)
					{
						continue;
					}

					/* Limit bar spacing */
					minreq = Math.Min(minreq,18.0);
					// Caps the spacing at 18, at 3·ftgdepth and at the usable width, then
					// recounts. For example, 57 is capped to 18, giving ceil(114/18 + 1) = 8 bars
					// at 114/7 ≈ 16.29.
					minreq = Math.Min(minreq,3.0*m_ferunData.ftgdepth);
					minreq = Math.Min(minreq,m_ferunData.dim.ftgz-6.0);
					length = (int)Math.Ceiling((m_ferunData.dim.ftgz-6.0)/minreq + 1);
					length = Math.Max(2, length);
					minreq = (m_ferunData.dim.ftgz-6.0)/(length-1);

					/* Compute development length for dia & fy & fc */
					if (m_ferunData.dim.bofstlx > 12.0)
					{
						// loc_factor is 1.30 when the bottom offset bofstlx exceeds 12, else 1.00.
						// coat_factor is always 1.00, and size_factor is 0.80 for diameters up to
						// 0.75.
						loc_factor = 1.30;
					}
					else
					{
						loc_factor = 1.00;
					}
					coat_factor = 1.00;

					if (m_ferunData.bars.dia[jj] > 0.75)
					{
						size_factor = 1.00;
					}
					else
					{
						size_factor = 0.80;
					}
				
					// Cover is the least of 3, half the spacing, bofstlx and max_distx. Because
					// ktr is zero, the confinement term is cover/dia, capped at 2.5.
					coverx = Math.Min(3.0,0.5*minreq);
					coverx = Math.Min(coverx,m_ferunData.dim.bofstlx);
					coverx = Math.Min(coverx,max_distx);
					ktr = 0.0;
					depth = (coverx + ktr)/m_ferunData.bars.dia[jj];
					if (depth > 2.50)
					{
						depth = 2.50;
					}

					// Development length, floored at 12. For example, fy 60000, fc 4000, diameter
					// 1.0, all factors 1.0 and a term of 2.5 give 0.075·948.7·0.4·1.0 ≈ 28.5.
					dev_length = 0.075*(m_ferunData.dflts.fy/(wt_den_factor*bfc))*(loc_factor*coat_factor*size_factor/depth)*m_ferunData.bars.dia[jj];
					dev_length = Math.Max(dev_length,12.0);

					/* Check d5 actual embedment for development length */
					if (m_ferunData.desmom[1] > 0.0 || m_ferunData.desmom[3] > 0.0)
					{
						// With a positive X moment, each side of the band is checked, the left
						// edge distance and ftgx minus the right edge. A side shorter than the
						// development length flags the candidate. A zero left distance is not
						// checked.
						if (Convert.ToBoolean(col_strip_widthz) && col_strip_widthz < dev_length - 0.0001)
						{
							f4mtx[num_bars_x] = 1;
						}
						if (col_strip_widthx < m_ferunData.dim.ftgx && (m_ferunData.dim.ftgx - col_strip_widthx) < dev_length - 0.0001)
						{
							f4mtx[num_bars_x] = 1;
						}
					}
					else
					{
						// Without a positive X moment, half the footing width is the embedment
						// checked.
						if (m_ferunData.dim.ftgx/2.0 < dev_length - 0.0001)
						{
							f4mtx[num_bars_x] = 1;
						}
					}
					// A repeated count ends the list before the repeat is stored. The flag just
					// written at this slot is never printed, because rows stop at num_bars_x.
					if (Convert.ToBoolean(num_bars_x) && length == tradds_x[num_bars_x-1].num)
					{
						break;
					}
					tradds_x[num_bars_x].num = length;
					tradds_x[num_bars_x].descr = m_ferunData.bars.desig[jj];
					tradds_x[num_bars_x].space = minreq;
					num_bars_x++;
				}

				num_bars_y = 0;
				// Y bottom candidates repeat the X walk across ftgx, using area_of_steel_y,
				// bofstlz and the d6 band edges along Z.
				for (jj = 0 ; jj < m_ferunData.bars.s9 ; jj++)
				{
					f4mty[num_bars_y] = 0;
					if ((area_of_steel_y - m_ferunData.bars.xarea[jj]) < 0.0)
					{
						continue;
					}
					length = (int)Math.Ceiling(area_of_steel_y/m_ferunData.bars.xarea[jj]);
					max_space_allowed = Math.Max(2.0*m_ferunData.bars.dia[jj], 1.0 + 1.0*m_ferunData.bars.dia[jj]);
					length = Math.Max(2, length);
					minreq = (m_ferunData.dim.ftgx -6.0)/(length - 1);
					if ((minreq - max_space_allowed) < 0.0)
					{
						continue;
					}

					/* Limit bar spacing */
					minreq = Math.Min(minreq,18.0);
					minreq = Math.Min(minreq,3.0*m_ferunData.ftgdepth);
					minreq = Math.Min(minreq,m_ferunData.dim.ftgx-6.0);
					length = (int)Math.Ceiling((m_ferunData.dim.ftgx-6.0)/minreq +1);
					length = Math.Max(2, length);
					minreq = (m_ferunData.dim.ftgx-6.0)/(length-1);

					/* Compute development length for dia & fy & fc */
					if (m_ferunData.dim.bofstlz > 12.0)
					{
						loc_factor = 1.30;
					}
					else
					{
						loc_factor = 1.00;
					}
					coat_factor = 1.00;

					if (m_ferunData.bars.dia[jj] > 0.75)
					{
						size_factor = 1.00;
					}
					else
					{
						size_factor = 0.80;
					}
				
					coverx = Math.Min(3.0,0.5*minreq);
					coverx = Math.Min(coverx,m_ferunData.dim.bofstlz);
					coverx = Math.Min(coverx,max_distz);
					ktr = 0.0;
					depth = (coverx + ktr)/m_ferunData.bars.dia[jj];
					if (depth > 2.50)
					{
						depth = 2.50;
					}

					dev_length = 0.075*(m_ferunData.dflts.fy/(wt_den_factor*bfc))*(loc_factor*coat_factor*size_factor/depth)*m_ferunData.bars.dia[jj];
					dev_length = Math.Max(dev_length,12.0);

					/* Check d6 actual embedment for development length */
					if (m_ferunData.desmom[2] > 0.0 || m_ferunData.desmom[4] > 0.0)
					{
						// With a positive Z moment, the two Z band edges are checked against the
						// development length, mirroring the X check.
						if (Convert.ToBoolean(top_coverx) && top_coverx < dev_length - 0.0001)
						{
							f4mty[num_bars_y] = 1;
						}
						if (top_covery < m_ferunData.dim.ftgz && (m_ferunData.dim.ftgz-top_covery) < dev_length - 0.0001)
						{
							f4mty[num_bars_y] = 1;
						}
					}
					else
					{
						if (m_ferunData.dim.ftgz/2.0 < dev_length - 0.0001)
						{
							f4mty[num_bars_y] = 1;
						}
					}
					if (Convert.ToBoolean(num_bars_y) && length == tradds_y[num_bars_y-1].num)
					{
						break;
					}
					tradds_y[num_bars_y].num = length;
					tradds_y[num_bars_y].descr = m_ferunData.bars.desig[jj];
					tradds_y[num_bars_y].space = minreq;
					num_bars_y++;
				}

				// X label: scns[329] when the minimum governs, scns[330] when the moment governs
				// and the ratio limit was exceeded, otherwise six blanks.
				if (!Convert.ToBoolean(bt_xl_x_bad))
				{
					bdesc= CD4SCN.scns[329];
				}
				else
				{
					if (Convert.ToBoolean(bt_rho_x_bad))
					{
						bdesc = CD4SCN.scns[330];
					}
					else
					{
						bdesc= "      ";
					}
				}
				// The same choice for the Y label.
				if (!Convert.ToBoolean(bt_xl_y_bad))
				{
					memd = CD4SCN.scns[329];
				}
				else
				{
					if (Convert.ToBoolean(bt_rho_y_bad))
					{
						memd = CD4SCN.scns[330];
					}
					else
					{
						memd = "      ";
					}
				}

				/* Output data to file */
				m_ferunData.u1 = m_ferunData.CONV0*m_ferunData.CONV2;

				// u1 was just set to CONV0·CONV2 and divides the moments printed below.
				m_ferunData.m_CFnPrint.fnprint(CD4SCN.scns[315]);


				// X header text: scns[368] when the minimum governs, scns[367] for a zero area,
				// otherwise scns[366] formatted with the governing column and combination from
				// slot 3.
				if (!Convert.ToBoolean(bt_xl_x_bad))
				{
					od = CD4SCN.scns[368];
				}
				else
				{
					if (!Convert.ToBoolean(area_of_steel_x))
					{
						od = CD4SCN.scns[367];
					}
					else
					{
						od = String.Format(CD4SCN.scns[366],m_ferunData.GoverningColumn[3],m_ferunData.GoverningCombo[3]);
					}
				}

				if (!Convert.ToBoolean(bt_xl_y_bad))
				{
					ody = CD4SCN.scns[368];
				}
				else
				{
					if (!Convert.ToBoolean(area_of_steel_y))
					{
						ody = CD4SCN.scns[367];
					}
					else
					{
						ody = String.Format(CD4SCN.scns[366],m_ferunData.GoverningColumn[4],m_ferunData.GoverningCombo[4]);
					}
				}

				// Opens an RTF group in font 2, size 14 half-points. The next print closes it and
				// opens another for the moment lines.
				m_ferunData.m_CFnPrint.fnprint("{\\f2\\fs14") ;
                m_ferunData.pr_buf = String.Format(CD4SCN.scns[365], od, ody);
				m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
				m_ferunData.m_CFnPrint.fnprint("} {\\f2\\fs14") ;

                // The first line prints desmom[1] and desmom[4] and the second prints desmom[3]
                // and desmom[2], each divided by u1 and followed by the abbreviations.
                m_ferunData.pr_buf = String.Format(CD4SCN.scns[316], m_ferunData.desmom[1] / m_ferunData.u1, m_ferunData.ABBR0, m_ferunData.ABBR2, m_ferunData.desmom[4] / m_ferunData.u1, m_ferunData.ABBR0, m_ferunData.ABBR2);
                m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
   
				m_ferunData.pr_buf = String.Format(CD4SCN.scns[317], m_ferunData.desmom[3] / m_ferunData.u1, m_ferunData.ABBR0, m_ferunData.ABBR2, m_ferunData.desmom[2] / m_ferunData.u1, m_ferunData.ABBR0, m_ferunData.ABBR2);
				m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);

				// u1 switches to CONV10 squared for areas; lengths and offsets divide by CONV10
				// alone.
				m_ferunData.u1 = m_ferunData.CONV10*m_ferunData.CONV10;

				m_ferunData.pr_buf = String.Format(CD4SCN.scns[318], area_of_steel_x / m_ferunData.u1, m_ferunData.ABBR10, bdesc, area_of_steel_y/m_ferunData.u1,	m_ferunData.ABBR10, memd);
				m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);

                m_ferunData.pr_buf = String.Format(CD4SCN.scns[319], m_ferunData.dim.bofstlx / m_ferunData.CONV10, m_ferunData.ABBR10, m_ferunData.dim.bofstlz / m_ferunData.CONV10, m_ferunData.ABBR10);
                m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
				m_ferunData.m_CFnPrint.fnprint("}") ;

				/* Find how many bars we need */
				length = Math.Max(num_bars_x, num_bars_y);
				// Rows equal the longer candidate list, with at least one row so that a direction
				// without candidates still shows its message.
				length = Math.Max(length, 1);

				m_ferunData.m_CFnPrint.fnprint(CD4SCN.scns[320]);
				// Each row prints the X column, then the Y column, then a paragraph mark. The X
				// column is padded to 63 characters so the Y column lines up.
				for (i = 0 ; i < length ; i++)
				{
					if (Convert.ToBoolean(f4mtx[i]))
					{
						od = "(Anchor)";
					}
					else
					{
						od = "        ";
					}
					if (Convert.ToBoolean(f4mty[i]))
					{
						ody = "(Anchor)";
					}
					else
					{
						ody = "        ";
					}
					// With no X candidate, row 0 shows scns[332] and later rows get blanks. A Y
					// column without a candidate on a later row prints nothing.
					if (!Convert.ToBoolean(num_bars_x) && !Convert.ToBoolean(i))
					{
						m_ferunData.pr_buf = String.Format("{0,-63}", CD4SCN.scns[332]);
						m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
					}
					else if (i < num_bars_x)
					{
						m_ferunData.m_CFnPrint.fnprint("{\\f2\\fs14") ;
						m_ferunData.pr_buf = String.Format(CD4SCN.scns[321], tradds_x[i].num, tradds_x[i].descr, tradds_x[i].space/m_ferunData.CONV10, m_ferunData.ABBR10, od);
						m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
						m_ferunData.m_CFnPrint.fnprint("}") ;
					}
					else
					{
						m_ferunData.pr_buf = String.Format("{0,63}"," ");
						m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
					}
					if (!Convert.ToBoolean(num_bars_y) && !Convert.ToBoolean(i))
					{
						m_ferunData.pr_buf = String.Format("{0,-63}", CD4SCN.scns[332]);
						m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
					}
					else if (i < num_bars_y)
					{
						m_ferunData.m_CFnPrint.fnprint("{\\f2\\fs14") ;
						m_ferunData.pr_buf = String.Format(CD4SCN.scns[321], tradds_y[i].num, tradds_y[i].descr, tradds_y[i].space/m_ferunData.CONV10, m_ferunData.ABBR10, ody);
						m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
						m_ferunData.m_CFnPrint.fnprint("}") ;
					}
					m_ferunData.m_CFnPrint.fnprint("\\par");
				}

				/*Initialize*/
				num_bars_x = 0;
				// Counts restart for the top design, which overwrites tradds_x/tradds_y; the
				// bottom rows are already printed.
				num_bars_y = 0;
				// Top effective depths are measured from the top offsets tofstlx/tofstlz.
				max_distx = m_ferunData.ftgdepth - m_ferunData.dim.tofstlx;
				max_distz = m_ferunData.ftgdepth - m_ferunData.dim.tofstlz;

				/* Design of X-Footing's top reinforcements */
				if (Convert.ToBoolean(end_col_strip_widthx))
				{
					// Top X is designed only when its halved minimum is nonzero. The larger of
					// desmom[5] and desmom[7] is taken, and the moment design below runs only when
					// that value is negative; otherwise the halved minimum stays.
					ydim = m_ferunData.desmom[5];
					if (m_ferunData.desmom[7] > ydim)
					{
						ydim = m_ferunData.desmom[7];
						m_ferunData.GoverningColumn[5] = m_ferunData.DesignMomentColumn[7];
						m_ferunData.GoverningCombo[5] = m_ferunData.DesignMomentCombo[7]+1;
					}
					else	
					{
						m_ferunData.GoverningColumn[5] = m_ferunData.DesignMomentColumn[5];
						m_ferunData.GoverningCombo[5] = m_ferunData.DesignMomentCombo[5]+1;
					}	
					if (ydim < 0.0)
					{
						// The sign flip makes moment_coeff positive. A 0 return here comes after
						// the bottom results have already been written.
						moment_coeff = -ydim/m_ferunData.dim.ftgz/max_distx/max_distx/0.90;
						strength_limit= 1.0-2.0*dnec_phi_fc*moment_coeff/m_ferunData.dflts.fy;
						if (strength_limit <= 0.0)
						{
							return(0);
						}
						depth = (1.0/dnec_phi_fc)*(1.0 -Math.Sqrt(strength_limit));
						if (depth > max_rho_allowed)
						{
							// index_falx and top_xl_x_bad play the roles of the bottom ratio and
							// governing flags for the top X label.
							index_falx = 1;
						}
						if (depth*m_ferunData.dim.ftgz*max_distx > end_col_strip_widthx + 0.0001)
						{
							top_xl_x_bad = 1;
							end_col_strip_widthx = depth*m_ferunData.dim.ftgz*max_distx;
						}
					}
					/* Calculation of bar to be used for top reinforcements */
					for (i = 0 ; i < m_ferunData.bars.s9 ; i++)
					{
						// The same candidate walk over end_col_strip_widthx, except that
						// loc_factor tests max_distx (the concrete under the top bars) and cover
						// uses tofstlx.
						trfalx[num_bars_x] = 0;
						if ((end_col_strip_widthx - m_ferunData.bars.xarea[i]) < 0.0)
						{
							continue;
						}
						max_space_allowed = Math.Max(2.0*m_ferunData.bars.dia[i], 1.0 + 1.0*m_ferunData.bars.dia[i]);
						length = (int)Math.Ceiling(end_col_strip_widthx/m_ferunData.bars.xarea[i]);
						length = Math.Max(2, length);
						minreq = (m_ferunData.dim.ftgz - 6.0)/(length - 1);
						if ((minreq - max_space_allowed) < 0.0)
						{
							continue;
						}

						/* Limit bar spacing */
						minreq = Math.Min(minreq,18.0);
						minreq = Math.Min(minreq,3.0*m_ferunData.ftgdepth);
						minreq = Math.Min(minreq,m_ferunData.dim.ftgz-6.0);
						length = (int)Math.Ceiling((m_ferunData.dim.ftgz-6.0)/minreq + 1);
						length = Math.Max(2, length);
						minreq = (m_ferunData.dim.ftgz-6.0)/(length-1);

						/* Compute development length for dia & fy & fc */
						if (max_distx > 12.0)
						{
							loc_factor = 1.30;
						}
						else
						{
							loc_factor = 1.00;
						}
						coat_factor = 1.00;
						if (m_ferunData.bars.dia[i] > 0.75)
						{
							size_factor = 1.00;
						}
						else
						{
							size_factor = 0.80;
						}
					
						coverx = Math.Min(3.0,0.5*minreq);
						coverx = Math.Min(coverx,m_ferunData.dim.tofstlx);
						coverx = Math.Min(coverx,max_distx);
						ktr = 0.0;
						depth = (coverx + ktr)/m_ferunData.bars.dia[i];
						if (depth > 2.50)
						{
							depth = 2.50;
						}

						dev_length = 0.075*(m_ferunData.dflts.fy/(wt_den_factor*bfc))*(loc_factor*coat_factor*size_factor/depth)*m_ferunData.bars.dia[i];
						dev_length = Math.Max(dev_length,12.0);

						/* Check d5 actual embedment for development length */
						if (m_ferunData.desmom[5] < 0.0 || m_ferunData.desmom[7] < 0.0)
						{
							// Embedment is checked against the d5 band edges when a negative X
							// moment exists, otherwise against half of ftgx.
							if (Convert.ToBoolean(col_strip_widthz) && col_strip_widthz < dev_length - 0.0001)
							{
								trfalx[num_bars_x] = 1;
							}
							if (col_strip_widthx < m_ferunData.dim.ftgx && (m_ferunData.dim.ftgx - col_strip_widthx) < dev_length - 0.0001)
							{
								trfalx[num_bars_x] = 1;
							}
						}
						else
						{
							if (m_ferunData.dim.ftgx/2.0 < dev_length - 0.0001)
							{
								trfalx[num_bars_x] = 1;
							}
						}
						if (Convert.ToBoolean(num_bars_x) && length == tradds_x[num_bars_x-1].num)
						{
							break;
						}
						tradds_x[num_bars_x].num = length;
						tradds_x[num_bars_x].descr = m_ferunData.bars.desig[i];
						tradds_x[num_bars_x].space = minreq;
						num_bars_x++;
					}
				}

				/* Design of Z-Footing's top reinforcements */
				if (Convert.ToBoolean(end_col_strip_widthz))
				{
					// Top Z mirrors top X, using desmom[6] and desmom[8], slot 6, ftgx as the
					// width and tofstlz.
					ydim = m_ferunData.desmom[6];
					if (m_ferunData.desmom[8] > ydim)
					{
						ydim = m_ferunData.desmom[8];
						m_ferunData.GoverningColumn[6] = m_ferunData.DesignMomentColumn[8];
						m_ferunData.GoverningCombo[6] = m_ferunData.DesignMomentCombo[8]+1;
					}
					else
					{
						m_ferunData.GoverningColumn[6] = m_ferunData.DesignMomentColumn[6];
						m_ferunData.GoverningCombo[6] = m_ferunData.DesignMomentCombo[6]+1;
					}
					if (ydim < 0.0)
					{
						moment_coeff = -ydim/m_ferunData.dim.ftgx/max_distz/max_distz/0.90;
						strength_limit = 1.0 - 2.0*dnec_phi_fc*moment_coeff/m_ferunData.dflts.fy;
						if (strength_limit <= 0.0)
						{
							return(0);
						}
						depth = (1.0/dnec_phi_fc)*(1.0 -Math.Sqrt(strength_limit));
						if (depth > max_rho_allowed)
						{
							index_flay = 1;
						}
						if (depth*m_ferunData.dim.ftgx*max_distz > end_col_strip_widthz + 0.0001)
						{
							top_xl_y_bad = 1;
							end_col_strip_widthz = depth*m_ferunData.dim.ftgx*max_distz;
						}
					}
					/* Calculation of bar to be used for top reinforcements */
					for (i = 0 ; i < m_ferunData.bars.s9 ; i++)
					{
						trfaly[num_bars_y] = 0;
						if ((end_col_strip_widthz - m_ferunData.bars.xarea[i]) < 0.0)
						{
							continue;
						}
						max_space_allowed = Math.Max(2.0*m_ferunData.bars.dia[i], 1.0 + 1.0*m_ferunData.bars.dia[i]);
						length = (int)Math.Ceiling(end_col_strip_widthz/m_ferunData.bars.xarea[i]);
						length = Math.Max(2, length);
						minreq = (m_ferunData.dim.ftgx -6.0)/(length - 1);
						if ((minreq - max_space_allowed) < 0.0)
						{
							continue;
						}

						/* Limit bar spacing */
						minreq = Math.Min(minreq,18.0);
						minreq = Math.Min(minreq,3.0*m_ferunData.ftgdepth);
						minreq = Math.Min(minreq,m_ferunData.dim.ftgx-6.0);
						length = (int)Math.Ceiling((m_ferunData.dim.ftgx-6.0)/minreq +1);
						length = Math.Max(2, length);
						minreq = (m_ferunData.dim.ftgx-6.0)/(length-1);

						/* Compute development length for dia & fy & fc */
						if (max_distz > 12.0)
						{
							loc_factor = 1.30;
						}
						else
						{
							loc_factor = 1.00;
						}
						coat_factor = 1.00;
						if (m_ferunData.bars.dia[i] > 0.75)
						{
							size_factor = 1.00;
						}
						else
						{
							size_factor = 0.80;
						}
					
						coverx = Math.Min(3.0,0.5*minreq);
						coverx = Math.Min(coverx,m_ferunData.dim.tofstlz);
						coverx = Math.Min(coverx,max_distz);
						ktr = 0.0;
						depth = (coverx + ktr)/m_ferunData.bars.dia[i];
						if (depth > 2.50)
						{
							depth = 2.50;
						}

						dev_length = 0.075*(m_ferunData.dflts.fy/(wt_den_factor*bfc))*(loc_factor*coat_factor*size_factor/depth)*m_ferunData.bars.dia[i];
						dev_length = Math.Max(dev_length,12.0);

						/* Check d6 actual embedment for development length */
						if (m_ferunData.desmom[6] < 0.0 || m_ferunData.desmom[8] < 0.0)
						{
							if (Convert.ToBoolean(top_coverx) && top_coverx < dev_length - 0.0001)
							{
								trfaly[num_bars_y] = 1;
							}
							if (top_covery < m_ferunData.dim.ftgz && (m_ferunData.dim.ftgz - top_covery) < dev_length - 0.0001)
							{
								trfaly[num_bars_y] = 1;
							}
						}
						else
						{
							if (m_ferunData.dim.ftgz/2.0 < dev_length - 0.0001)
							{
								trfaly[num_bars_y] = 1;
							}
						}
						if (Convert.ToBoolean(num_bars_y) && length == tradds_y[num_bars_y-1].num)
						{
							break;
						}
						tradds_y[num_bars_y].num = length;
						tradds_y[num_bars_y].descr = m_ferunData.bars.desig[i];
						tradds_y[num_bars_y].space = minreq;
						num_bars_y++;
					}
				}

				// A paragraph break separates the bottom listing from whatever follows.
				m_ferunData.m_CFnPrint.fnprint("\\par") ;
				/* Find how many bars we need */
				length = Math.Max(num_bars_x, num_bars_y);
				length = Math.Max(length, 1);

				// The top section is written only when at least one direction has top steel.
				if (Convert.ToBoolean(end_col_strip_widthx) || Convert.ToBoolean(end_col_strip_widthz))
				{
					// The top label uses scns[329] only when the minimum governs and that
					// direction actually has top steel; otherwise scns[330] or blanks.
					if (!Convert.ToBoolean(top_xl_x_bad) && Convert.ToBoolean(end_col_strip_widthx))
					{
						bdesc = CD4SCN.scns[329];
					}
					else
					{
						if (Convert.ToBoolean(index_falx))
						{
							bdesc = CD4SCN.scns[330];
						}
						else
						{
							bdesc= "      ";
						}
					}
					if (!Convert.ToBoolean(top_xl_y_bad) && Convert.ToBoolean(end_col_strip_widthz))
					{
						memd = CD4SCN.scns[329];
					}
					else
					{
						if (Convert.ToBoolean(index_flay))
						{
							memd = CD4SCN.scns[330];
						}
						else
						{
							memd = "      ";
						}
					}
					/* Output data to file */
					m_ferunData.u1 = m_ferunData.CONV0*m_ferunData.CONV2;

					m_ferunData.u1 = m_ferunData.CONV0*m_ferunData.CONV2;
					m_ferunData.m_CFnPrint.fnprint(CD4SCN.scns[322]);

					// A Compare result of zero means the label equals scns[329], which is how the
					// header text is chosen below.
					tmp_flag = string.Compare(bdesc,CD4SCN.scns[329]);
					jj = string.Compare(memd,CD4SCN.scns[329]);
					if (!Convert.ToBoolean(tmp_flag))
					{
						od = CD4SCN.scns[368];
					}
					else
					{
						// scns[367] marks a direction without top steel; otherwise the governing
						// column and combination from slot 5 are shown.
						if (!Convert.ToBoolean(end_col_strip_widthx))
						{
							od = CD4SCN.scns[367];
						}
						else
						{
							od =String.Format(CD4SCN.scns[366],m_ferunData.GoverningColumn[5],m_ferunData.GoverningCombo[5]);
						}
					}

					if (!Convert.ToBoolean(jj))
					{
						ody = CD4SCN.scns[368];
					}
					else
					{
						if (!Convert.ToBoolean(end_col_strip_widthz))
						{
							ody = CD4SCN.scns[367];
						}
						else
						{
							ody = String.Format(CD4SCN.scns[366], m_ferunData.GoverningColumn[6], m_ferunData.GoverningCombo[6]);
						}
					}
					m_ferunData.m_CFnPrint.fnprint("{\\f2\\fs14");
                    m_ferunData.pr_buf = String.Format(CD4SCN.scns[365], od, ody);
					m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
					m_ferunData.m_CFnPrint.fnprint("} {\\f2\\fs14");
                    // Prints desmom[5] with desmom[8], then desmom[7] with desmom[6], divided by
                    // u1 (CONV0·CONV2).
                    m_ferunData.pr_buf = String.Format(CD4SCN.scns[316], m_ferunData.desmom[5] / m_ferunData.u1, m_ferunData.ABBR0, m_ferunData.ABBR2, m_ferunData.desmom[8] / m_ferunData.u1, m_ferunData.ABBR0, m_ferunData.ABBR2);
					m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);

					m_ferunData.pr_buf = String.Format(CD4SCN.scns[317], m_ferunData.desmom[7] / m_ferunData.u1, m_ferunData.ABBR0, m_ferunData.ABBR2, m_ferunData.desmom[6] / m_ferunData.u1, m_ferunData.ABBR0, m_ferunData.ABBR2);
					m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);

					m_ferunData.u1 = m_ferunData.CONV10*m_ferunData.CONV10;

					m_ferunData.pr_buf = String.Format(CD4SCN.scns[318], end_col_strip_widthx / m_ferunData.u1, m_ferunData.ABBR10, bdesc, end_col_strip_widthz/m_ferunData.u1, m_ferunData.ABBR10, memd);
					m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);

                    m_ferunData.pr_buf = String.Format(CD4SCN.scns[319], m_ferunData.dim.tofstlx / m_ferunData.CONV10, m_ferunData.ABBR10, m_ferunData.dim.tofstlz / m_ferunData.CONV10, m_ferunData.ABBR10);
                    m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
					m_ferunData.m_CFnPrint.fnprint("}");

					m_ferunData.m_CFnPrint.fnprint(CD4SCN.scns[320]);
					// Top rows use the top anchor flags; the row count was computed right after
					// the top design.
					for (i = 0 ; i < length ; i++)
					{
						if (Convert.ToBoolean(trfalx[i]))
						{
							od = "(Anchor)";
						}
						else
						{
							od = "        ";
						}
						if (Convert.ToBoolean(trfaly[i]))
						{
							ody = "(Anchor)";
						}
						else
						{
							ody = "        ";
						}
						// With no top X candidate, row 0 shows scns[332] if top X steel was
						// required, or scns[334] followed by an RTF group of 36 blanks if it was
						// not.
						if (!Convert.ToBoolean(num_bars_x) && !Convert.ToBoolean(i))
						{
							if(Convert.ToBoolean(end_col_strip_widthx))
							{
								m_ferunData.pr_buf = String.Format("{0,-63}", CD4SCN.scns[332]);
							}
							else
							{
                                m_ferunData.pr_buf = String.Format("{0,-63}", CD4SCN.scns[334]);
								m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
								m_ferunData.m_CFnPrint.fnprint("{\\f2\\fs14");
								m_ferunData.pr_buf = String.Format("{0,36}", " ") + "}";
							}
							m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
						}
						else if (i < num_bars_x)
						{
							m_ferunData.m_CFnPrint.fnprint("{\\f2\\fs14") ;
							m_ferunData.pr_buf = String.Format(CD4SCN.scns[321], tradds_x[i].num, tradds_x[i].descr, tradds_x[i].space / m_ferunData.CONV10, m_ferunData.ABBR10, od);
							m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
							m_ferunData.m_CFnPrint.fnprint("}") ;
						}
						else
						{
							m_ferunData.pr_buf = String.Format("{0,63}"," ");
							m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
						}
						// The Y column uses the same choice between scns[332] and scns[334],
						// wrapped in an RTF group.
						if (!Convert.ToBoolean(num_bars_y) && !Convert.ToBoolean(i))
						{
							if (Convert.ToBoolean(end_col_strip_widthz))
							{
								m_ferunData.m_CFnPrint.fnprint("{\\f2\\fs14") ;
								m_ferunData.pr_buf = String.Format("{0,-63}", CD4SCN.scns[332]);
								m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
								m_ferunData.m_CFnPrint.fnprint("}") ;
							}
							else
							{
								m_ferunData.m_CFnPrint.fnprint("{\\f2\\fs14") ;
                                m_ferunData.pr_buf = String.Format("{0,-63}", CD4SCN.scns[334]);
								m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
								m_ferunData.m_CFnPrint.fnprint("}") ;
							}
						}
						else if (i < num_bars_y)
						{
							m_ferunData.m_CFnPrint.fnprint("{\\f2\\fs14") ;
							m_ferunData.pr_buf = String.Format(CD4SCN.scns[321], tradds_y[i].num, tradds_y[i].descr, tradds_y[i].space / m_ferunData.CONV10, m_ferunData.ABBR10, ody);
							m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
							m_ferunData.m_CFnPrint.fnprint("}") ;
						}
						m_ferunData.m_CFnPrint.fnprint("\\par");
					}
					m_ferunData.m_CFnPrint.fnprint("\\par");
				}

				// scns[323] is printed only when the footing is not square.
				if (m_ferunData.dim.ftgz != m_ferunData.dim.ftgx)
				{
					m_ferunData.m_CFnPrint.fnprint(CD4SCN.scns[323]);
				}
				// Steel quantity: the bottom plus top area in each direction times its bar run
				// (ftgx − 6 for X bars, ftgz − 6 for Y bars), scaled by 490/1728 and divided by
				// CONV8.
				xdim = ((area_of_steel_x + end_col_strip_widthx)*(m_ferunData.dim.ftgx - 6.0) + (area_of_steel_y + end_col_strip_widthz)*(m_ferunData.dim.ftgz - 6.0))*490.0/1728.0/m_ferunData.CONV8;
				// Concrete quantity: ftgx·ftgz·ftgdepth divided by CONV9 three times.
				ydim = (m_ferunData.dim.ftgx*m_ferunData.dim.ftgz*m_ferunData.ftgdepth)/ m_ferunData.CONV9/m_ferunData.CONV9/m_ferunData.CONV9;

				// A bold header followed by an RTF group holding the quantities line, closed with
				// a paragraph mark.
				m_ferunData.m_CFnPrint.fnprint("{\\b\\f2\\fs14 QUANTITIES : }{\\f2\\fs14");
                m_ferunData.pr_buf = String.Format(CD4SCN.scns[324], xdim, m_ferunData.ABBR8, ydim, m_ferunData.ABBR9);

				m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
				m_ferunData.m_CFnPrint.fnprint("}\\par");

				// Success means only that the report completed; exceeded ratio limits show up only
				// in the printed labels.
				return(1);
			}
			catch (Exception ex)
			{	
				// Any exception stores its message in gMessageText and returns -1; output written
				// before the failure remains.
				m_ferunData.gMessageText = ex.Message;
				return(-1);
			}
		}
	}
}
