namespace Sample
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using System.Text.Json.Serialization.Metadata;


    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Text.Json.SourceGeneration", "9.0.12.31616")]
    [JsonSerializable(typeof(global::Sample.TextContainer))]
    [JsonSerializable(typeof(global::Sample.Person))]
    [JsonSerializable(typeof(global::System.Collections.Generic.List<global::Sample.Person>))]
    [JsonSerializable(typeof(global::System.Collections.Generic.Dictionary<string, object>))]
    internal partial class TestSerializerContext : JsonSerializerContext, IJsonTypeInfoResolver
    {
        static bool TryGetTypeInfoForRuntimeCustomConverter<TJsonMetadataType>(JsonSerializerOptions options, out JsonTypeInfo<TJsonMetadataType> typeInfo)
        {
            JsonConverter? converter = GetRuntimeConverterForType(typeof(TJsonMetadataType), options);
            if (converter != null)
            {
                typeInfo = JsonMetadataServices.CreateValueInfo<TJsonMetadataType>(options, converter);
                return true;
            }

            typeInfo = null;
            return false;
        }
    }
}
