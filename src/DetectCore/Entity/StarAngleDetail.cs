/*
 * Eight star angle values, numbered 1 to 8, as plain settable doubles with no logic, and entries
 * that are never assigned stay at 0.
 */
namespace SparkDotNetCore.DetectCore.Entity
{
    public class StarAngleDetail
    {
        public double STAR_ANGLE_1 { get; set; }
        public double STAR_ANGLE_2 { get; set; }
        public double STAR_ANGLE_3 { get; set; }
        public double STAR_ANGLE_4 { get; set; }
        public double STAR_ANGLE_5 { get; set; }
        public double STAR_ANGLE_6 { get; set; }
        public double STAR_ANGLE_7 { get; set; }
        public double STAR_ANGLE_8 { get; set; }
    }
}
