/*
 * Sixteen girdle valley values, numbered 1 to 16, held as plain settable doubles with no behaviour
 * or validation.
 */
namespace SparkDotNetCore.DetectCore.Entity
{
    /// <summary>
    /// This class has twice the entries of the eight-value girdle bezel and bone classes; JSON
    /// names follow these exact property names, and an unset value stays 0.
    /// </summary>
    public class GirdleValleyDetail
    {
        public double GIRDLE_VALLEY_1 { get; set; }
        public double GIRDLE_VALLEY_2 { get; set; }
        public double GIRDLE_VALLEY_3 { get; set; }
        public double GIRDLE_VALLEY_4 { get; set; }
        public double GIRDLE_VALLEY_5 { get; set; }
        public double GIRDLE_VALLEY_6 { get; set; }
        public double GIRDLE_VALLEY_7 { get; set; }
        public double GIRDLE_VALLEY_8 { get; set; }
        public double GIRDLE_VALLEY_9 { get; set; }
        public double GIRDLE_VALLEY_10 { get; set; }
        public double GIRDLE_VALLEY_11 { get; set; }
        public double GIRDLE_VALLEY_12 { get; set; }
        public double GIRDLE_VALLEY_13 { get; set; }
        public double GIRDLE_VALLEY_14 { get; set; }
        public double GIRDLE_VALLEY_15 { get; set; }
        public double GIRDLE_VALLEY_16 { get; set; }
    }
}
