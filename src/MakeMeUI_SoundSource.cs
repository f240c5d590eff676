using UnityEngine;

public class MakeMeUI_SoundSource : MonoBehaviour
{
	/// <summary>
	/// The first instance to wake claims the shared UI source; later ones leave it as it is.
	/// </summary>
	void Awake(){
		//if there isn't already a UI audio source
		if(!UI_Sounds.source)
			//make this the UI audio source
			UI_Sounds.source = GetComponent<AudioSource>();
	}

}
