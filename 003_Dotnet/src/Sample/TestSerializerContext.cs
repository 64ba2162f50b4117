using System.Collections.Generic;
using System.Text.Json.Serialization;
using Sample;

namespace Sample
{
    [JsonSerializable(typeof(global::Sample.TextContainer))]
    [JsonSerializable(typeof(global::Sample.Person))]
    [JsonSerializable(typeof(global::System.Collections.Generic.List<global::Sample.Person>))]
    [JsonSerializable(typeof(global::System.Collections.Generic.Dictionary<string, object>))]
    internal partial class TestSerializerContext : JsonSerializerContext
    {
    }
}
