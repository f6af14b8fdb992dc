// Stand-in for Unity's KeyCode (UnityEngine): Escape (the phone's back key) and a few others.
namespace UnityEngine {
	public enum KeyCode {
		None = 0,
		Backspace = 8,
		Return = 13,
		Escape = 27,
		Space = 32,
		Menu = 319
	}
}
