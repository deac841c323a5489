/*
 * Stand-in: own code written from the game's callers, replacing the rest of the game's LitJson
 * fork. Writes compact JSON text to a TextWriter and checks that the calls form valid JSON: a
 * value may follow only the start, an array position or a property name, and ends must match.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace LitJson
{
    public class JsonWriter
    {
        private const int MaxDepth = 100;

        private readonly TextWriter writer;
        // Per open level: InArray or InObject, and how many items it holds so far.
        private readonly Stack<(Condition Kind, int Count)> levels = new Stack<(Condition, int)>();
        // Value: a value may come next; Property: a property name must come next;
        // NotAProperty: the top-level value is complete.
        private Condition position = Condition.Value;

        public JsonWriter() : this(new StringWriter(CultureInfo.InvariantCulture)) { }

        public JsonWriter(StringBuilder sb) : this(new StringWriter(sb, CultureInfo.InvariantCulture)) { }

        public JsonWriter(TextWriter writer)
        {
            this.writer = writer ?? throw new ArgumentNullException(nameof(writer));
        }

        public void WriteObjectStart() => Open(Condition.InObject, '{', Condition.Property);
        public void WriteObjectEnd() => Close(Condition.InObject, Condition.Property, '}');
        public void WriteArrayStart() => Open(Condition.InArray, '[', Condition.Value);
        public void WriteArrayEnd() => Close(Condition.InArray, Condition.Value, ']');

        public void WritePropertyName(string name)
        {
            if (position != Condition.Property)
            {
                throw new InvalidOperationException("A property name can only be written inside an object, before its value");
            }
            Separate();
            writer.Write(Quote(name ?? throw new ArgumentNullException(nameof(name))) + ":");
            position = Condition.Value;
        }

        /// <summary>A null string writes JSON null.</summary>
        public void Write(string str) => WriteRaw(str == null ? "null" : Quote(str));
        public void Write(bool boolean) => WriteRaw(boolean ? "true" : "false");
        public void Write(int number) => WriteRaw(number.ToString(CultureInfo.InvariantCulture));
        public void Write(long number) => WriteRaw(number.ToString(CultureInfo.InvariantCulture));
        public void Write(float number) => WriteRaw(Real(number, number.ToString("R", CultureInfo.InvariantCulture)));
        public void Write(double number) => WriteRaw(Real(number, number.ToString("R", CultureInfo.InvariantCulture)));

        public override string ToString() => writer is StringWriter ? writer.ToString() : string.Empty;

        // A whole-valued double keeps a ".0" so that reading it back gives a double again.
        private static string Real(double number, string text)
        {
            if (double.IsNaN(number) || double.IsInfinity(number))
            {
                throw new ArgumentException("JSON has no NaN or infinite numbers");
            }
            return text.IndexOfAny(new[] { '.', 'E', 'e' }) < 0 ? text + ".0" : text;
        }

        private void Open(Condition kind, char bracket, Condition next)
        {
            if (levels.Count >= MaxDepth)
            {
                throw new InvalidOperationException("JSON nesting deeper than " + MaxDepth + " (a reference cycle?)");
            }
            BeforeValue();
            writer.Write(bracket);
            levels.Push((kind, 0));
            position = next;
        }

        private void Close(Condition kind, Condition expected, char bracket)
        {
            if (levels.Count == 0 || levels.Peek().Kind != kind || position != expected)
            {
                throw new InvalidOperationException("Unbalanced JSON: '" + bracket + "' cannot be written here");
            }
            levels.Pop();
            writer.Write(bracket);
            AfterValue();
        }

        private void WriteRaw(string text)
        {
            BeforeValue();
            writer.Write(text);
            AfterValue();
        }

        private void BeforeValue()
        {
            if (position != Condition.Value)
            {
                throw new InvalidOperationException(position == Condition.Property
                    ? "A value inside an object needs a property name first"
                    : "The JSON text already holds a complete value");
            }
            if (levels.Count > 0 && levels.Peek().Kind == Condition.InArray)
            {
                Separate();
            }
        }

        private void AfterValue()
        {
            position = levels.Count == 0 ? Condition.NotAProperty
                : levels.Peek().Kind == Condition.InObject ? Condition.Property : Condition.Value;
        }

        // Writes the comma before every item of a level but its first.
        private void Separate()
        {
            (Condition kind, int count) = levels.Pop();
            levels.Push((kind, count + 1));
            if (count > 0)
            {
                writer.Write(',');
            }
        }

        private static string Quote(string str)
        {
            var sb = new StringBuilder(str.Length + 2).Append('"');
            foreach (char c in str)
            {
                int escape = "\"\\\n\r\t\b\f".IndexOf(c);
                if (escape >= 0)
                {
                    sb.Append('\\').Append("\"\\nrtbf"[escape]);
                }
                else if (c < ' ')
                {
                    sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.Append('"').ToString();
        }
    }
}
