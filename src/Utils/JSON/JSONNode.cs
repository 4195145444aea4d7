using System;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace peldador.Utils.JSON {
	/// <summary>
	/// A JSON value: a string, an object (JSONClass) or an array (JSONArray). ToString gives the
	/// JSON text.
	/// </summary>
	public abstract class JSONNode {
		public virtual string Value {
			get { return string.Empty; }
		}

		/// <summary>
		/// A missing key gives an empty value.
		/// </summary>
		public virtual JSONNode this[string key] {
			get { return new JSONData(string.Empty); }
		}

		public int AsInt {
			get {
				int value;
				return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
			}
		}

		public float AsFloat {
			get {
				float value;
				return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0f;
			}
		}

		public double AsDouble {
			get {
				double value;
				return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0.0;
			}
		}

		public bool AsBool {
			get {
				bool value;
				return bool.TryParse(Value, out value) ? value : AsInt != 0;
			}
		}

		/// <summary>
		/// A node that is not an array reads as an empty one.
		/// </summary>
		public JSONArray AsArray {
			get { return this as JSONArray ?? new JSONArray(); }
		}

		public static implicit operator JSONNode(string value) {
			return new JSONData(value);
		}

		/// <summary>
		/// Reads JSON text into nodes; numbers, true, false and null become values holding their
		/// text. Throws a FormatException when the text is not JSON.
		/// </summary>
		public static JSONNode Parse(string text) {
			try {
				using (var document = JsonDocument.Parse(text)) {
					return FromElement(document.RootElement);
				}
			} catch (JsonException e) {
				throw new FormatException(e.Message, e);
			}
		}

		private static JSONNode FromElement(JsonElement element) {
			switch (element.ValueKind) {
				case JsonValueKind.Object:
					var node = new JSONClass();
					foreach (var property in element.EnumerateObject()) {
						node.Add(property.Name, FromElement(property.Value));
					}
					return node;
				case JsonValueKind.Array:
					var array = new JSONArray();
					foreach (var item in element.EnumerateArray()) {
						array.Add(FromElement(item));
					}
					return array;
				case JsonValueKind.String:
					return new JSONData(element.GetString());
				default:
					return new JSONData(element.GetRawText());
			}
		}

		protected static string Quote(string text) {
			var builder = new StringBuilder("\"");
			foreach (char c in text ?? string.Empty) {
				switch (c) {
					case '"': builder.Append("\\\""); break;
					case '\\': builder.Append("\\\\"); break;
					case '\n': builder.Append("\\n"); break;
					case '\r': builder.Append("\\r"); break;
					case '\t': builder.Append("\\t"); break;
					default:
						if (c < ' ') {
							builder.Append("\\u").Append(((int)c).ToString("x4"));
						} else {
							builder.Append(c);
						}
						break;
				}
			}
			return builder.Append('"').ToString();
		}
	}
}
