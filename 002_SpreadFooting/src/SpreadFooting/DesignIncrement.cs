namespace SpreadFooting.SFD
{
    /// <summary>
    /// This class contains the data related to
    /// design incrementt.
    /// </summary>
    public class DesignIncrementStruct
    {
        /// <summary>
        /// Nothing here checks the range of these values; they default to zero until set.
        /// </summary>
        public double IncrementL;

        public double IncrementT;

        public double IncrementK;
    }
}
