namespace SpreadFooting.SFD
{
    /// <summary>
    /// This class contains the data related to soil properties.
    /// </summary>
    public class SoilPStruct
    {
        /// <summary>
        /// Plain fields with zero defaults; no range or unit checks happen here.
        /// </summary>
        public double SoilFriction;

        public double SoilDensity;

        public double SoilCohesion;

        public double PhiAngle;

        public double FootingDepth;
    }
}
