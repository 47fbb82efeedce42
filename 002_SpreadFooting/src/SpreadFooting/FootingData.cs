using System.Linq;

namespace SpreadFooting.SFD
{
    /// <summary>
    /// Holds footing, column and baseplate geometry plus soil values as plain fields. No member
    /// checks that the column or baseplate fits inside the footing, or that any size is positive.
    /// </summary>
    public class FootingDataStruct
    {
        /// <summary>
        /// Dimension of Column(Width) X direction.
        /// </summary>
        public double ColDimsX;

        /// <summary>
        /// Dimension of Column(Width) Z direction.
        /// </summary>
        public double ColDimsZ;

        /// <summary>
        /// Distance of column from origin of the 
        /// footing plan from X direction.
        /// </summary>
        public double ColumnOffsetX;

        /// <summary>
        /// Distance of column from origin of the 
        /// footing plan from Z direction.
        /// </summary>
        public double ColumnOffsetZ;

        /// <summary>
        /// The steel offsets have no range check here; callers decide their units and limits.
        /// </summary>
        public double BotSteelOffsetX;

        public double BotSteelOffsetZ;

        public double TopSteelOffsetX;

        public double TopSteelOffsetZ;

        /// <summary>
        /// Dimension of footing in X direction.
        /// </summary>
        public double FootingDimX;

        /// <summary>
        /// Dimension of footing in Z direction.
        /// </summary>
        public double FootingDimZ;

        /// <summary>
        /// Dimension of baseplate in X direction.
        /// </summary>
        public double BasePlateDimX;

        /// <summary>
        /// Dimension of baseplate in Z direction.
        /// </summary>
        public double BasePlateDimZ;

        /// <summary>
        /// Minimum thickness of footing.
        /// </summary>
        public double MinThick;

        /// <summary>
        /// Bearing pressure.
        /// </summary>
        public double VerticalSoil;

        public double FlexuralSoil;
    }
}
