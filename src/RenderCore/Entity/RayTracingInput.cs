/*
 * Request body for DiamondRayTracing; the JsonProperty names, not the C# names, set the lower-case
 * keys in the JSON handed to the native call.
 */
using Newtonsoft.Json;
using SparkDotNetCore.Common.Helper;
using SparkDotNetCore.DetectCore.Entity;
using System.Numerics;


namespace SparkDotNetCore.RenderCore.Entity
{
    /// <summary>
    /// 钻石光追输入
    /// </summary>
    public class RayTracingInput
    {
        //仅支持obj格式
        [JsonProperty("obj")]
        public string Obj { get; set; }
        //仅支持obj格式
        [JsonProperty("heart")]
        public string Heart { get; set; }
        //仅支持obj格式
        [JsonProperty("arrow")]
        public string Arrow { get; set; }
        /// <summary>
        /// Defaults to 800 by 800, and nothing here rejects zero or negative sizes.
        /// </summary>
        [JsonProperty("width")]
        public int Width { get; set; } = 800;
        [JsonProperty("height")]
        public int Height { get; set; } = 800;
    }
}
