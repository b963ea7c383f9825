/*
 * Eight diameter values, numbered 1 to 8, held as plain settable doubles with no checks, and an
 * unassigned value reads as 0.
 */
namespace SparkDotNetCore.DetectCore.Entity
{
    public class DiameterDetail
    {
        public double DIAMETER_1 { get; set; }
        public double DIAMETER_2 { get; set; }
        public double DIAMETER_3 { get; set; }
        public double DIAMETER_4 { get; set; }
        public double DIAMETER_5 { get; set; }
        public double DIAMETER_6 { get; set; }
        public double DIAMETER_7 { get; set; }
        public double DIAMETER_8 { get; set; }
    }
}
