namespace SpreadFooting.SFD
{
    /// <summary>
    /// This clas contains the data related to material
    /// </summary>
    public class MaterialPropertiesStruct
    {
        /// <summary>
        /// Plain fields; this class enforces no units or ranges.
        /// </summary>
        public double SteelFy;

        public double ConcreteFc;

        /// <summary>
        /// Weight of the concrete per unit volume.
        /// </summary>
        public double Density;

        public double ColumnFc;
    }
}
