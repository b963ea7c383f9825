/*
 * Four table values, numbered 1 to 4, as plain settable doubles that default to 0.
 */
namespace SparkDotNetCore.DetectCore.Entity
{
    public class TableDetail
    {
        public double TABLE_1 { get; set; }
        public double TABLE_2 { get; set; }
        public double TABLE_3 { get; set; }
        public double TABLE_4 { get; set; }
    }
}
