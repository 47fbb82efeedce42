namespace SpreadFooting.SFD
{
    /// <summary>
    /// This class contains the data related to load factors.
    /// </summary>
    public class LoadFactorStruct
    {
        public double Dead;
        
        public double Live;

        public double Wind;

        public double Seismic;

        public double Roof;

        /// <summary>
        /// ComboString and factorID are stored next to the factors; nothing in this class ties them
        /// to the factor values.
        /// </summary>
        public string ComboString;

        public int factorID;
    }
}
