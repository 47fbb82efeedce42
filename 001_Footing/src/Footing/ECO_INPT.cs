/*
 * Writes the input-echo section of the footing report as RTF text, reading every value from the
 * shared ferunData singleton and sending each formatted line through its CFnPrint printer. The
 * single method eco_inpt runs top to bottom: it first builds combined unit divisors, then prints
 * soil, material and column geometry lines, surcharge and base plate lines, a list of load IDs and
 * descriptions, the numbered load combination equations, and finally one block of vertical, moment
 * and horizontal loads per column. Each line is built by string.Format from a template in
 * CD4SCN.scns into the shared pr_buf field before fnprint emits it, so pr_buf ends up holding only
 * the last line written. Column arrays are read from index 1 to MaxNumColumns, while load
 * combinations read pLoadFactors from index 0.
 */
using System;
using System.Windows.Forms;

namespace Footing
{
    public class ECO_INPT
    {
        /// <summary>
        /// Shared run data taken once in the constructor; every input value, unit factor, unit
        /// label and the printer used below come from it.
        /// </summary>
        private ferunData m_ferunData;

        #region "Constructors"

        public ECO_INPT()
        {
            try
            {
                // The singleton must already hold the input data and a printer before eco_inpt
                // runs, because eco_inpt dereferences its members without any checks.
                m_ferunData = ferunData.Instance;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion



        /// <summary>
        /// Report order is fixed by the sequence of fnprint calls, and several RTF groups are
        /// opened in one call and closed in a later one, so moving or removing a call can leave
        /// braces unpaired.
        /// </summary>
        public void eco_inpt()
        {
            // One counter is reused by every loop below, each of which resets it in its own
            // header.
            int n = 0;

            // Combines CONV2 with CONV0 twice, matching the ABBR2 and ABBR0 labels printed after
            // values divided by it; with CONV2 = 2 and CONV0 = 4 the divisor is 2 / 4 / 4 = 0.125,
            // so a stored 1.0 prints as 8.
            double sbaConv = m_ferunData.CONV2 / m_ferunData.CONV0 / m_ferunData.CONV0;
            // CONV4 over CONV5 twice, used for fc, colfc and fy, which are all labelled ABBR4 and
            // ABBR5.
            double fcConv = m_ferunData.CONV4 / m_ferunData.CONV5 / m_ferunData.CONV5;
            // CONV8 over CONV9 three times, applied to wt_den and sl_den, which are printed with
            // ABBR8 and ABBR9.
            double wgtConv = (m_ferunData.CONV8 / m_ferunData.CONV9) / m_ferunData.CONV9/ m_ferunData.CONV9;
            // CONV8 over CONV9 twice; only sl_cohn is divided by this one.
            double sicofConv = (m_ferunData.CONV8 / m_ferunData.CONV9) / m_ferunData.CONV9;

            m_ferunData.m_CFnPrint.fnprint(CD4SCN.scns[255]);
            // Opens an RTF group in font 2 at size 14 half-points; it stays open through the next
            // five data lines and is closed by the leading brace of the surcharge heading.
            m_ferunData.m_CFnPrint.fnprint("{\\f2\\fs14");

            // Values are divided before formatting, so the text holds display units, and the
            // argument list must stay in step with the placeholders of scns[256].
            m_ferunData.pr_buf = string.Format(CD4SCN.scns[256],
                                m_ferunData.dim1.sba / sbaConv,
                                m_ferunData.ABBR2,
                                m_ferunData.ABBR0,
                                m_ferunData.dflts.fc / fcConv,
                                m_ferunData.ABBR4,
                                m_ferunData.ABBR5,
                                m_ferunData.dflts.colfc / fcConv,
                                m_ferunData.ABBR4,
                                m_ferunData.ABBR5);
            m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);

            m_ferunData.pr_buf = string.Format(CD4SCN.scns[257],
                                m_ferunData.dim1.sbm / sbaConv,
                                m_ferunData.ABBR2,
                                m_ferunData.ABBR0,
                                m_ferunData.dflts.wt_den / wgtConv,
                                m_ferunData.ABBR8,
                                m_ferunData.ABBR9,
                                m_ferunData.dim1.colx / m_ferunData.CONV10,
                                m_ferunData.ABBR10);
            m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);

            m_ferunData.pr_buf = string.Format(CD4SCN.scns[258],
                                m_ferunData.dflts.sl_den / wgtConv,
                                m_ferunData.ABBR8,
                                m_ferunData.ABBR9,
                                m_ferunData.dflts.fy / fcConv,
                                m_ferunData.ABBR4,
                                m_ferunData.ABBR5,
                                m_ferunData.dim1.colz / m_ferunData.CONV10,
                                m_ferunData.ABBR10);
            m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);

            m_ferunData.pr_buf = string.Format(CD4SCN.scns[259],
                                m_ferunData.dflts.sl_frang / m_ferunData.CONV1,
                                m_ferunData.ABBR1,
                                m_ferunData.dim1.colofx / m_ferunData.CONV0,
                                m_ferunData.ABBR0);
            m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);

            // The hsoilfr value is printed as stored with no conversion, as are uplftfos, overfos
            // and slidefos below.
            m_ferunData.pr_buf = string.Format(CD4SCN.scns[260],
                                m_ferunData.dflts.hsoilfr,
                                m_ferunData.dim1.colofz / m_ferunData.CONV0,
                                m_ferunData.ABBR0);
            m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);

            m_ferunData.pr_buf = string.Format(CD4SCN.scns[261],
                                m_ferunData.dflts.sl_cohn / sicofConv,
                                m_ferunData.ABBR8,
                                m_ferunData.ABBR9);
            m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);


            // Closes the data group, prints a bold heading in its own group, then opens a new
            // size-14 group that is closed by the base plate heading.
            m_ferunData.m_CFnPrint.fnprint("}{\\b\\f2\\fs14     SURCHARGE DATA}{\\f2\\fs14 \\par");

            // The ftgld entries read here and below use indexes 1 to 4, all converted with the
            // same divisor as the soil bearing values.
            m_ferunData.pr_buf = string.Format(CD4SCN.scns[262],
                                m_ferunData.dflts.ftgcovr / m_ferunData.CONV0,
                                m_ferunData.ABBR0,
                                m_ferunData.lds.ftgld[1] / sbaConv,
                                m_ferunData.ABBR2,
                                m_ferunData.ABBR0);
            m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);

            m_ferunData.pr_buf = string.Format(CD4SCN.scns[263],
                                m_ferunData.dflts.uplftfos,
                                m_ferunData.lds.ftgld[2] / sbaConv,
                                m_ferunData.ABBR2,
                                m_ferunData.ABBR0);
            m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);


            // Same close, bold heading, reopen pattern, leaving a group open for the overturning
            // line.
            m_ferunData.m_CFnPrint.fnprint("}{\\b\\f2\\fs14    BASE PLATE DATA} {\\f2\\fs14");

            m_ferunData.pr_buf = string.Format(CD4SCN.scns[264],
                                m_ferunData.dflts.overfos,
                                m_ferunData.lds.ftgld[3] / sbaConv,
                                m_ferunData.ABBR2,
                                m_ferunData.ABBR0,
                                m_ferunData.dim1.basx / m_ferunData.CONV10,
                                m_ferunData.ABBR10);
            m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);


            // Closes that group and opens another for the sliding line, which the lone brace after
            // it closes.
            m_ferunData.m_CFnPrint.fnprint("} {\\f2\\fs14");

            m_ferunData.pr_buf = string.Format(CD4SCN.scns[265],
                                m_ferunData.dflts.slidefos,
                                m_ferunData.lds.ftgld[4] / sbaConv,
                                m_ferunData.ABBR2,
                                m_ferunData.ABBR0,
                                m_ferunData.dim1.basz / m_ferunData.CONV10,
                                m_ferunData.ABBR10);
            m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);

            m_ferunData.m_CFnPrint.fnprint("}");


            // Each new section starts with StartToPrintHeader and a self-contained blank paragraph
            // group; the same pair is repeated before each following section.
            m_ferunData.m_CFnPrint.StartToPrintHeader();
            m_ferunData.m_CFnPrint.fnprint("{\\f2\\fs14" + "\\par}");
            // PrintSubHeaders takes a scns index, and this section's templates follow on from it
            // at 344 and 345.
            m_ferunData.m_CFnPrint.PrintSubHeaders(343);
            m_ferunData.m_CFnPrint.fnprint(CD4SCN.scns[344]);

            // Column data is 1-based; the paragraph mark comes before each row so the first row
            // also starts on its own line.
            for (n = 1; n <= m_ferunData.MaxNumColumns; n++)
            {
                m_ferunData.m_CFnPrint.fnprint("\\par");
                // Only the trimmed description passes through CFnPrint.EscapeRTF before going into
                // the RTF stream; LoadId is inserted as it is.
                m_ferunData.pr_buf = string.Format(CD4SCN.scns[345],
                                    m_ferunData.lds.LoadId[n],
                                    CFnPrint.EscapeRTF(m_ferunData.lds.Description[n].Trim()));
                m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
            }

            // Ends this section's output before the load combination section begins.
            m_ferunData.m_CFnPrint.fnprint("}");


            m_ferunData.m_CFnPrint.StartToPrintHeader();
            m_ferunData.m_CFnPrint.fnprint("{\\f2\\fs14" + "\\par}");

            m_ferunData.m_CFnPrint.PrintSubHeaders(347);
            m_ferunData.m_CFnPrint.fnprint(CD4SCN.scns[348]);

            // Combinations are 0-based in pLoadFactors but numbered from 1 in the report, so
            // pLoadFactors[0] prints as combination 1 with its stored Equation text.
            for (n = 0; n < m_ferunData.gNumLoadCombos; n++)
            {
                m_ferunData.m_CFnPrint.fnprint("\\par");
                m_ferunData.pr_buf = string.Format(CD4SCN.scns[349],
                                    n + 1,
                                    m_ferunData.pLoadFactors[n].Equation);
                m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
            }

            // Blank line after the load combinations before the column loads
            m_ferunData.m_CFnPrint.StartToPrintHeader();
            m_ferunData.m_CFnPrint.fnprint("{\\f2\\fs14" + "\\par}");


            // Resets the load order to the identity, column n at position n, converted to a short;
            // with zero columns the loop does nothing.
            for (n = 1; n <= m_ferunData.MaxNumColumns; n++)
                m_ferunData.lds.ldorder[n] = System.Convert.ToInt16(n);


            // Convert.ToBoolean of a number is true for any nonzero value, so the column load
            // section is skipped entirely when MaxNumColumns is 0.
            if (System.Convert.ToBoolean(m_ferunData.MaxNumColumns))
            {
                m_ferunData.m_CFnPrint.StartToPrintHeader();
                m_ferunData.m_CFnPrint.fnprint("{\\f2\\fs14" + "\\par}");
                m_ferunData.m_CFnPrint.PrintSubHeaders(266);

                for (n = 1; n <= m_ferunData.MaxNumColumns; n++)
                {
                    // Bold group for the load ID title; the next call closes it and opens a plain
                    // group that the final "}\\par" of this iteration closes.
                    m_ferunData.m_CFnPrint.fnprint("{\\b\\f2\\fs14");
                    m_ferunData.pr_buf = string.Format(CD4SCN.scns[267], m_ferunData.lds.LoadId[n]);
                    m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
                    m_ferunData.m_CFnPrint.fnprint("} {\\f2\\fs14");


                    // Vertical loads are divided by CONV2 alone and each is followed by ABBR2, in
                    // the order dead, live, wind, seismic, roof.
                    m_ferunData.pr_buf = string.Format(CD4SCN.scns[268],
                                         m_ferunData.lds.VertLd[n] / m_ferunData.CONV2,
                                         m_ferunData.ABBR2,
                                         m_ferunData.lds.VertLive[n] / m_ferunData.CONV2,
                                         m_ferunData.ABBR2,
                                         m_ferunData.lds.VertWind[n] / m_ferunData.CONV2,
                                         m_ferunData.ABBR2,
                                         m_ferunData.lds.VertSeismic[n] / m_ferunData.CONV2,
                                         m_ferunData.ABBR2,
                                         m_ferunData.lds.VertRoof[n] / m_ferunData.CONV2,
                                         m_ferunData.ABBR2);

                    m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);


                    // Moments are divided by CONV2 and then by CONV0, and each of the five load
                    // cases is followed by the ABBR0 and ABBR2 labels.
                    m_ferunData.pr_buf = string.Format(CD4SCN.scns[269],
                                            m_ferunData.lds.XDead[n] / m_ferunData.CONV2 / m_ferunData.CONV0,
                                            m_ferunData.ABBR0,
                                            m_ferunData.ABBR2,
                                            m_ferunData.lds.XLive[n] / m_ferunData.CONV2 / m_ferunData.CONV0,
                                            m_ferunData.ABBR0,
                                            m_ferunData.ABBR2,
                                            m_ferunData.lds.XWind[n] / m_ferunData.CONV2 / m_ferunData.CONV0,
                                            m_ferunData.ABBR0,
                                            m_ferunData.ABBR2,
                                            m_ferunData.lds.XSeismic[n] / m_ferunData.CONV2 / m_ferunData.CONV0,
                                            m_ferunData.ABBR0,
                                            m_ferunData.ABBR2,
                                            m_ferunData.lds.XRoof[n] / m_ferunData.CONV2 / m_ferunData.CONV0,
                                            m_ferunData.ABBR0,
                                            m_ferunData.ABBR2);
                    m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);

                    // Z moments use the same conversion and label order as the X moments above.
                    m_ferunData.pr_buf = string.Format(CD4SCN.scns[270],
                                            m_ferunData.lds.ZDead[n] / m_ferunData.CONV2 / m_ferunData.CONV0,
                                            m_ferunData.ABBR0,
                                            m_ferunData.ABBR2,
                                            m_ferunData.lds.ZLive[n] / m_ferunData.CONV2 / m_ferunData.CONV0,
                                            m_ferunData.ABBR0,
                                            m_ferunData.ABBR2,
                                            m_ferunData.lds.ZWind[n] / m_ferunData.CONV2 / m_ferunData.CONV0,
                                            m_ferunData.ABBR0,
                                            m_ferunData.ABBR2,
                                            m_ferunData.lds.ZSeismic[n] / m_ferunData.CONV2 / m_ferunData.CONV0,
                                            m_ferunData.ABBR0,
                                            m_ferunData.ABBR2,
                                            m_ferunData.lds.ZRoof[n] / m_ferunData.CONV2 / m_ferunData.CONV0,
                                            m_ferunData.ABBR0,
                                            m_ferunData.ABBR2);


                    m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);

                    // Horizontal loads are printed as two single-value lines, converted by CONV2
                    // only.
                    m_ferunData.pr_buf = string.Format(CD4SCN.scns[271],
                                                m_ferunData.lds.XHoriz[n] / m_ferunData.CONV2,
                                                m_ferunData.ABBR2);
                    m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
                    m_ferunData.pr_buf = string.Format(CD4SCN.scns[272],
                                                m_ferunData.lds.ZHoriz[n] / m_ferunData.CONV2,
                                                m_ferunData.ABBR2);
                    m_ferunData.m_CFnPrint.fnprint(m_ferunData.pr_buf);
                    // Closes the plain group and ends the paragraph, so each column's block is
                    // separated from the next one.
                    m_ferunData.m_CFnPrint.fnprint("}\\par");
                }
            }
        }
    }
}
