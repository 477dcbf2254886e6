// Replacement for JsonFx (JsonFx.Json): JsonWriter and JsonReader hand on to Newtonsoft.Json (public fields and properties, enums by name).
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace JsonFx.Json
{
	static class JsonFxSettings
	{
		public static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace, Converters = { new StringEnumConverter() } };
	}

	public static class JsonWriter
	{
		public static string Serialize(object value) { return JsonConvert.SerializeObject(value, JsonFxSettings.settings); }
	}

	public static class JsonReader
	{
		public static T Deserialize<T>(string value) { return JsonConvert.DeserializeObject<T>(value, JsonFxSettings.settings); }
	}
}
