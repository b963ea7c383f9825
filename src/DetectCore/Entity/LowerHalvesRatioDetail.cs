/*
 * Eight lower halves ratio values, numbered 1 to 8, as plain doubles; nothing limits them to any
 * range, and an unassigned ratio reads as 0 rather than as missing.
 */
namespace SparkDotNetCore.DetectCore.Entity
{
    public class LowerHalvesRatioDetail
    {
        public double LOWER_HALVES_RATIO_1 { get; set; }
        public double LOWER_HALVES_RATIO_2 { get; set; }
        public double LOWER_HALVES_RATIO_3 { get; set; }
        public double LOWER_HALVES_RATIO_4 { get; set; }
        public double LOWER_HALVES_RATIO_5 { get; set; }
        public double LOWER_HALVES_RATIO_6 { get; set; }
        public double LOWER_HALVES_RATIO_7 { get; set; }
        public double LOWER_HALVES_RATIO_8 { get; set; }
    }
}
