/*
 * Sixteen crown height values, numbered 1 to 16, kept as separate settable doubles, and nothing
 * here checks range, sign or consistency between them.
 */
namespace SparkDotNetCore.DetectCore.Entity
{
    /// <summary>
    /// Because no attributes rename them, any JSON mapping relies on these exact property names,
    /// and a height that is never assigned reads as 0.
    /// </summary>
    public class CrownHeightDetail
    {
        public double CROWN_HEIGHT_1 { get; set; }
        public double CROWN_HEIGHT_2 { get; set; }
        public double CROWN_HEIGHT_3 { get; set; }
        public double CROWN_HEIGHT_4 { get; set; }
        public double CROWN_HEIGHT_5 { get; set; }
        public double CROWN_HEIGHT_6 { get; set; }
        public double CROWN_HEIGHT_7 { get; set; }
        public double CROWN_HEIGHT_8 { get; set; }
        public double CROWN_HEIGHT_9 { get; set; }
        public double CROWN_HEIGHT_10 { get; set; }
        public double CROWN_HEIGHT_11 { get; set; }
        public double CROWN_HEIGHT_12 { get; set; }
        public double CROWN_HEIGHT_13 { get; set; }
        public double CROWN_HEIGHT_14 { get; set; }
        public double CROWN_HEIGHT_15 { get; set; }
        public double CROWN_HEIGHT_16 { get; set; }
    }
}
