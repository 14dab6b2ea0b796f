// Stand-in for JsonFx (JsonFx.Json): JsonWriter.Serialize / JsonReader.Deserialize hand on to Newtonsoft.Json,
// covering public fields and public read-write properties, enums as numbers, nulls left out.
using System;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace JsonFx
{
	/// <summary>Marks the root namespace, which the game only imports.</summary>
	internal static class JsonFxNamespace { }
}

namespace JsonFx.Json
{
	public static class JsonWriter
	{
		public static string Serialize(object value)
		{
			return JsonConvert.SerializeObject(value, JsonReader.Settings);
		}
	}

	public static class JsonReader
	{
		internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
		{
			ContractResolver = new PublicMembers(),
			NullValueHandling = NullValueHandling.Ignore,
			MissingMemberHandling = MissingMemberHandling.Ignore,
		};

		public static T Deserialize<T>(string value)
		{
			if (string.IsNullOrEmpty(value)) return default(T);
			return JsonConvert.DeserializeObject<T>(value, Settings);
		}

		/// <summary>Public instance fields and properties with a public getter and setter; nothing else.</summary>
		sealed class PublicMembers : DefaultContractResolver
		{
			protected override System.Collections.Generic.List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				return objectType.GetMembers(BindingFlags.Instance | BindingFlags.Public)
					.Where(m => m is FieldInfo f ? !f.IsInitOnly
						: m is PropertyInfo p && p.GetIndexParameters().Length == 0 && p.GetGetMethod() != null && p.GetSetMethod() != null)
					.ToList();
			}
		}
	}
}
