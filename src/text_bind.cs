/*
 * Mirrors another Text into this object's Text through a format string, on enable and again every
 * frame. Text that parses as an int is formatted as a number, so numeric specifiers such as {0:N0}
 * apply; other text is passed as a string.
 */
using UnityEngine;
using UnityEngine.UI;

public class text_bind : MonoBehaviour {
	public Text bind_text;
	Text self_text;

	public string format = string.Empty;

	void Awake() {
		self_text = GetComponent<Text> ();
		// An empty format falls back to {0}, which copies the text unchanged.
		if(format == string.Empty) {
			format = "{0}";
		}
	}

	void OnEnable() {
		if(bind_text == null) {
			return;
		}
		int buffer;
		if (int.TryParse (bind_text.text, out buffer)) {
			self_text.text = string.Format (format, buffer);
		} else {
			self_text.text = string.Format (format, bind_text.text);
		}
	}

	// Update is called once per frame
	void Update () {
		if(bind_text == null) {
			return;
		}
		int buffer;
		if (int.TryParse (bind_text.text, out buffer)) {
			self_text.text = string.Format (format, buffer);
		} else {
			self_text.text = string.Format (format, bind_text.text);
		}
	}
}
