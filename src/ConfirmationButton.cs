using UnityEngine;

/// <summary>
/// Routes a menu button to the ConfirmationMenu on its parent.
/// </summary>
public class ConfirmationButton : MonoBehaviour {
    public AudioClip a_push;
    public bool Confirm;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    //Referenced in inspector by button
    public void Push()
    {
        if(a_push && UI_Sounds.source)
        {
            UI_Sounds.source.clip = a_push;
            UI_Sounds.source.Play();
        }

        // The parent must carry a ConfirmationMenu.
        if (Confirm)
            transform.parent.gameObject.GetComponent<ConfirmationMenu>().Confirm();
        else transform.parent.gameObject.GetComponent<ConfirmationMenu>().BackOut();
    }
}
