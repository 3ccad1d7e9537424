// Stand-in for MiniJSON (the JSON helper shipped with the ShareSDK Unity plug-in): jsonEncode writes
// Hashtables, lists, strings, numbers, booleans and null as JSON text.
using System;
using System.Collections;
using System.Globalization;
using System.Text;

public class MiniJSON
{
	public static string jsonEncode(object json)
	{
		StringBuilder builder = new StringBuilder();
		Serialize(json, builder);
		return builder.ToString();
	}

	static void Serialize(object value, StringBuilder builder)
	{
		if (value == null) builder.Append("null");
		else if (value is string || value is char) SerializeString(value.ToString(), builder);
		else if (value is bool) builder.Append((bool)value ? "true" : "false");
		else if (value is IDictionary)
		{
			IDictionary dict = (IDictionary)value;
			builder.Append('{');
			bool first = true;
			foreach (DictionaryEntry entry in dict)
			{
				if (!first) builder.Append(',');
				SerializeString(entry.Key.ToString(), builder);
				builder.Append(':');
				Serialize(entry.Value, builder);
				first = false;
			}
			builder.Append('}');
		}
		else if (value is IEnumerable)
		{
			builder.Append('[');
			bool first = true;
			foreach (object item in (IEnumerable)value)
			{
				if (!first) builder.Append(',');
				Serialize(item, builder);
				first = false;
			}
			builder.Append(']');
		}
		else if (value is IConvertible && value.GetType().IsPrimitive || value is decimal)
			builder.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
		else SerializeString(value.ToString(), builder);
	}

	static void SerializeString(string s, StringBuilder builder)
	{
		builder.Append('"');
		foreach (char c in s)
		{
			switch (c)
			{
				case '"': builder.Append("\\\""); break;
				case '\\': builder.Append("\\\\"); break;
				case '\b': builder.Append("\\b"); break;
				case '\f': builder.Append("\\f"); break;
				case '\n': builder.Append("\\n"); break;
				case '\r': builder.Append("\\r"); break;
				case '\t': builder.Append("\\t"); break;
				default:
					if (c < ' ') builder.Append("\\u").Append(((int)c).ToString("x4"));
					else builder.Append(c);
					break;
			}
		}
		builder.Append('"');
	}
}
