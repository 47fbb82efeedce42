using System;
using System.IO;
using System.Text;

namespace Footing
{
    /// <summary>
    /// Writes the footing design report as an RTF document. The stages print RTF fragments
    /// through fnprint; the report is kept in memory until fclose writes it to gProjectPath.rtf.
    /// </summary>
    public class CFnPrint
    {
        private ferunData m_ferunData;
        private StringBuilder m_Report;
        private int m_OpenGroups;           // groups open in the report, the document's root group included

        public CFnPrint()
        {
            try
            {
                m_ferunData = ferunData.Instance;
                m_Report = new StringBuilder();
                m_OpenGroups = 0;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Starts the report afresh: RTF prolog, title, job data and the footing ID line, whose group stays open
        /// </summary>
        public void WriteRTF()
        {
            // Any earlier report text is discarded, and the group count restarts with it.
            m_Report = new StringBuilder();
            m_OpenGroups = 0;

            // f2 is the fixed-pitch font of the 132 column layout; landscape letter page with 0.5 in margins
            fnprint("{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0\\froman Times New Roman;}{\\f1\\fswiss Arial;}{\\f2\\fmodern\\fprq1 Courier New;}}");
            fnprint("\\paperw15840\\paperh12240\\margl720\\margr720\\margt720\\margb720\\landscape");
            PrintSubHeaders(252);
            fnprint("{\\f2\\fs14\\par");
            fnprint("   JOB         : " + EscapeRTF(m_ferunData.JobInfo.Job) + "\\par");
            fnprint("   DESIGNED BY : " + EscapeRTF(m_ferunData.JobInfo.DesignedBy) + "\\par");
            fnprint("   FILE        : " + EscapeRTF(m_ferunData.JobInfo.Filename) + "\\par\\par}");
            // This group stays open; EndRTF closes it together with the root group.
            fnprint("{\\f2\\fs14 " + string.Format(CD4SCN.scns[254], EscapeRTF(m_ferunData.JobInfo.FootingID)));
        }

        /// <summary>
        /// The user's text as RTF: backslashes and braces escaped, characters past ASCII as \uN?
        /// </summary>
        public static string EscapeRTF(string text)
        {
            StringBuilder rtf = new StringBuilder();
            foreach (char c in text)
            {
                if (c == '\\' || c == '{' || c == '}')
                    rtf.Append('\\').Append(c);
                else if (c > 127)
                    rtf.Append("\\u").Append((short)c).Append('?');
                else
                    rtf.Append(c);
            }
            return rtf.ToString();
        }

        /// <summary>
        /// Appends an RTF fragment and a line break; a '}' that would close the document's root group is left out
        /// </summary>
        public void fnprint(string text)
        {
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                // Only a backslash followed by \, { or } is an escape. Control words such as \par
                // pass through without touching the group count.
                if (c == '\\' && i + 1 < text.Length && (text[i + 1] == '\\' || text[i + 1] == '{' || text[i + 1] == '}'))
                {
                    m_Report.Append(c).Append(text[++i]);   // escaped character, not a group
                    continue;
                }
                if (c == '{')
                {
                    m_OpenGroups++;
                }
                else if (c == '}')
                {
                    // A '}' is dropped when only the root group, or nothing, is open, so no
                    // fragment can end the document early; EndRTF writes the final brace.
                    if (m_OpenGroups <= 1)
                        continue;
                    m_OpenGroups--;
                }
                m_Report.Append(c);
            }
            m_Report.Append("\r\n");
        }

        /// <summary>
        /// Starts a new block: resets the paragraph formatting
        /// </summary>
        public void StartToPrintHeader()
        {
            fnprint("\\pard");
        }

        /// <summary>
        /// Prints a bold, centred heading line
        /// </summary>
        public void PrintSubHeaders(int n)
        {
            // The scns text goes in unescaped, so any brace in it counts as a group.
            fnprint("\\pard\\qc{\\b\\f2\\fs14 " + CD4SCN.scns[n].Trim() + "}\\par\\pard");
        }

        /// <summary>
        /// Closes every group still open, then the document
        /// </summary>
        public void EndRTF()
        {
            // This closes the footing ID group left open by WriteRTF, any other open group, and
            // then the root. Any later '}' is dropped because the count is now 0.
            m_Report.Append('}', m_OpenGroups);
            m_OpenGroups = 0;
        }

        /// <summary>
        /// Writes the report to the project's .rtf file
        /// </summary>
        public void fclose()
        {
            // Only what is buffered is written, and any file of that name is overwritten. Call
            // EndRTF first, or the groups stay unclosed.
            File.WriteAllText(m_ferunData.gProjectPath + ".rtf", m_Report.ToString());
        }
    }
}
