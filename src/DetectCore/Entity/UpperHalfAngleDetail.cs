/*
 * Sixteen upper half angle values, numbered 1 to 16, kept as plain settable doubles with no
 * behaviour of their own.
 */
namespace SparkDotNetCore.DetectCore.Entity
{
    /// <summary>
    /// No attributes rename the properties, so any JSON mapping uses these exact upper-case names,
    /// and a non-nullable double left unset reads as 0, not as missing.
    /// </summary>
    public class UpperHalfAngleDetail
    {
        public double UPPER_HALF_ANGLE_1 { get; set; }
        public double UPPER_HALF_ANGLE_2 { get; set; }
        public double UPPER_HALF_ANGLE_3 { get; set; }
        public double UPPER_HALF_ANGLE_4 { get; set; }
        public double UPPER_HALF_ANGLE_5 { get; set; }
        public double UPPER_HALF_ANGLE_6 { get; set; }
        public double UPPER_HALF_ANGLE_7 { get; set; }
        public double UPPER_HALF_ANGLE_8 { get; set; }
        public double UPPER_HALF_ANGLE_9 { get; set; }
        public double UPPER_HALF_ANGLE_10 { get; set; }
        public double UPPER_HALF_ANGLE_11 { get; set; }
        public double UPPER_HALF_ANGLE_12 { get; set; }
        public double UPPER_HALF_ANGLE_13 { get; set; }
        public double UPPER_HALF_ANGLE_14 { get; set; }
        public double UPPER_HALF_ANGLE_15 { get; set; }
        public double UPPER_HALF_ANGLE_16 { get; set; }
    }
}
