/*
 * Shared constants for the footing code: slots for governing results, unit categories, status
 * codes and a tolerance.
 */
namespace Footing
{
    public static class GlobalData
    {
        /// <summary>
        /// Slots in GoverningColumn and GoverningCombo: FIND_PRESS writes MAXPRESS, and GOTO355
        /// writes the literal slots 0, 1 and 2, which match XDIM, ZDIM and THICKNESS.
        /// </summary>
        public const int XDIM = 0;
        public const int ZDIM = 1;
        public const int THICKNESS = 2;
        public const int BOTTOMX = 3;
        public const int BOTTOMZ = 4;
        public const int TOPX = 5;
        public const int TOPZ = 6;
        public const int KEYX = 7;
        public const int KEYZ = 8;
        public const int MAXPRESS = 9;

        /// <summary>
        /// A separate index set that starts again at 0, so its values overlap the slots above.
        /// </summary>
        public const int FOOTING_LOADS_LENGTH = 0;
        public const int LOADS_FORCE = 1;
        public const int YIELD_STRESS_LENGTH = 2;
        public const int YIELD_STRESS_FORCE = 3;
        public const int WEIGHT_DENSITY_LENGTH = 4;
        public const int WEIGHT_DENSITY_FORCE = 5;
        public const int COL_FTG_THICK_LENGTH = 6;
        public const int PHI_ANGLE = 7;
        public const int STRESSES_LENGTH_UNITS = 8;
        public const int STRESSES_FORCE_UNITS = 9;
        public const int INPUTUNITS = 10;

        /// <summary>
        /// ERR, NO and QUIT all equal -1, so a -1 result cannot tell them apart; GOTO355 returns
        /// ERR through Convert.ToInt32.
        /// </summary>
        public const int TRUE = 1;
        public const int FALSE = 0;
        public const int YES = 1;
        public const int NO = -1;
        public const int ERR = -1;
        public const int OK = 1;
        public const int QUIT = -1;

        public const int JOB = 1;
        public const int WORK = 2;


        public const int RERUN = 1;
        public const int NEWJOB = 2;
        public const int MAXLINES = 55;

        /// <summary>
        /// Same value as the 0.0001 literals used in FIND_PRESS and GOTO355.
        /// </summary>
        public const double DTOL = 0.0001;
    }
}
