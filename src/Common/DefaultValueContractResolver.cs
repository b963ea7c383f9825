using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Reflection;

namespace SparkDotNetCore.Common
{
    /// <summary>
    /// Every property ignores default values and nulls, so absent measurements stay at zero.
    /// </summary>
    public class DefaultValueContractResolver : DefaultContractResolver
    {
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);
            property.DefaultValueHandling = DefaultValueHandling.Ignore;
            property.NullValueHandling = NullValueHandling.Ignore;
            return property;
        }
    }
}
