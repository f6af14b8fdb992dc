// Stand-in for Unity's TextAsset (UnityEngine): the text of a data file.
namespace UnityEngine {
	public class TextAsset : Object {
		string _text;

		internal TextAsset(string name, string text) {
			this.name = name;
			_text = text;
		}

		public string text {
			get { return _text; }
		}
	}
}
