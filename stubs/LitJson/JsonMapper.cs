/*
 * Stand-in: own code written from the game's callers, replacing the rest of the game's LitJson
 * fork. Maps objects to JSON text and back through their public fields and public read/write
 * properties, honouring [JsonIgnore]. Enums are written as their numbers. The JSON text is parsed
 * by System.Text.Json; any invalid text or a value that does not fit its target type throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace LitJson
{
    public static class JsonMapper
    {
        private static readonly Dictionary<Type, ExporterFunc> baseExporters = new Dictionary<Type, ExporterFunc>
        {
            [typeof(string)] = (obj, writer) => writer.Write((string)obj),
            [typeof(bool)] = (obj, writer) => writer.Write((bool)obj),
            [typeof(int)] = (obj, writer) => writer.Write((int)obj),
            [typeof(long)] = (obj, writer) => writer.Write((long)obj),
            [typeof(float)] = (obj, writer) => writer.Write((float)obj),
            [typeof(double)] = (obj, writer) => writer.Write((double)obj),
        };

        // Each importer takes a boxed JsonElement; its getter throws when the JSON value does not fit.
        private static readonly Dictionary<Type, ImporterFunc> baseImporters = new Dictionary<Type, ImporterFunc>
        {
            [typeof(string)] = input => ((JsonElement)input).GetString(),
            [typeof(bool)] = input => ((JsonElement)input).GetBoolean(),
            [typeof(int)] = input => ((JsonElement)input).GetInt32(),
            [typeof(long)] = input => ((JsonElement)input).GetInt64(),
            [typeof(float)] = input => ((JsonElement)input).GetSingle(),
            [typeof(double)] = input => ((JsonElement)input).GetDouble(),
        };

        private static readonly Dictionary<Type, PropertyMetadata[]> metadataCache = new Dictionary<Type, PropertyMetadata[]>();

        private static readonly JsonDocumentOptions parseOptions = new JsonDocumentOptions
        {
            CommentHandling = JsonCommentHandling.Skip
        };

        public static string ToJson(object obj)
        {
            var writer = new JsonWriter();
            WriteValue(obj, writer);
            return writer.ToString();
        }

        /// <summary>The JSON value tree of the text; JSON null gives null.</summary>
        public static JsonData ToObject(string json)
        {
            using (JsonDocument document = JsonDocument.Parse(json, parseOptions))
            {
                return JsonData.Read(document.RootElement);
            }
        }

        public static T ToObject<T>(string json)
        {
            using (JsonDocument document = JsonDocument.Parse(json, parseOptions))
            {
                return (T)ReadValue(document.RootElement, typeof(T));
            }
        }

        private static void WriteValue(object obj, JsonWriter writer)
        {
            if (obj == null)
            {
                writer.Write((string)null);
                return;
            }
            if (obj is IJsonWrapper wrapper)
            {
                wrapper.ToJson(writer);
                return;
            }

            Type type = obj.GetType();
            if (type.IsEnum)
            {
                type = Enum.GetUnderlyingType(type);
                obj = Convert.ChangeType(obj, type, CultureInfo.InvariantCulture);
            }
            if (baseExporters.TryGetValue(type, out ExporterFunc exporter))
            {
                exporter(obj, writer);
            }
            else if (obj is IDictionary dictionary)
            {
                writer.WriteObjectStart();
                foreach (DictionaryEntry entry in dictionary)
                {
                    writer.WritePropertyName(Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
                    WriteValue(entry.Value, writer);
                }
                writer.WriteObjectEnd();
            }
            else if (obj is IList list)
            {
                writer.WriteArrayStart();
                foreach (object item in list)
                {
                    WriteValue(item, writer);
                }
                writer.WriteArrayEnd();
            }
            else
            {
                writer.WriteObjectStart();
                foreach (PropertyMetadata member in GetMetadata(type))
                {
                    if ((member.Ignore & JsonIgnoreWhen.Serializing) != 0)
                    {
                        continue;
                    }
                    writer.WritePropertyName(member.Info.Name);
                    WriteValue(member.IsField
                        ? ((FieldInfo)member.Info).GetValue(obj)
                        : ((PropertyInfo)member.Info).GetValue(obj), writer);
                }
                writer.WriteObjectEnd();
            }
        }

        private static object ReadValue(JsonElement element, Type type)
        {
            if (type == typeof(JsonData) || type == typeof(IJsonWrapper) || type == typeof(object))
            {
                return JsonData.Read(element);
            }

            Type nullableOf = Nullable.GetUnderlyingType(type);
            if (element.ValueKind == JsonValueKind.Null)
            {
                return !type.IsValueType || nullableOf != null ? null : throw Mismatch(element, type);
            }
            type = nullableOf ?? type;

            if (type.IsEnum)
            {
                return Enum.ToObject(type, baseImporters[Enum.GetUnderlyingType(type)](element));
            }
            if (baseImporters.TryGetValue(type, out ImporterFunc importer))
            {
                return importer(element);
            }
            if (type.IsArray)
            {
                var values = (IList)ReadValue(element, typeof(List<>).MakeGenericType(type.GetElementType()));
                var array = Array.CreateInstance(type.GetElementType(), values.Count);
                values.CopyTo(array, 0);
                return array;
            }
            // Interfaces such as IList<T> or IEnumerable<T> are filled as a List<T>.
            if (type.IsInterface && type.IsGenericType && type.GetGenericArguments().Length == 1
                && type.IsAssignableFrom(typeof(List<>).MakeGenericType(type.GetGenericArguments())))
            {
                type = typeof(List<>).MakeGenericType(type.GetGenericArguments());
            }
            if (typeof(IList).IsAssignableFrom(type))
            {
                var list = (IList)Activator.CreateInstance(type);
                Type elementType = ListElementType(type);
                foreach (JsonElement item in Expect(element, JsonValueKind.Array, type).EnumerateArray())
                {
                    list.Add(ReadValue(item, elementType));
                }
                return list;
            }
            if (typeof(IDictionary).IsAssignableFrom(type))
            {
                // LitJson reads a JSON object into a dictionary type, adding each member under its
                // name. This stub throws NotSupportedException for any IDictionary target instead.
                throw new NotSupportedException("JsonMapper does not read dictionaries: " + type);
            }

            Expect(element, JsonValueKind.Object, type);
            object obj = Activator.CreateInstance(type);
            PropertyMetadata[] metadata = GetMetadata(type);
            foreach (JsonProperty property in element.EnumerateObject())
            {
                PropertyMetadata member = Array.Find(metadata, m => m.Info.Name == property.Name);
                // Unknown keys are skipped.
                if (member.Info == null || (member.Ignore & JsonIgnoreWhen.Deserializing) != 0)
                {
                    continue;
                }
                object value = ReadValue(property.Value, member.Type);
                if (member.IsField)
                {
                    ((FieldInfo)member.Info).SetValue(obj, value);
                }
                else
                {
                    ((PropertyInfo)member.Info).SetValue(obj, value);
                }
            }
            return obj;
        }

        // Public read/write properties, then public fields (which include consts and statics).
        private static PropertyMetadata[] GetMetadata(Type type)
        {
            lock (metadataCache)
            {
                if (!metadataCache.TryGetValue(type, out PropertyMetadata[] metadata))
                {
                    // A property is kept only when it has both a public getter and a public
                    // setter, so a get-only property is neither read nor written by this stub.
                    // LitJson still writes a readable property that has no setter.
                    metadata = type.GetProperties()
                        .Where(p => p.GetIndexParameters().Length == 0 && p.GetGetMethod() != null && p.GetSetMethod() != null)
                        .Select(p => new PropertyMetadata { Info = p, IsField = false, Type = p.PropertyType, Ignore = IgnoreOf(p) })
                        .Concat(type.GetFields()
                            .Select(f => new PropertyMetadata { Info = f, IsField = true, Type = f.FieldType, Ignore = IgnoreOf(f) }))
                        .ToArray();
                    metadataCache[type] = metadata;
                }
                return metadata;
            }
        }

        private static JsonIgnoreWhen IgnoreOf(MemberInfo member)
        {
            return member.GetCustomAttribute<JsonIgnoreAttribute>()?.Usage ?? JsonIgnoreWhen.Never;
        }

        private static Type ListElementType(Type listType)
        {
            return listType.GetInterfaces()
                .Where(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IList<>))
                .Select(t => t.GetGenericArguments()[0])
                .FirstOrDefault() ?? typeof(object);
        }

        private static JsonElement Expect(JsonElement element, JsonValueKind kind, Type type)
        {
            return element.ValueKind == kind ? element : throw Mismatch(element, type);
        }

        private static JsonException Mismatch(JsonElement element, Type type)
        {
            return new JsonException("A JSON " + element.ValueKind + " cannot be read as " + type);
        }
    }
}
