// A plain stand-in for the Unity engine, written from the calls that src/ (its save file) and the host
// (the data assets) make: JsonUtility over System.Text.Json, on the fields the engine serializes
// (public and [SerializeField] ones, nested [Serializable] classes and structs, arrays and lists).
// References to engine objects are left out. OnAfterDeserialize is left to the caller.
using System;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions s_Options = MakeOptions();

		static JsonSerializerOptions MakeOptions()
		{
			DefaultJsonTypeInfoResolver resolver = new DefaultJsonTypeInfoResolver();
			resolver.Modifiers.Add(FieldsOnly);
			return new JsonSerializerOptions
			{
				TypeInfoResolver = resolver,
				Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
			};
		}

		static void FieldsOnly(JsonTypeInfo info)
		{
			if( info.Kind != JsonTypeInfoKind.Object ) { return; }
			info.Properties.Clear();
			foreach( FieldInfo f in Serial.Fields(info.Type) )
			{
				if( Serial.IsObjectRef(f.FieldType) ) { continue; }
				FieldInfo field = f;
				JsonPropertyInfo p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
				p.Get = o => field.GetValue(o);
				p.Set = (o, v) => field.SetValue(o, v);
				info.Properties.Add(p);
			}
			if( info.CreateObject == null && !info.Type.IsAbstract && !info.Type.IsInterface )
			{
				Type t = info.Type;
				info.CreateObject = () => Serial.New(t);
			}
		}

		public static string ToJson(object obj)
		{
			if( obj == null ) { return ""; }
			return JsonSerializer.Serialize(obj, obj.GetType(), s_Options);
		}

		/// Sets the fields the JSON names; the others keep their values.
		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			using( JsonDocument doc = JsonDocument.Parse(json) )
			{
				FieldInfo[] fields = Serial.Fields(objectToOverwrite.GetType());
				foreach( JsonProperty prop in doc.RootElement.EnumerateObject() )
				{
					foreach( FieldInfo f in fields )
					{
						if( f.Name != prop.Name || Serial.IsObjectRef(f.FieldType) ) { continue; }
						f.SetValue(objectToOverwrite, prop.Value.Deserialize(f.FieldType, s_Options));
						break;
					}
				}
			}
		}
	}
}
