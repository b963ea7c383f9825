/*
 * Eight twist values, numbered 1 to 8, as plain settable doubles with no sign or range checks, and
 * unset entries stay 0.
 */
namespace SparkDotNetCore.DetectCore.Entity
{
    public class TwistDetail
    {
        public double TWIST_1 { get; set; }
        public double TWIST_2 { get; set; }
        public double TWIST_3 { get; set; }
        public double TWIST_4 { get; set; }
        public double TWIST_5 { get; set; }
        public double TWIST_6 { get; set; }
        public double TWIST_7 { get; set; }
        public double TWIST_8 { get; set; }
    }
}
