/*
 * Holds the fixed label text for the spread-footing input data as public static string arrays: one
 * array of seven asterisk-wrapped section banners, then one array of item labels for each group of
 * values. No logic is attached; other code reads these strings as written.
 */
namespace SpreadFooting
{
    /// <summary>
    /// The fields are public static and not readonly, so any code can replace an array or change an
    /// element, and every reader sees the change.
    /// </summary>
    class InputDataHeader
    {
        /// <summary>
        /// The surcharge banner ends with six asterisks rather than five, so it matches only when
        /// written exactly as here.
        /// </summary>
        public static string[] InputHeaders = new string[] {"*****UNITS*****", "*****FOOTING DATA*****", "*****DESIGN PARAMETERS*****", 
                                                "*****LOAD COMBINATIONS*****", "*****COLUMN LOADS*****", "*****SURCHARGE LOADS******",
                                                "*****JOB INFORMATION*****"};
        /// <summary>
        /// Ten unit labels, mostly a Length and Force pair for one quantity, with Phi Angle
        /// standing alone.
        /// </summary>
        public static string[] InputUnits = new string[] { "Footing & Loads Length ", "Loads Force ", "Yield Stress Length ", "Yield Stress Force ",
                                                 "Weight Density Length ", "Weight Density Force ", "Col & Ftg Thick Length ", "Phi Angle ",
                                                 "Stresses Length Units ", "Stresses Force Units "};
        /// <summary>
        /// Fifteen footing labels; most dimensions come as X and Z pairs.
        /// </summary>
        public static string[] InputFtg = new string[] { "Column Dimension X ", "Column Dimension Z ", "Column Offset X ", "Column Offset Z ",
                                                 "Bottom Steel Offset X ", "Bottom Steel Offset Z ", "Top Steel Offset X ", "Top Steel Offset Z ",
                                                 "Footing Dimension X ", "Footing Dimension Z ", "Base Plate Dimension X ", "Base Plate Dimension Z ",
                                                 "Allow. Soil Pressure Vertical ", "Allow. Soil Pressure Flexural ", "Minimum Thickness "};
        /// <summary>
        /// Twenty-three labels; "Phi Angle " also appears in InputUnits, so that text alone does
        /// not show which group it belongs to.
        /// </summary>
        public static string[] InputDsgn = new string[] { "Steel Yield (fy) ", "Concrete Strength (f'c) ", "Concrete Density ",
                                                 "Column (f'c) ", "Minimum Dimension X ", "Minimum Dimension Z ", "Maximum Dimension X ", 
                                                 "Maximum Dimension Z ", "Minimum Ratio X ", "Minimum Ratio Z ", "Maximum Ratio X ", "Maximum Ratio Z ",
                                                 "Increment Factor Length ", "Increment Factor Thick ", "Increment Factor Load/Key ", "Safety Factor Uplift ",
                                                 "Safety Factor Overturning ", "Safety Factor Sliding ", "Soil Properties Friction ", "Soil Properties Density ",
                                                 "Soil Properties Cohesion ", "Footing Depth ", "Phi Angle "};
        /// <summary>
        /// Nineteen labels: description and combination ID, then Vertical, X and Z for each of five
        /// load kinds, then two horizontal loads.
        /// </summary>
        public static string[] InputLoads = new string[] { "Description ", "Combination ID ", "Total or Dead Vertical ", "Total or Dead - X ", 
                                                 "Total or Dead - Z ", "Live Vertical ", "Live X ", "Live Z ", "Wind Vertical ", "Wind X ", 
                                                 "Wind Z ", "Roof Vertical ", "Roof X ", "Roof Z ", "Earthquake Vertical ", "Earthquake X ",
                                                 "Earthquake Z ", "Horiz X ", "Horiz Z " };
        public static string[] InputCombos = new string[] { "Combination " };
        /// <summary>
        /// Most labels end with a space, but "Is Surcharge" here and "Designed By" below do not.
        /// </summary>
        public static string[] InputSurLoads = new string[] { "Is Surcharge", "Quad 1 ", "Quad 2 ", "Quad 3 ", "Quad 4 " };
        public static string[] ProjectInfo = new string[] { "Job ", "Footing ID ", "Designed By", "File Name ", "File Path ", "Program Path ", "Description " }; 
    }
}
