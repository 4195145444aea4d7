/*
 * Keeps JSON nodes in order and writes them as a JSON array, items comma-separated without spaces.
 */
using System.Collections.Generic;
using System.Text;

namespace peldador.Utils.JSON {
	public class JSONArray : JSONNode {
		private List<JSONNode> mItems = new List<JSONNode>();

		public int Count {
			get { return mItems.Count; }
		}

		public JSONNode this[int index] {
			get { return mItems[index]; }
		}

		public void Add(JSONNode item) {
			mItems.Add(item);
		}

		public override string ToString() {
			var builder = new StringBuilder("[");
			for (int i = 0; i < mItems.Count; i++) {
				if (i > 0) {
					builder.Append(',');
				}
				// Append(object) takes the item's ToString, so nested nodes write themselves
				// recursively.
				builder.Append(mItems[i]);
			}
			return builder.Append(']').ToString();
		}
	}
}
