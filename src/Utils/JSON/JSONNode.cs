using System;
using System.Globalization;
using System.Text;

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
			int position = 0;
			JSONNode node = ParseValue(text, ref position);
			if (Peek(text, ref position) != '\0') {
				throw new FormatException("JSON: text after the value at " + position);
			}
			return node;
		}

		private static JSONNode ParseValue(string text, ref int position) {
			char next = Peek(text, ref position);
			if (next == '{') {
				var node = new JSONClass();
				position++;
				if (Peek(text, ref position) == '}') {
					position++;
					return node;
				}
				do {
					string key = ParseString(text, ref position);
					Expect(text, ref position, ':');
					node.Add(key, ParseValue(text, ref position));
				} while (NextItem(text, ref position, '}'));
				return node;
			}
			if (next == '[') {
				var array = new JSONArray();
				position++;
				if (Peek(text, ref position) == ']') {
					position++;
					return array;
				}
				do {
					array.Add(ParseValue(text, ref position));
				} while (NextItem(text, ref position, ']'));
				return array;
			}
			if (next == '"') {
				return new JSONData(ParseString(text, ref position));
			}
			int start = position;
			while (position < text.Length && (char.IsLetterOrDigit(text[position]) || text[position] == '-' || text[position] == '+' || text[position] == '.')) {
				position++;
			}
			if (position == start) {
				throw new FormatException("JSON: a value expected at " + position);
			}
			return new JSONData(text.Substring(start, position - start));
		}

		private static string ParseString(string text, ref int position) {
			Expect(text, ref position, '"');
			var builder = new StringBuilder();
			while (position < text.Length && text[position] != '"') {
				char c = text[position++];
				if (c == '\\' && position < text.Length) {
					c = text[position++];
					switch (c) {
						case 'b': c = '\b'; break;
						case 'f': c = '\f'; break;
						case 'n': c = '\n'; break;
						case 'r': c = '\r'; break;
						case 't': c = '\t'; break;
						case 'u':
							int code;
							if (position + 4 > text.Length || !int.TryParse(text.Substring(position, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code)) {
								throw new FormatException("JSON: a bad \\u escape at " + position);
							}
							c = (char)code;
							position += 4;
							break;
					}
				}
				builder.Append(c);
			}
			Expect(text, ref position, '"');
			return builder.ToString();
		}

		/// <summary>
		/// After an item of an object or array: true on a comma, false on the closing character.
		/// </summary>
		private static bool NextItem(string text, ref int position, char close) {
			char next = Peek(text, ref position);
			if (next != ',' && next != close) {
				throw new FormatException("JSON: ',' or '" + close + "' expected at " + position);
			}
			position++;
			return next == ',';
		}

		private static void Expect(string text, ref int position, char expected) {
			if (Peek(text, ref position) != expected) {
				throw new FormatException("JSON: '" + expected + "' expected at " + position);
			}
			position++;
		}

		/// <summary>
		/// Skips white space; the next character, or '\0' at the end.
		/// </summary>
		private static char Peek(string text, ref int position) {
			while (position < text.Length && char.IsWhiteSpace(text[position])) {
				position++;
			}
			return position < text.Length ? text[position] : '\0';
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
