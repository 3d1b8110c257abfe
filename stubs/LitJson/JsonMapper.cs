// Part of the LitJson stand-in, written for this project (not LitJson's code).
/// <summary>LitJson.JsonMapper.ToObject handed on to Newtonsoft.Json; it throws unless the text is one JSON value of the asked shape.</summary>
using System;
using System.IO;
using Newtonsoft.Json;

namespace LitJson {
	public static class JsonMapper {
		static readonly JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });

		public static T ToObject<T>(string json) {
			if (json == null) throw new ArgumentNullException(nameof(json));
			using JsonTextReader reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None };
			// Bad text throws Newtonsoft.Json exceptions here; LitJson throws its own
			// JsonException.
			if (!reader.Read()) throw new JsonReaderException("no JSON text");
			bool composite = !typeof(T).IsValueType && typeof(T) != typeof(string) && typeof(T) != typeof(object);
			if (composite && reader.TokenType != JsonToken.StartObject && reader.TokenType != JsonToken.StartArray)
				throw new JsonReaderException("expected a JSON object or array, found " + reader.TokenType);
			T result = serializer.Deserialize<T>(reader);
			while (reader.Read())
				if (reader.TokenType != JsonToken.Comment) throw new JsonReaderException("text after the JSON value");
			return result;
		}
	}
}
