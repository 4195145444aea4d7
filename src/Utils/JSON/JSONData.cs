/*
 * Wraps one string as a JSON node: Value gives it raw, and ToString gives it through JSONNode's
 * Quote.
 */
namespace peldador.Utils.JSON {
	/// <summary>
	/// A JSON string value.
	/// </summary>
	public class JSONData : JSONNode {
		private string mValue;

		public JSONData(string value) {
			mValue = value;
		}

		public override string Value {
			get { return mValue; }
		}

		public override string ToString() {
			return Quote(mValue);
		}
	}
}
