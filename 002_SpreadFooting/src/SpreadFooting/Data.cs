/*
 * Defines two serializable data holders: Unit, an immutable triple of name, abbreviation and
 * conversion factor that only its constructor sets, and Data, a mutable set of integer counters
 * plus a 21-element short array.
 */
using System;

namespace SpreadFooting.SFD {
    [Serializable()]
    public struct Unit {
        public readonly string name;
        public readonly string abbr;
        public readonly double conv;

        public Unit(string name, string abbr, double conv) {
            this.name = name;
            this.abbr = abbr;
            this.conv = conv;
        }
    };

    [Serializable()]
    public class Data {
        public int rerun = 0;
        public int numcase = 0;
        public int comb = 0;
        public int page_num = 0;
        public int lines = 0;
        public short[] units = new short[21];
    }

}
