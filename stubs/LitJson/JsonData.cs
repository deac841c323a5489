/*
 * Stand-in: own code written from the game's callers, replacing the rest of the game's LitJson
 * fork. One JSON value: an object (keys kept in order), an array, a string, an int, a long, a
 * double or a bool. JSON null is held as a C# null, never as a JsonData. A new JsonData() holds
 * nothing yet and becomes an object or an array on first use as one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace LitJson
{
    public class JsonData : IJsonWrapper, IList, IDictionary, IEnumerable<JsonData>, IEquatable<JsonData>
    {
        private enum Kind { None, Object, Array, String, Int, Long, Double, Boolean }

        private Kind kind;
        private object scalar;                        // string, int, long, double or bool
        private List<JsonData> items;                 // array elements
        private List<string> keys;                    // object keys in order
        private Dictionary<string, JsonData> members; // object values by key

        private static readonly JsonData NullValue = new JsonData();   // only ever written, as null

        public JsonData() { }
        public JsonData(bool boolean) : this(Kind.Boolean, boolean) { }
        public JsonData(int number) : this(Kind.Int, number) { }
        public JsonData(long number) : this(Kind.Long, number) { }
        public JsonData(double number) : this(Kind.Double, number) { }
        public JsonData(string str) : this(Kind.String, str ?? throw new ArgumentNullException(nameof(str))) { }

        private JsonData(Kind kind, object scalar)
        {
            this.kind = kind;
            this.scalar = scalar;
        }

        public bool IsArray => kind == Kind.Array;
        public bool IsObject => kind == Kind.Object;
        public bool IsString => kind == Kind.String;
        public bool IsInt => kind == Kind.Int;
        public bool IsLong => kind == Kind.Long;
        public bool IsDouble => kind == Kind.Double;
        public bool IsBoolean => kind == Kind.Boolean;

        /// <summary>Number of array elements or object members.</summary>
        public int Count => kind == Kind.Array ? items.Count : AsObject().Count;

        public ICollection<string> Keys
        {
            get
            {
                AsObject();
                return keys.AsReadOnly();
            }
        }

        /// <summary>A missing key throws KeyNotFoundException; setting a new key appends it.</summary>
        public JsonData this[string key]
        {
            get => AsObject()[key];
            set
            {
                if (!AsObject().ContainsKey(key))
                {
                    keys.Add(key);
                }
                members[key] = value;
            }
        }

        public JsonData this[int index]
        {
            get => AsArray()[index];
            set => AsArray()[index] = value;
        }

        public static implicit operator JsonData(bool data) => new JsonData(data);
        public static implicit operator JsonData(int data) => new JsonData(data);
        public static implicit operator JsonData(long data) => new JsonData(data);
        public static implicit operator JsonData(double data) => new JsonData(data);
        public static implicit operator JsonData(string data) => data == null ? null : new JsonData(data);

        // Each cast throws InvalidCastException unless the value is of a listed kind; (string) of a
        // null JsonData gives null, (long) also takes an int and (double) any number.
        public static explicit operator string(JsonData data) => data == null ? null : (string)Scalar(data, Kind.String);
        public static explicit operator bool(JsonData data) => (bool)Scalar(data, Kind.Boolean);
        public static explicit operator int(JsonData data) => (int)Scalar(data, Kind.Int);
        public static explicit operator long(JsonData data) => Convert.ToInt64(Scalar(data, Kind.Long, Kind.Int));
        /// <summary>
        /// This stub's (double) also accepts a value held as an int or a long. LitJson's cast
        /// throws InvalidCastException unless the value is a double.
        /// </summary>
        public static explicit operator double(JsonData data) =>
            Convert.ToDouble(Scalar(data, Kind.Double, Kind.Int, Kind.Long), CultureInfo.InvariantCulture);

        /// <summary>Array elements, or object values in key order.</summary>
        public IEnumerator<JsonData> GetEnumerator()
        {
            return kind == Kind.Object ? keys.Select(k => members[k]).GetEnumerator() : AsArray().GetEnumerator();
        }

        /// <summary>A string gives itself; anything else gives its JSON text.</summary>
        public override string ToString() => kind == Kind.String ? (string)scalar : ToJson();

        public string ToJson()
        {
            var writer = new JsonWriter();
            ToJson(writer);
            return writer.ToString();
        }

        public void ToJson(JsonWriter writer)
        {
            switch (kind)
            {
                case Kind.Object:
                    writer.WriteObjectStart();
                    foreach (string key in keys)
                    {
                        writer.WritePropertyName(key);
                        (members[key] ?? NullValue).ToJson(writer);
                    }
                    writer.WriteObjectEnd();
                    break;
                case Kind.Array:
                    writer.WriteArrayStart();
                    items.ForEach(item => (item ?? NullValue).ToJson(writer));
                    writer.WriteArrayEnd();
                    break;
                case Kind.String: writer.Write((string)scalar); break;
                case Kind.Int: writer.Write((int)scalar); break;
                case Kind.Long: writer.Write((long)scalar); break;
                case Kind.Double: writer.Write((double)scalar); break;
                case Kind.Boolean: writer.Write((bool)scalar); break;
                default: writer.Write((string)null); break;
            }
        }

        public bool Equals(JsonData other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            if (other == null || other.kind != kind)
            {
                return false;
            }
            switch (kind)
            {
                case Kind.Object:
                    // Objects and arrays compare here by content. An object equals one with the
                    // same keys and equal values, in any key order, and an array equals one with
                    // equal elements in the same order. LitJson compares the two underlying
                    // containers by reference, so two separately built objects or arrays are never
                    // equal there.
                    return keys.Count == other.keys.Count
                        && keys.All(k => other.members.TryGetValue(k, out JsonData v) && object.Equals(members[k], v));
                case Kind.Array:
                    return items.SequenceEqual(other.items);
                default:
                    return object.Equals(scalar, other.scalar);
            }
        }

        public override bool Equals(object obj) => Equals(obj as JsonData);

        public override int GetHashCode() => scalar?.GetHashCode() ?? (int)kind;

        // Builds the value tree of a parsed document; a JSON number becomes an int, else a long,
        // else a double.
        internal static JsonData Read(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    var obj = new JsonData();
                    obj.AsObject();
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        obj[property.Name] = Read(property.Value);
                    }
                    return obj;
                case JsonValueKind.Array:
                    var array = new JsonData();
                    array.AsArray().AddRange(element.EnumerateArray().Select(Read));
                    return array;
                case JsonValueKind.String: return new JsonData(element.GetString());
                case JsonValueKind.True: return new JsonData(true);
                case JsonValueKind.False: return new JsonData(false);
                case JsonValueKind.Number:
                    return element.TryGetInt32(out int i) ? new JsonData(i)
                        : element.TryGetInt64(out long l) ? new JsonData(l)
                        : new JsonData(element.GetDouble());
                default: return null;
            }
        }

        private static object Scalar(JsonData data, params Kind[] kinds)
        {
            return data != null && Array.IndexOf(kinds, data.kind) >= 0 ? data.scalar
                : throw new InvalidCastException("JsonData " + (data?.kind.ToString() ?? "null") + " is not " + kinds[0]);
        }

        private List<JsonData> AsArray()
        {
            if (kind == Kind.None)
            {
                kind = Kind.Array;
                items = new List<JsonData>();
            }
            return kind == Kind.Array ? items : throw new InvalidOperationException("JsonData " + kind + " is not an array");
        }

        private Dictionary<string, JsonData> AsObject()
        {
            if (kind == Kind.None)
            {
                kind = Kind.Object;
                keys = new List<string>();
                members = new Dictionary<string, JsonData>();
            }
            return kind == Kind.Object ? members : throw new InvalidOperationException("JsonData " + kind + " is not an object");
        }

        private static JsonData Wrap(object value)
        {
            switch (value)
            {
                case null: return null;
                case JsonData data: return data;
                case string s: return new JsonData(s);
                case bool b: return new JsonData(b);
                case int i: return new JsonData(i);
                case long l: return new JsonData(l);
                case double d: return new JsonData(d);
                case float f: return new JsonData(f);
                default: throw new ArgumentException("JsonData cannot hold a " + value.GetType());
            }
        }

        // Non-generic collection views, e.g. ((IDictionary)data).Contains("en").
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => this;
        bool IList.IsFixedSize => false;
        bool IList.IsReadOnly => false;
        bool IDictionary.IsFixedSize => false;
        bool IDictionary.IsReadOnly => false;
        void ICollection.CopyTo(Array array, int index) => this.ToArray().CopyTo(array, index);

        object IList.this[int index]
        {
            get => this[index];
            set => this[index] = Wrap(value);
        }

        int IList.Add(object value)
        {
            AsArray().Add(Wrap(value));
            return items.Count - 1;
        }

        void IList.Clear() => AsArray().Clear();
        bool IList.Contains(object value) => AsArray().Contains(Wrap(value));
        int IList.IndexOf(object value) => AsArray().IndexOf(Wrap(value));
        void IList.Insert(int index, object value) => AsArray().Insert(index, Wrap(value));
        void IList.Remove(object value) => AsArray().Remove(Wrap(value));
        void IList.RemoveAt(int index) => AsArray().RemoveAt(index);

        /// <summary>A missing key gives null, as IDictionary expects.</summary>
        object IDictionary.this[object key]
        {
            get => AsObject().TryGetValue((string)key, out JsonData value) ? value : null;
            set => this[(string)key] = Wrap(value);
        }

        ICollection IDictionary.Keys => Keys.ToList();
        ICollection IDictionary.Values => Keys.Select(k => members[k]).ToList();
        bool IDictionary.Contains(object key) => key is string k && AsObject().ContainsKey(k);

        void IDictionary.Add(object key, object value)
        {
            AsObject().Add((string)key, null);   // throws on a duplicate key
            keys.Add((string)key);
            members[(string)key] = Wrap(value);
        }

        void IDictionary.Clear()
        {
            AsObject().Clear();
            keys.Clear();
        }

        void IDictionary.Remove(object key)
        {
            if (key is string k && AsObject().Remove(k))
            {
                keys.Remove(k);
            }
        }

        IDictionaryEnumerator IDictionary.GetEnumerator()
        {
            var ordered = new OrderedDictionary();
            foreach (string key in Keys)
            {
                ordered.Add(key, members[key]);
            }
            return ordered.GetEnumerator();
        }
    }
}
