/*
 * At start, fills this object's Text component with the contents of the gitsha text resource.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetVersion : MonoBehaviour {
	void Start() {
		TextAsset textFile = Resources.Load("gitsha") as TextAsset;

		this.GetComponent<Text>().text = textFile.text;
	}
}
