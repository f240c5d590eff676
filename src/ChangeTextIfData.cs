/*
 * At start, replaces the text, font size and color of a TextMesh, or if there is none, of a UI
 * Text, when the PlayerPrefs integer named by data is zero or unset.
 */
using UnityEngine;

public class ChangeTextIfData : MonoBehaviour {

    [TextArea]
    public string newText;
    public int newFontSize;
    public Color newColor;
    public string data;

	// Use this for initialization
	void Start () {

        // An unset key reads as 0, so the new text shows until that key is saved with a non-zero
        // value.
        if (PlayerPrefs.GetInt(data, 0) == 0)
        {
            if (this.GetComponent<TextMesh>())
            {
                this.GetComponent<TextMesh>().text = newText;
                this.GetComponent<TextMesh>().fontSize = newFontSize;
                this.GetComponent<TextMesh>().color = newColor;
            }
            else if (this.GetComponent<UnityEngine.UI.Text>())
            {
                this.GetComponent<UnityEngine.UI.Text>().text = newText;
                this.GetComponent<UnityEngine.UI.Text>().fontSize = newFontSize;
                this.GetComponent<UnityEngine.UI.Text>().color = newColor;
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
        //no update needed
	}
}
