/*
 * Eight girdle bezel values, numbered 1 to 8, as plain settable doubles with no validation; an
 * unset entry defaults to 0, which looks the same as a measured zero.
 */
namespace SparkDotNetCore.DetectCore.Entity
{
    public class GirdleBezelDetail
    {
        public double GIRDLE_BEZEL_1 { get; set; }
        public double GIRDLE_BEZEL_2 { get; set; }
        public double GIRDLE_BEZEL_3 { get; set; }
        public double GIRDLE_BEZEL_4 { get; set; }
        public double GIRDLE_BEZEL_5 { get; set; }
        public double GIRDLE_BEZEL_6 { get; set; }
        public double GIRDLE_BEZEL_7 { get; set; }
        public double GIRDLE_BEZEL_8 { get; set; }
    }
}
