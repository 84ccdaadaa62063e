using UnityEngine;
using UnityEngine.UI;

public class SignPanel : MonoBehaviour {
	public Text Title;
	public Text Text;

	public void SetInfo(string title, string text) {
		this.Title.text = title;
		// Turns the two-character sequence backslash n in level text into a real line break; a sign
		// with no text shows none.
		this.Text.text = text?.Replace("\\n", "\n");
	}
}
