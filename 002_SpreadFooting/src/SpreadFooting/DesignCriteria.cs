namespace SpreadFooting.SFD
{
    /// <summary>
    /// This class contains the data for design criteria.
    /// </summary>
    public class DesignCriteriaStruct
    {
        /// <summary>
        /// Plain public fields with no validation; every value defaults to zero until a caller sets
        /// it.
        /// </summary>
        public double FOSUplift;

        public double FOSOverturning;

        public double FOSSliding;
    }
}
