/*
 * Sixteen crown angle values, numbered 1 to 16, stored as independent settable doubles with no
 * logic, validation or range checks.
 */
namespace SparkDotNetCore.DetectCore.Entity
{
    /// <summary>
    /// No JsonProperty attributes are present, so serialized names follow these exact upper-case
    /// names under the active serializer settings, and an unassigned value stays 0.
    /// </summary>
    public class CrownAngleDetail
    {
        public double CROWN_ANGLE_1 { get; set; }
        public double CROWN_ANGLE_2 { get; set; }
        public double CROWN_ANGLE_3 { get; set; }
        public double CROWN_ANGLE_4 { get; set; }
        public double CROWN_ANGLE_5 { get; set; }
        public double CROWN_ANGLE_6 { get; set; }
        public double CROWN_ANGLE_7 { get; set; }
        public double CROWN_ANGLE_8 { get; set; }
        public double CROWN_ANGLE_9 { get; set; }
        public double CROWN_ANGLE_10 { get; set; }
        public double CROWN_ANGLE_11 { get; set; }
        public double CROWN_ANGLE_12 { get; set; }
        public double CROWN_ANGLE_13 { get; set; }
        public double CROWN_ANGLE_14 { get; set; }
        public double CROWN_ANGLE_15 { get; set; }
        public double CROWN_ANGLE_16 { get; set; }
    }
}
