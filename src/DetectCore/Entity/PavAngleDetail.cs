/*
 * Sixteen pav angle values, numbered 1 to 16, stored as plain settable doubles without validation.
 */
namespace SparkDotNetCore.DetectCore.Entity
{
    /// <summary>
    /// It matches the sixteen-entry layout of the crown angle class; serialized names come from
    /// these exact property names, and any value left unset remains 0.
    /// </summary>
    public class PavAngleDetail
    {
        public double PAV_ANGLE_1 { get; set; }
        public double PAV_ANGLE_2 { get; set; }
        public double PAV_ANGLE_3 { get; set; }
        public double PAV_ANGLE_4 { get; set; }
        public double PAV_ANGLE_5 { get; set; }
        public double PAV_ANGLE_6 { get; set; }
        public double PAV_ANGLE_7 { get; set; }
        public double PAV_ANGLE_8 { get; set; }
        public double PAV_ANGLE_9 { get; set; }
        public double PAV_ANGLE_10 { get; set; }
        public double PAV_ANGLE_11 { get; set; }
        public double PAV_ANGLE_12 { get; set; }
        public double PAV_ANGLE_13 { get; set; }
        public double PAV_ANGLE_14 { get; set; }
        public double PAV_ANGLE_15 { get; set; }
        public double PAV_ANGLE_16 { get; set; }
    }
}
