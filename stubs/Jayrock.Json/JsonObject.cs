// Stand-in for the JsonObject class of the Jayrock JSON library, which has no package served
// here: only what the pages call (Accumulate and ToString writing the JSON object), written from
// its callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Jayrock.Json
{
    /// <summary>
    /// JSON 对象：名称保持加入的顺序
    /// </summary>
    public class JsonObject
    {
        private readonly List<string> names = new List<string>();
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>
        /// 加入一个成员；名称已存在时，其值累积为数组
        /// </summary>
        public void Accumulate(string name, object value)
        {
            object current;
            if (!values.TryGetValue(name, out current))
            {
                names.Add(name);
                values[name] = value;
            }
            else if (current is List<object>)
                ((List<object>)current).Add(value);
            else
                values[name] = new List<object> { current, value };
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("{");
            for (int i = 0; i < names.Count; i++)
            {
                if (i > 0) sb.Append(',');
                WriteString(sb, names[i]);
                sb.Append(':');
                WriteValue(sb, values[names[i]]);
            }
            return sb.Append('}').ToString();
        }

        private static void WriteValue(StringBuilder sb, object value)
        {
            if (value == null || value is DBNull)
                sb.Append("null");
            else if (value is bool)
                sb.Append((bool)value ? "true" : "false");
            else if (value is int || value is long || value is double || value is decimal || value is float)
                sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            else if (value is JsonObject)
                sb.Append(value);
            else if (value is IEnumerable && !(value is string))
            {
                sb.Append('[');
                bool first = true;
                foreach (object item in (IEnumerable)value)
                {
                    if (!first) sb.Append(',');
                    WriteValue(sb, item);
                    first = false;
                }
                sb.Append(']');
            }
            else
                WriteString(sb, value.ToString());
        }

        private static void WriteString(StringBuilder sb, string text)
        {
            sb.Append('"');
            foreach (char c in text)
            {
                if (c == '"' || c == '\\') sb.Append('\\').Append(c);
                else if (c < ' ') sb.AppendFormat("\\u{0:x4}", (int)c);
                else sb.Append(c);
            }
            sb.Append('"');
        }
    }
}
