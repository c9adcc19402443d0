// Stand-in for the JSON reader plug-in (namespace JSON) as the game calls it: JSONObject.Parse and
// its getters, and JSONArray whose items print as their JSON text. The work is handed on to
// System.Text.Json. Not the plug-in's code.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace JSON
{
	public class JSONObject
	{
		readonly JsonObject node;

		JSONObject(JsonObject node)
		{
			this.node = node;
		}

		/// <summary>The object in text, or null when the text is not JSON or not an object.</summary>
		public static JSONObject Parse(string text)
		{
			if (text == null)
			{
				return null;
			}
			try
			{
				var o = JsonNode.Parse(text) as JsonObject;
				return o == null ? null : new JSONObject(o);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		public bool ContainsKey(string key)
		{
			return node.ContainsKey(key);
		}

		/// <summary>The number under key; 0 when absent or not a number.</summary>
		public double GetNumber(string key)
		{
			var v = Get(key) as JsonValue;
			double d;
			return v != null && v.GetValueKind() == JsonValueKind.Number && v.TryGetValue(out d) ? d : 0;
		}

		/// <summary>The string under key; null when absent or not a string.</summary>
		public string GetString(string key)
		{
			var v = Get(key) as JsonValue;
			return v != null && v.GetValueKind() == JsonValueKind.String ? v.GetValue<string>() : null;
		}

		/// <summary>The object under key; null when absent or not an object.</summary>
		public JSONObject GetObject(string key)
		{
			var o = Get(key) as JsonObject;
			return o == null ? null : new JSONObject(o);
		}

		/// <summary>The array under key; null when absent or not an array.</summary>
		public JSONArray GetArray(string key)
		{
			var a = Get(key) as JsonArray;
			return a == null ? null : new JSONArray(a);
		}

		JsonNode Get(string key)
		{
			JsonNode n;
			return node.TryGetPropertyValue(key, out n) ? n : null;
		}

		public override string ToString()
		{
			return node.ToJsonString();
		}
	}

	public class JSONArray
	{
		readonly JsonArray node;

		internal JSONArray(JsonArray node)
		{
			this.node = node;
		}

		public int Length
		{
			get { return node.Count; }
		}

		/// <summary>The item at index; its ToString() is its JSON text.</summary>
		public JSONValue this[int index]
		{
			get { return new JSONValue(node[index]); }
		}

		public override string ToString()
		{
			return node.ToJsonString();
		}
	}

	/// <summary>One item of a JSONArray.</summary>
	public class JSONValue
	{
		readonly JsonNode node;

		internal JSONValue(JsonNode node)
		{
			this.node = node;
		}

		public override string ToString()
		{
			return node == null ? "null" : node.ToJsonString();
		}
	}
}
