using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SparkDotNetCore.Common.Helper
{
    /// <summary>
    /// JSON helpers for the native calls.
    /// </summary>
    public static class JsonHelper
    {
        /// <summary>
        /// Serializes the object with snake_case property names, as the native input expects.
        /// </summary>
        public static string ToSnakeCaseJson(object value)
        {
            var settings = new JsonSerializerSettings
            {
                ContractResolver = new DefaultContractResolver { NamingStrategy = new SnakeCaseNamingStrategy() }
            };
            return JsonConvert.SerializeObject(value, settings);
        }
    }
}
