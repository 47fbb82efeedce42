/*
 * Shared constants: result codes, top/bottom positions, comparison codes, a tolerance value and
 * numbered input groups.
 */
namespace SpreadFooting
{
    public static class Global
    {
        //	Fixed values:

        public const int ERR = -1;
        /// <summary>
        /// NO has the same value as ERR (-1), and OK, CANT and YES all equal 1, so a returned code
        /// cannot tell these names apart.
        /// </summary>
        public const int NO = -1;
        public const int OK = 1;
        public const int CANT = 1;
        public const int YES = 1;

        public const int TOP = 0;
        public const int BOTTOM = 1;

        public const double PI = 3.1415926535897932384626433832795;

        public const int LESSTHAN = 10;
        public const int GREATERTHAN = 20;
        public const int LESSTHANOREQUAL = 30;
        public const int GREATERTHANOREQUAL = 50;
        public const int EQUAL = 40;

        public const double TLEVEL = 0.000001;

        /// <summary>
        /// Input groups are numbered 1 to 7 with no gaps.
        /// </summary>
        public const int UNITS_GROUP = 1;
        public const int FOOTING_DATA_GROUP = 2;
        public const int DESIGN_CRITERIA_GROUP = 3;
        public const int LOADS_GROUP = 4;
        public const int SURLOADS_GROUP = 5;
        public const int JOB_INFO_GROUP = 6;
        public const int COMBINATIONS_GROUP = 7;


    }//end static class Global
}//end SPreadFooting namespace
