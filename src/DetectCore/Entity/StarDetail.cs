/*
 * Eight star values, numbered 1 to 8, held as plain settable doubles, and unassigned entries read
 * as 0.
 */
namespace SparkDotNetCore.DetectCore.Entity
{
    public class StarDetail
    {
        public double STAR_1 { get; set; }
        public double STAR_2 { get; set; }
        public double STAR_3 { get; set; }
        public double STAR_4 { get; set; }
        public double STAR_5 { get; set; }
        public double STAR_6 { get; set; }
        public double STAR_7 { get; set; }
        public double STAR_8 { get; set; }
    }
}
