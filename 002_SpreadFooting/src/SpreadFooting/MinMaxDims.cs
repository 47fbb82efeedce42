/*
 * Holds minimum and maximum footing dimensions and ratios in the X and Z directions.
 */
namespace SpreadFooting.SFD
{
    public class MinMaxDimsStruct
    {
        public double MinDimX;

        public double MaxDimX;

        public double MinDimZ;

        public double MaxDimZ;

        public double MinRatioX;

        public double MaxRatioX;

        public double MinRatioZ;

        public double MaxRatioZ;
    }
}
