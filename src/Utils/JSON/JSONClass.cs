/*
 * Stores key and node pairs in a list, so lookups scan linearly and duplicate keys are kept;
 * unknown keys fall to JSONNode's indexer, and ToString writes quoted keys with their nodes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace peldador.Utils.JSON {
	/// <summary>
	/// A JSON object; its keys keep the order they were added in.
	/// </summary>
	public class JSONClass : JSONNode, IEnumerable {
		private List<KeyValuePair<string, JSONNode>> mItems = new List<KeyValuePair<string, JSONNode>>();

		public JSONClass() {
		}

		public void Add(string key, JSONNode item) {
			// Adding a key twice keeps both: the indexer returns the first, and ToString writes
			// both.
			mItems.Add(new KeyValuePair<string, JSONNode>(key, item));
		}

		public override JSONNode this[string key] {
			get {
				foreach (var item in mItems) {
					if (item.Key == key) {
						return item.Value;
					}
				}
				return base[key];
			}
		}

		/// <summary>
		/// Yields KeyValuePair&lt;string, JSONNode&gt; items in insertion order.
		/// </summary>
		public IEnumerator GetEnumerator() {
			return mItems.GetEnumerator();
		}

		public override string ToString() {
			var builder = new StringBuilder("{");
			for (int i = 0; i < mItems.Count; i++) {
				if (i > 0) {
					builder.Append(',');
				}
				builder.Append(Quote(mItems[i].Key)).Append(':').Append(mItems[i].Value);
			}
			return builder.Append('}').ToString();
		}
	}
}
