using UnityEngine;

/// <summary>
/// Hides the current menu and opens its confirmation menu.
/// </summary>
public class PushScene : MonoBehaviour {
    public GameObject ConfirmationMenu;
    public AudioClip a_push;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Push()
    {
        if (UI_Sounds.source)
        {
            UI_Sounds.source.clip = a_push;
            UI_Sounds.source.Play();
        }
        // Parent is hidden first; BackOut reactivates the menu.
        transform.parent.gameObject.SetActive(false);
        this.ConfirmationMenu.SetActive(true);
    }
}
