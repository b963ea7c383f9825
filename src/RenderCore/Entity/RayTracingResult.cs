namespace SparkDotNetCore.RenderCore.Entity
{
    /// <summary>
    /// 钻石光追结果
    /// </summary>
    public class RayTracingResult
    {
        /// <summary>
        /// 状态
        /// </summary>
        public string Status { get; set; }
        /// <summary>
        /// 信息结果
        /// </summary>
        public string Meassage { get; set; }

    }
}
