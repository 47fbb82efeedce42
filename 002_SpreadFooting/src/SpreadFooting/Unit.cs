/*
 * Gives fixed integer positions to length, force, angle, temperature, speed and other units so
 * they can be picked by name.
 */
namespace SpreadFooting
{
    /// <summary>
    /// Positions in SFDocument's unit table, which Com.units[] indexes
    /// </summary>
    public enum Unit
    {
        UnitIN = 0,
        UnitFT = 1,
        UnitMM = 2,
        UnitCM = 3,
        UnitM = 4,
        UnitLB = 5,
        UnitK = 6,
        UnitT = 7,
        UnitKGF = 8,
        UnitN = 9,
        UnitKN = 10,
        UnitMT = 11,
        UnitRAD = 12,
        UnitDEG = 13,
        UnitF = 14,
        UnitC = 15,
        /// <summary>
        /// Values 16 and 17 are skipped, so later members keep their own table positions.
        /// </summary>
        UnitMPH = 18,
        UnitKPH = 19,
        UnitYDS = 20,
        UnitMN = 21
    }
}
