/*
 * Eight girdle bone values, numbered 1 to 8, as independent doubles; being non-nullable, they
 * cannot mark a missing reading apart from 0.
 */
namespace SparkDotNetCore.DetectCore.Entity
{
    public class GirdleBoneDetail
    {
        public double GIRDLE_BONE_1 { get; set; }
        public double GIRDLE_BONE_2 { get; set; }
        public double GIRDLE_BONE_3 { get; set; }
        public double GIRDLE_BONE_4 { get; set; }
        public double GIRDLE_BONE_5 { get; set; }
        public double GIRDLE_BONE_6 { get; set; }
        public double GIRDLE_BONE_7 { get; set; }
        public double GIRDLE_BONE_8 { get; set; }
    }
}
