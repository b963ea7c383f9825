/*
 * Sixteen pav depth values, numbered 1 to 16, kept as independent settable doubles with no checks
 * on range or sign.
 */
namespace SparkDotNetCore.DetectCore.Entity
{
    /// <summary>
    /// Renaming a property changes its JSON field name, since no attributes pin it; because doubles
    /// are non-nullable, a depth that is never filled reads as 0.
    /// </summary>
    public class PavDepthDetail
    {
        public double PAV_DEPTH_1 { get; set; }
        public double PAV_DEPTH_2 { get; set; }
        public double PAV_DEPTH_3 { get; set; }
        public double PAV_DEPTH_4 { get; set; }
        public double PAV_DEPTH_5 { get; set; }
        public double PAV_DEPTH_6 { get; set; }
        public double PAV_DEPTH_7 { get; set; }
        public double PAV_DEPTH_8 { get; set; }
        public double PAV_DEPTH_9 { get; set; }
        public double PAV_DEPTH_10 { get; set; }
        public double PAV_DEPTH_11 { get; set; }
        public double PAV_DEPTH_12 { get; set; }
        public double PAV_DEPTH_13 { get; set; }
        public double PAV_DEPTH_14 { get; set; }
        public double PAV_DEPTH_15 { get; set; }
        public double PAV_DEPTH_16 { get; set; }
    }
}
